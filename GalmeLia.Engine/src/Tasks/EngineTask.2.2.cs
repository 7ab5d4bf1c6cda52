using System.Text.Json.Serialization.Metadata;

namespace GalmeLia.Engine.Tasks;

/// <summary>
/// Task subclass: holds the typed setting, takes its name from it, and
/// serializes itself.
/// </summary>
public abstract class EngineTask<TS> : EngineTask
    where TS : EngineTaskSetting
{
    protected EngineTask(EngineTaskContext context, TS settings) :
        base(context)
    {
        Settings = settings;
        // The task name is copied once at construction; later renames of the setting do not carry
        // over.
        Name = settings.Name;
    }

    protected abstract JsonTypeInfo<TS> SettingInfo { get; }

    public TS Settings { get; }

    /// <summary>
    /// The typed setting is what the store persists and what a restore rebuilds the task from.
    /// </summary>
    public override string SerializeSetting()
    {
        return System.Text.Json.JsonSerializer.Serialize(Settings, SettingInfo);
    }

}
