/*
 * Per-stock stake options, a default stake and an optional preset list, keyed by StockType. The
 * defaults seed six stocks: Polymarket starts with a stake of 5, the others with 0.
 */
using GalmeLia.Stock;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GalmeLia.App.Settings.Stakes;

public sealed class StakeOption
{
    public decimal DefaultStake { get; set; }
    /// <summary>
    /// Stays null unless set, which is distinct from an empty list.
    /// </summary>
    public List<decimal>? Presets { get; set; }
}

public sealed class StakeSetting : SettingBase
{
    // Keyed by StockType. Populate (not Replace) merges saved entries over
    // the defaults.
    [JsonObjectCreationHandling(JsonObjectCreationHandling.Populate)]
    public Dictionary<StockType, StakeOption> Stocks { get; set; } = new()
    {
        [StockType.Polymarket] = new() { DefaultStake = 5 },
        [StockType.BetDex] = new(),
        [StockType.Betfair] = new(),
        [StockType.BetSx] = new(),
        [StockType.BetDexSports] = new(),
        [StockType.TennisLive] = new(),
    };

    public override AppSettingType Type => AppSettingType.Stakes;
}
