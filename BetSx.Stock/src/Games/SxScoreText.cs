using System.Globalization;
using System.Text.Json;
using BetSx.Net.Api;

namespace BetSx.Stock.Games;

/// <summary>
/// Readings of SX's score texts shared by the game updates and the serve tracker.
/// </summary>
internal static class SxScoreText
{
    /// <summary>
    /// The invariant-culture text of a score, or null if the source carries none.
    /// </summary>
    /// <param name="value">The value, if the source carries one.</param>
    /// <returns>The text, or null.</returns>
    public static string? Text(int? value) =>
        value?.ToString(CultureInfo.InvariantCulture);

    /// <summary>
    /// The integer a text carries, zero if it carries none.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <returns>The number.</returns>
    public static int Games(string? text) =>
        int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value)
            ? value
            : 0;

    /// <summary>
    /// The last value of a list, or null if there is none.
    /// </summary>
    /// <param name="games">The games set by set.</param>
    /// <returns>The last, or null if the list is empty.</returns>
    public static int? Last(List<int> games) =>
        games.Count == 0 ? null : games[^1];

    /// <summary>
    /// The value of the named entry in a score's JSON extras list, or null if the list carries
    /// none.
    /// </summary>
    /// <param name="extra">The extras text.</param>
    /// <param name="name">The extra's name.</param>
    /// <returns>The value, or null.</returns>
    public static string? ExtraValue(string? extra, string name)
    {
        // Only text that starts as a JSON array is parsed; anything else reads as having no extra.
        if (string.IsNullOrEmpty(extra) || extra[0] != '[')
        {
            return null;
        }

        List<SxScoreExtra>? extras;

        try
        {
            extras = JsonSerializer.Deserialize(extra, BetSxJsonContext.Default.ListSxScoreExtra);
        }
        catch (JsonException)
        {
            // Malformed JSON reads as having no extra instead of throwing.
            return null;
        }

        // A JSON null reads as an empty list. Names are matched case-sensitively, and the first
        // match wins.
        foreach (var item in extras ?? [])
        {
            if (item.Name == name)
            {
                return item.Value;
            }
        }

        return null;
    }

    /// <summary>
    /// The number a text leads with, or null if the text does not lead with a number.
    /// </summary>
    /// <param name="text">The text.</param>
    public static int? LeadingNumber(string? text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }

        var end = 0;

        while (end < text.Length && char.IsDigit(text[end]))
        {
            end++;
        }

        // Example: "2nd" gives 2, and "Set 2" gives null because it does not start with a digit.
        return end == 0
            ? null
            : int.Parse(text[..end], CultureInfo.InvariantCulture);
    }
}
