using System.Globalization;
using System.Text.Json;

namespace SyvoBex.Stock.Account;

// The account exposure's per-currency entries are typed loosely - as a
// JsonElement - rather than as a plain decimal. Reading whichever side
// actually holds a number - some entries arrive as a JSON number, others as
// a numeric string.
internal static class BetDexExposures
{
    /// <summary>The amount held per currency, skipping any entry that carries no readable number at all.</summary>
    public static Dictionary<string, decimal> Read(Dictionary<string, object> raw)
    {
        var amounts = new Dictionary<string, decimal>();
        // A null input gives an empty map rather than throwing.
        if (raw is null)
        {
            return amounts;
        }

        foreach (var (currency, entry) in raw)
        {
            // A JSON number too large for a decimal fails here and is then skipped, since the
            // string branch needs string kind. Entries that aren't JsonElements are always
            // skipped.
            if (entry is JsonElement { ValueKind: JsonValueKind.Number } number &&
                number.TryGetDecimal(out var numeric))
            {
                amounts[currency] = numeric;
                continue;
            }

            // Float style with the invariant culture accepts "1e3" as 1000 but rejects "1,5".
            if (entry is JsonElement { ValueKind: JsonValueKind.String } text &&
                decimal.TryParse(text.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out var parsed))
            {
                amounts[currency] = parsed;
            }
        }

        return amounts;
    }

    /// <summary>
    /// Negative amounts count as held, and an empty map gives false.
    /// </summary>
    public static bool AnyHeld(Dictionary<string, decimal> amounts)
    {
        foreach (var held in amounts.Values)
        {
            if (held != 0)
            {
                return true;
            }
        }

        return false;
    }
}
