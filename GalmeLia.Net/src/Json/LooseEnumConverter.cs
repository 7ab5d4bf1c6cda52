using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace GalmeLia.Net.Json;

/// <summary>
/// Reads enum values from the wire case-insensitively and tolerant of underscores. The wire name
/// may be the member name or the one declared by <see cref="JsonStringEnumMemberNameAttribute"/>;
/// writes go out as that declared name, or as the member name in uppercase when none is declared.
/// </summary>
/// <remarks>
/// The maps are built once per closed type <typeparamref name="T"/>, so every enum gets its own
/// lookup table.
/// </remarks>
public sealed class LooseEnumConverter<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicFields)] T> :
    JsonConverter<T> where T : struct, Enum
{
    /// <summary>
    /// Keys are normalized with underscores removed and invariant uppercase, so "foo_bar", "FooBar"
    /// and "FOOBAR" find the same member; where two names normalize alike, the later field wins.
    /// </summary>
    private static readonly Dictionary<string, T> ByWire = BuildRead();

    private static readonly Dictionary<T, string> ToWire = BuildWrite();

    public override T Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // Numbers, nulls, objects and arrays are skipped whole and read as default(T) rather than
        // failing the document.
        if (reader.TokenType != JsonTokenType.String)
        {
            reader.Skip();
            return default;
        }

        var wire = reader.GetString();
        if (wire is null)
            return default;

        // An unknown name also yields default(T), so it reads the same as the member whose value
        // is zero.
        return ByWire.TryGetValue(Normalize(wire), out var value) ? value : default;
    }

    public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options)
        => writer.WriteStringValue(ToWire[value]);

    private static string Normalize(string value) => value.Replace("_", string.Empty).ToUpperInvariant();

    private static Dictionary<string, T> BuildRead()
    {
        var map = new Dictionary<string, T>();
        foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            var enumValue = (T)field.GetValue(null)!;
            map[Normalize(field.Name)] = enumValue;

            // The declared name is added alongside the member name, so both spellings read back to
            // the same value.
            if (field.GetCustomAttribute<JsonStringEnumMemberNameAttribute>() is { } enumName)
                map[Normalize(enumName.Name)] = enumValue;
        }

        return map;
    }

    private static Dictionary<T, string> BuildWrite()
    {
        var map = new Dictionary<T, string>();
        foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            var enumValue = (T)field.GetValue(null)!;
            if (field.GetCustomAttribute<JsonStringEnumMemberNameAttribute>() is { } enumName)
                map[enumValue] = enumName.Name;
            else
                map[enumValue] = field.Name.ToUpperInvariant();
        }

        return map;
    }
}
