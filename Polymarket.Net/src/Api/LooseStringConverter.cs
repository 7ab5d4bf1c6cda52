using System;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api;

/// <summary>
/// Polymarket's CLOB inconsistently serialises some fields as JSON numbers instead of strings.
/// Decoding those into a string-typed property would fail and drop the whole response.
/// This reads a string, number, or bool as a string; null stays null.
/// </summary>
public sealed class LooseStringConverter : JsonConverter<string>
{
    /// <summary>
    /// Integers that fit Int64 keep exact digits. Other numbers go through double and print
    /// invariantly, e.g. 0.5 becomes "0.5". Any other token yields null.
    /// </summary>
    public override string Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => reader.TokenType switch
    {
        JsonTokenType.String => reader.GetString(),
        JsonTokenType.Number => reader.TryGetInt64(out long whole)
            ? whole.ToString()
            : reader.GetDouble().ToString(CultureInfo.InvariantCulture),
        JsonTokenType.True => "true",
        JsonTokenType.False => "false",
        _ => null,
    };

    public override void Write(Utf8JsonWriter writer, string value, JsonSerializerOptions options)
    {
        // A null string is written as JSON null, not as an empty string.
        if (value is null) writer.WriteNullValue();
        else writer.WriteStringValue(value);
    }
}
