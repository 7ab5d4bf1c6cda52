/*
 * Gives executors a typed setting that round-trips through JSON. CaptureState runs before each
 * serialize and ApplyState after each restore, letting subclasses move runtime state into and out
 * of the setting.
 */
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace GalmeLia.Engine.Executors;

public class EngineExecutorSetting();

public abstract class EngineExecutor<TS>(Workers.EngineWorker worker, TS setting) : EngineExecutor(worker)
  where TS : EngineExecutorSetting
{
  protected TS Setting { get; private set; } = setting;
  protected abstract JsonTypeInfo<TS> SettingInfo { get; }

  protected virtual void CaptureState()
  {
  }

  protected virtual void ApplyState()
  {
  }

  public override string SerializeSetting()
  {
    CaptureState();
    return JsonSerializer.Serialize(Setting, SettingInfo);
  }

  public override void RestoreSetting(string json)
  {
    // Blank JSON keeps the constructor's setting and skips ApplyState.
    if (string.IsNullOrWhiteSpace(json)) return;
    try
    {
      if (JsonSerializer.Deserialize(json, SettingInfo) is { } setting) Setting = setting;
      ApplyState();
    }
    catch (Exception ex)
    {
      // The executor is marked Failed before the exception is rethrown to the caller.
      SetStatus(EngineExecutorStatus.Failed, EngineExecutorReason.Exception, Tag(nameof(RestoreSetting)), ex.Message);
      throw;
    }
  }
}
