using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using Microsoft.Extensions.Logging;
using GalmeLia.Engine.Tasks;

namespace GalmeLia.Engine.Workers;

public abstract class EngineWorker<T, TW, TS> : EngineWorker
    where T : EngineTask
    where TW : EngineWorkerScope
    where TS : EngineWorkerSetting
{
    protected EngineWorker(T task, TW scope, EngineWorkerContext context, TS setting)
        : base(task, scope, context)
    {
        TaskBase = task;
        Scope = scope;
        Setting = setting;
    }

    /// <summary>
    /// The phase this instance has reached, read from its setting. Lives on the base so
    /// callers outside the strategy can route per phase.
    /// </summary>
    public EngineWorkerPhase Phase => Setting.Phase;

    /// <summary>
    /// The ONE place the instance's phase walks. Logs the transition and persists it with the
    /// rest of the setting — so a no-op transition writes nothing, and a restart sees exactly
    /// the phase the instance had reached. `tag` is the caller's Tag(...).
    /// </summary>
    public void SetPhase(EngineWorkerPhase phase, string tag)
    {
        if (Setting.Phase == phase) return;
        Logger.LogInformation("{Tag}[Phase] {From} -> {To}", tag, Setting.Phase, phase);
        // Assigned after the log reads the old value and before SaveState, so the stored setting
        // carries the new phase.
        Setting.Phase = phase;
        SaveState();
    }

    public override string SerializeScope()
        => JsonSerializer.Serialize(Scope, ScopeInfo);

    public override string SerializeSetting()
        => JsonSerializer.Serialize(Setting, SettingInfo);

    /// <summary>
    /// Restart half of the serialization: the engine asks the instance to adopt the
    /// persisted setting. Without this, a restart re-stakes from the setting the
    /// strategy was HANDED IN with.
    /// </summary>
    public override void RestoreSetting(string json)
    {
        // A blank or missing string keeps the setting the worker was handed in with, rather than
        // failing.
        if (string.IsNullOrWhiteSpace(json)) return;

        try
        {
            // A JSON null deserializes to null and leaves the current setting in place.
            if (JsonSerializer.Deserialize(json, SettingInfo) is { } setting) Setting = setting;
        }
        catch (Exception ex)
        {
            // Failed is recorded before rethrowing, so the status shows the unreadable setting
            // whatever the caller does with the exception.
            SetStatus(EngineWorkerStatus.Failed, EngineWorkerReason.SerializeError, Tag(nameof(RestoreSetting)), ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Private setter: only RestoreSetting replaces the instance; SetPhase changes it in place.
    /// </summary>
    protected TS Setting { get; private set; }
    protected T TaskBase { get; }
    protected TW Scope { get; }

    protected abstract JsonTypeInfo<TS> SettingInfo { get; }
    protected abstract JsonTypeInfo<TW> ScopeInfo { get; }
}
