using System.Globalization;

namespace BetSx.Stock.Market;

/// <summary>
/// The supported SX match exchange market types and their grouping order and labels.
/// </summary>
internal static class SxMarketTypes
{
    /// <summary>
    /// The grouping order and label of an SX type: a supported type reads its label with its
    /// rank, and any other type reads its own identifier with a rank after every supported one.
    /// </summary>
    /// <param name="type">The SX type identifier, if the market declares one.</param>
    /// <returns>The label and the grouping rank.</returns>
    public static (string Name, int Rank) Of(int? type)
    {
        // The array index is the rank, so reordering the table changes the grouping order.
        // Example: type 226 ranks 1.
        for (var i = 0; i < MarketTypes.Length; i++)
        {
            if (MarketTypes[i].Type == type)
            {
                // A repeated type would always take the rank and label of its first entry.
                return (MarketTypes[i].Name, i);
            }
        }

        // A null type never equals an entry, so it lands here with an empty label. Every unknown
        // type shares one rank, after all the known ones, and the invariant culture keeps the
        // label the same on every machine.
        return (type?.ToString(CultureInfo.InvariantCulture) ?? string.Empty, MarketTypes.Length);
    }

    // The supported market types in their grouping order, paired with their labels.
    private static readonly (int Type, string Name)[] MarketTypes =
    [
        // Winners.
        (52, "Match Winner"),
        (226, "Match Winner Including Overtime"),
        (1, "1X2"),
        (63, "Halftime Winner"),
        (1618, "1st 5 Innings Winner"),
        (41, "1st Period Winner"),
        (42, "2nd Period Winner"),
        (202, "First Period Winner Home/Away"),
        (203, "Second Period Winner Home/Away"),
        (204, "Third Period Winner Home/Away"),
        (205, "Fourth Period Winner Home/Away"),
        (88, "To Qualify"),
        (274, "Outright Winner"),
        (17, "Both Teams To Score"),

        // Map winners.
        (13371, "Map 1 Winner"),
        (13372, "Map 2 Winner"),
        (13373, "Map 3 Winner"),
        (13374, "Map 4 Winner"),
        (13375, "Map 5 Winner"),
        (13376, "Map 6 Winner"),
        (13377, "Map 7 Winner"),

        // Handicaps.
        (3, "Asian Handicap"),
        (342, "Asian Handicap Including Overtime"),
        (201, "Asian Handicap Games"),
        (53, "Asian Handicap Halftime"),
        (64, "Asian Handicap First Period"),
        (65, "Asian Handicap Second Period"),
        (66, "Asian Handicap Third Period"),
        (281, "1st 5 Innings Asian Handicap"),
        (866, "Set Spread"),
        (13378, "Map 1 Rounds Handicap"),
        (13379, "Map 2 Rounds Handicap"),
        (13380, "Map 3 Rounds Handicap"),
        (13381, "Map 4 Rounds Handicap"),
        (13382, "Map 5 Rounds Handicap"),
        (13383, "Map 6 Rounds Handicap"),
        (13384, "Map 7 Rounds Handicap"),

        // Totals.
        (2, "Under/Over"),
        (28, "Under/Over Including Overtime"),
        (835, "Asian Under/Over"),
        (29, "Under/Over Rounds"),
        (166, "Under/Over Games"),
        (1536, "Under/Over Maps"),
        (77, "Under/Over Halftime"),
        (21, "Under/Over First Period"),
        (45, "Under/Over Second Period"),
        (46, "Under/Over Third Period"),
        (236, "1st 5 Innings Under/Over"),
        (165, "Set Total"),
        (13385, "Map 1 Total Rounds"),
        (13386, "Map 2 Total Rounds"),
        (13387, "Map 3 Total Rounds"),
        (13388, "Map 4 Total Rounds"),
        (13389, "Map 5 Total Rounds"),
        (13390, "Map 6 Total Rounds"),
        (13391, "Map 7 Total Rounds"),

        // Player proposition markets, after everything else.
        (995, "Anytime Touchdown Scorer"),
        (1196, "Under/Over Player Receiving Yards"),
        (1200, "Under/Over Player Rushing Yards"),
        (2400, "Under/Over Player Passing Yards"),
    ];
}
