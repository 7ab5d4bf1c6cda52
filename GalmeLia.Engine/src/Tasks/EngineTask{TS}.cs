using System.Text.Json.Serialization.Metadata;

namespace GalmeLia.Engine.Tasks;

/// <summary>
/// The infrastructure base for tasks — carries NO opinion about how a task is built.
///
/// The machinery every task needs regardless of shape — identity and lifecycle state,
/// cancel, status settlement and context — lives in <see cref="EngineTask"/>, which this
/// class extends with its setting type and the setting's serialization.
/// <para>
/// The setting's serializer is owned by the instance, so the engine cannot derive it from
/// the type.
/// </para>
/// </summary>
public abstract class EngineTask<TS> : EngineTask
    where TS : EngineTaskSetting
{
    protected EngineTask(EngineTaskContext context, TS settings)
        : base(context)
    {
        // Settings must not be null: settings.Name is read right after.
        Settings = settings;
        // The settings hand-off is the single place Name is set for a task that supplied one;
        // `new X { Name = ... }` consumers still win via the object initializer (it runs after
        // this). A blank Settings.Name leaves the EngineTask.Name = "" default in place.
        Name = settings.Name;
    }

    /// <summary>
    /// Get-only: a task keeps the setting object it was constructed with.
    /// </summary>
    public TS Settings { get; }

    /// <summary>Serializer for <see cref="Settings"/>'s concrete type — the only line a
    /// subclass writes for serialization.</summary>
    protected abstract JsonTypeInfo<TS> SettingInfo { get; }

    /// <summary>
    /// Serialized through the subclass's type info for the concrete setting type, so its own fields
    /// are written too.
    /// </summary>
    public override string SerializeSetting()
        => System.Text.Json.JsonSerializer.Serialize(Settings, SettingInfo);
}
