/*
 * Typed worker base that keeps the owning task, scope and setting, and serializes scope and
 * setting through source-generated JSON type info. The setting also carries the worker's phase, so
 * SetPhase persists a phase change through SaveState, and RestoreSetting can swap in a whole
 * stored setting.
 */
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

using Microsoft.Extensions.Logging;

using GalmeLia.Engine.Executors;
using GalmeLia.Engine.Tasks;

namespace GalmeLia.Engine.Workers;

/// <summary>
/// Runtime worker anatomy:
/// • EngineWorkerScope — typed object graph slice.
/// • EngineWorkerSetting — settings + EngineWorkerPhase roadmap.
/// • Task-owned lifecycle: task creates worker with scope/setting/context.
/// </summary>
public abstract class EngineWorker<T, TW, TS> : EngineWorker
    where T : EngineTask
    where TW : EngineWorkerScope
    where TS : EngineWorkerSetting
{
    protected EngineWorker(T task, TW scope, EngineWorkerContext context, TS setting) :
        base(task, scope, context)
    {
        TaskBase = task;
        Scope = scope;
        Setting = setting;
    }

    protected abstract JsonTypeInfo<TS> SettingInfo
    {
        get;
    }

    protected abstract JsonTypeInfo<TW> ScopeInfo
    {
        get;
    }

    public EngineWorkerPhase Phase => Setting.Phase;

    protected T TaskBase
    {
        get;
    }

    protected TW Scope
    {
        get;
    }

    protected TS Setting
    {
        get;
        private set;

    }

    /// <summary>
    /// A call with the current phase returns before logging or saving, so repeating a phase costs
    /// no store write.
    /// </summary>
    public void SetPhase(EngineWorkerPhase phase, string tag)
    {
        if (Setting.Phase == phase) return;
        Logger.LogInformation("{Tag}[Phase] {From} -> {To}", tag, Setting.Phase, phase);
        Setting.Phase = phase;
        SaveState();
    }


    public override string SerializeScope()
    {
        return JsonSerializer.Serialize(Scope, ScopeInfo);
    }

    public override string SerializeSetting()
    {
        return JsonSerializer.Serialize(Setting, SettingInfo);
    }

    public override void RestoreSetting(string json)
    {
        // Blank input keeps the constructor's setting, and JSON that parses to null keeps it too;
        // a parse error marks the worker Failed with SerializeError and is rethrown to the caller.
        if (string.IsNullOrWhiteSpace(json)) return;
        try
        {
            if (JsonSerializer.Deserialize(json, SettingInfo) is { } result)
                Setting = result;
        }
        catch (Exception ex)
        {
            SetStatus(EngineWorkerStatus.Failed,
                      EngineWorkerReason.SerializeError,
                      Tag(nameof(RestoreSetting)),
                      ex.Message);
            throw;
        }
    }
}
