/*
 * Holds the Betfair jurisdiction and an optional login email under the BetfairLogin setting type.
 */
using Betfair.Net.Jurisdictions;

namespace GalmeLia.App.Settings.Betfair;

public sealed class BetfairLoginSetting : SettingBase
{
    public BetfairJurisdiction Jurisdiction { get; set; }

    public string? Email { get; set; }

    public override AppSettingType Type => AppSettingType.BetfairLogin;
}
