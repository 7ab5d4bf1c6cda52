/*
 * Registers, per kind of task, how to create it from a setting object, how to restore it from a
 * type tag plus JSON, and how to build its worker. Callers chain AddTask and AddWorker, and the
 * engine then calls Create, Restore and Build. Each lookup uses the exact runtime type or tag, so
 * a subclass of a registered type is not found and throws ArgumentOutOfRangeException. Registering
 * the same key again replaces the earlier factory.
 */
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using GalmeLia.Engine.Tasks;
using GalmeLia.Engine.Workers;

namespace GalmeLia.Engine.Catalog;

public sealed class EngineCatalog
{
  /// <summary>
  /// Wires the Limit task type, its setting's source-generated JSON metadata, and a LimitWorker
  /// that is given a fresh default LimitWorkerSetting.
  /// </summary>
  public static EngineCatalog CreateDefault() => new EngineCatalog()
    .AddTask(EngineTaskType.Limit,
      (EngineTaskContext context, LimitTaskSetting setting) => new LimitTask(context, setting),
      EngineJsonContext.Default.LimitTaskSetting)
    .AddWorker((LimitTask task, EngineRunnerScope scope, EngineWorkerContext context) =>
      new LimitWorker(task, scope, context, new LimitWorkerSetting()));

  /// <summary>
  /// Keyed by the concrete setting type, whereas _restore is keyed by the stored task type tag. One
  /// AddTask call fills both.
  /// </summary>
  private readonly Dictionary<Type, Func<EngineTaskContext, EngineTaskSetting, EngineTask>> _create = [];
  private readonly Dictionary<EngineTaskType, Func<EngineTaskContext, string, EngineTask>> _restore = [];

  private readonly Dictionary<Type, Func<EngineTask, EngineRunnerScope, EngineWorkerContext, EngineWorker>> _workers =
    [];

  public IReadOnlyCollection<Type> Settings => _create.Keys;

  public EngineCatalog AddTask<TS>(EngineTaskType type,
    Func<EngineTaskContext, TS, EngineTask> create,
    JsonTypeInfo<TS> info)
    where TS : EngineTaskSetting
  {
    // The cast cannot fail, because Create finds this entry only when setting.GetType() equals
    // typeof(TS).
    _create[typeof(TS)] = (context, setting) => create(context, (TS)setting);
    // If the JSON deserializes to null, for example the literal "null", this throws instead of
    // passing null to the task constructor.
    _restore[type] = (context, json) =>
      create(context, JsonSerializer.Deserialize(json, info) ??
                      throw new InvalidOperationException($"A {type} task has no setting"));
    return this;
  }

  public EngineCatalog AddWorker<T>(Func<T, EngineRunnerScope, EngineWorkerContext, EngineWorker> create)
    where T : EngineTask
  {
    // Build looks up task.GetType(), so this entry serves only tasks whose runtime type is exactly
    // T.
    _workers[typeof(T)] = (task, scope, context) => create((T)task, scope, context);
    return this;
  }

  internal EngineTask Create(EngineTaskContext context, EngineTaskSetting setting) =>
    _create.TryGetValue(setting.GetType(), out var create)
      ? create(context, setting)
      : throw new ArgumentOutOfRangeException(nameof(setting), setting.GetType().Name, "Unsupported task setting");

  internal EngineTask Restore(EngineTaskContext context, EngineTaskType type, string json) =>
    _restore.TryGetValue(type, out var restore)
      ? restore(context, json)
      : throw new ArgumentOutOfRangeException(nameof(type), type, "Unsupported task type");

  internal EngineWorker Build(EngineTask task, EngineRunnerScope scope, EngineWorkerContext context) =>
    _workers.TryGetValue(task.GetType(), out var create)
      ? create(task, scope, context)
      : throw new ArgumentOutOfRangeException(nameof(task), task.Type, "Unsupported task type");
}
