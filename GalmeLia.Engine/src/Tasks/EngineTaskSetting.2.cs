/*
 * Maps task settings to and from their task type and JSON, with LimitTaskSetting as the only
 * setting these switches recognise; any other setting becomes Unknown, null or a
 * NotSupportedException, depending on the method. Every serializer call uses source-generated type
 * info from EngineJsonContext.
 */
using System.ComponentModel;
using System.Text.Json;

namespace GalmeLia.Engine.Tasks;

/// <summary>
/// Base for every task setting; the typed EngineTask constructor copies Name into the task's own
/// Name.
/// </summary>
public abstract class EngineTaskSetting
{
    [Category("Setting_Category_Task")]
    [DisplayName("Setting_Name")]
    public string Name
    {
        get;
        set;
    } = string.Empty;
}

public static class EngineTaskSettings
{

    public static EngineTaskType TypeOf(EngineTaskSetting setting)
    {
        // A null setting fails the type test too, so it also maps to Unknown.
        return setting is LimitTaskSetting ? EngineTaskType.Limit : EngineTaskType.Unknown;
    }

    public static string Serialize(EngineTaskSetting setting)
    {
        // An unrecognised setting throws here, while Deserialize and Of return null for the same
        // case.
        return setting switch
        {
            LimitTaskSetting s => JsonSerializer.Serialize(s,
                                                           EngineJsonContext.Default
                                                                            .LimitTaskSetting),

            _ => throw new NotSupportedException("No serializer for "
                                               + setting.GetType().Name)
        };
    }

    /// <summary>Leaves Name to the caller; an unknown type yields null.</summary>
    public static EngineTaskSetting? Deserialize(EngineTaskType type, string json)
    {
        return type switch
        {
            EngineTaskType.Limit => JsonSerializer.Deserialize(json,
                                                               EngineJsonContext.Default
                                                                                .LimitTaskSetting),

            _ => null
        };
    }

    /// <summary>
    /// Settings of any task instance; null for an unknown task type.
    /// </summary>
    public static EngineTaskSetting? Of(EngineTask task)
    {
        // The type test is against the closed generic, so a task built on any other setting type
        // yields null.
        return task is EngineTask<LimitTaskSetting> settings ? settings.Settings : null;
    }
}
