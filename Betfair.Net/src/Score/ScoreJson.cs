using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Betfair.Net.Score;

/// <summary>
/// Tolerant <see cref="int"/> converter for the score API, which sends numeric fields as JSON strings
/// (<c>"4"</c>), numbers, or nothing at all.
/// </summary>
public sealed class LooseIntConverter : JsonConverter<int?>
{
    /// <inheritdoc/>
    public override int? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        switch (reader.TokenType)
        {
            case JsonTokenType.Number:
                // Fractional or out-of-range numbers fall back to a double cast, so 4.7 reads as
                // 4.
                return reader.TryGetInt32(out var n) ? n : (int)reader.GetDouble();
            case JsonTokenType.String:
                // Text that is not a plain integer, such as "" or "4.5", yields null rather than
                // throwing.
                return int.TryParse(reader.GetString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : null;
            case JsonTokenType.Null:
                return null;
            default:
                // Unexpected token kind (object/array): skip and report no value.
                reader.Skip();
                return null;
        }
    }

    /// <inheritdoc/>
    public override void Write(Utf8JsonWriter writer, int? value, JsonSerializerOptions options)
    {
        // Null is written as JSON null, not omitted, so reading it back gives null again.
        if (value.HasValue)
        {
            writer.WriteNumberValue(value.Value);
        }
        else
        {
            writer.WriteNullValue();
        }
    }
}

/// <summary>
/// Home/away score pair.
/// </summary>
public sealed class ScoreBoard
{
    /// <summary>Home side score.</summary>
    public ScoreSide? Home { get; set; }

    /// <summary>Away side score.</summary>
    public ScoreSide? Away { get; set; }
}
