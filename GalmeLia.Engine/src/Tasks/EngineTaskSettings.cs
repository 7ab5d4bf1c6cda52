using System.Text.Json;

namespace GalmeLia.Engine.Tasks;

/// <summary>
/// Registry of known <see cref="EngineTaskSetting"/> types, so a stored task can be
/// restored into the setting type it was created with — keyed by an explicit
/// <see cref="EngineTaskType"/>, not by a hash of the type name (that would couple stored
/// rows to the C# namespace and rename if the class moved). Each case not only deserializes
/// but maps to its enum; <see cref="TypeOf"/> is the inverse, from a setting instance.
/// </summary>
public static class EngineTaskSettings
{
    /// <summary>
    /// The <see cref="EngineTaskType"/> of a given setting instance — inverse of the per-case mapping in
    /// <see cref="Deserialize"/>. <see cref="EngineTaskType.Unknown"/> when no case matches.
    /// </summary>
    public static EngineTaskType TypeOf(EngineTaskSetting setting) => setting switch
    {
        LimitTaskSetting => EngineTaskType.Limit,
        _ => EngineTaskType.Unknown,
    };

    /// <summary>
    /// Unlike Deserialize and Of, a setting type outside the registry throws here instead of
    /// returning null.
    /// </summary>
    public static string Serialize(EngineTaskSetting setting)
        => setting switch
        {
            LimitTaskSetting s => JsonSerializer.Serialize(s, EngineJsonContext.Default.LimitTaskSetting),
            _ => throw new NotSupportedException("No serializer for " + setting.GetType().Name),
        };

    /// <summary>
    /// An unknown type returns null, and malformed JSON throws. A new setting type needs a case
    /// here and in TypeOf, Serialize and Of, all keyed by the same EngineTaskType.
    /// </summary>
    public static EngineTaskSetting? Deserialize(EngineTaskType type, string json)
        => type switch
        {
            EngineTaskType.Limit => JsonSerializer.Deserialize(json, EngineJsonContext.Default.LimitTaskSetting),
            _ => null,
        };

    /// <summary>
    /// The setting a task carries, or <c>null</c> for a type outside the registry — same
    /// closed-world rule as <see cref="TypeOf"/> and <see cref="Deserialize"/>.
    /// </summary>
    public static EngineTaskSetting? Of(EngineTask task) => task switch
    {
        EngineTask<LimitTaskSetting> t => t.Settings,
        _ => null,
    };
}
