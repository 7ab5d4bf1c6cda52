/*
 * Four independent market-filter settings for BetDex, Betfair, BetSx and Polymarket, each its own
 * SettingBase with a distinct AppSettingType. Fields share names but not types: BetSx keeps Sport
 * as int? where BetDex and Betfair use strings.
 */
namespace GalmeLia.App.Settings.Markets;

public sealed class BetDexMarketSetting : SettingBase
{
    public string? Sport { get; set; }
    public string? League { get; set; }
    /// <summary>
    /// BetDex starts with Dates at 2 and search off.
    /// </summary>
    public int Dates { get; set; } = 2;
    public bool Search { get; set; }

    public override AppSettingType Type => AppSettingType.BetDexMarkets;
}

public sealed class BetfairMarketSetting : SettingBase
{
    public string? Sport { get; set; }
    /// <summary>
    /// All Betfair numeric filters default to 0.
    /// </summary>
    public int InPlay { get; set; }
    public int TurnInPlay { get; set; }
    public int Period { get; set; }
    public int Volume { get; set; }
    public bool Search { get; set; }
    public override AppSettingType Type => AppSettingType.BetfairMarkets;
}

public sealed class BetSxMarketSetting : SettingBase
{
    public int? Sport { get; set; }
    public string? League { get; set; }
    /// <summary>
    /// BetSx starts with Today on and Live off.
    /// </summary>
    public bool Today { get; set; } = true;
    public bool Live { get; set; }
    public string? Group { get; set; }
    public bool MainLines { get; set; }
    public bool Search { get; set; }

    public override AppSettingType Type => AppSettingType.BetSxMarkets;
}

public sealed class PolymarketMarketSetting : SettingBase
{
    public string? Category { get; set; }
    public string? Sub { get; set; }
    public int Sort { get; set; }
    public int Pages { get; set; } = 3;
    public int Dates { get; set; }
    public bool Search { get; set; }

    /// <summary>
    /// Scope starts at 1, unlike Sort and Dates at 0; Pages defaults to 3.
    /// </summary>
    public int Scope { get; set; } = 1;
    public override AppSettingType Type => AppSettingType.PolymarketMarkets;
}
