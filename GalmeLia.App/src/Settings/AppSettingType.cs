/*
 * Names each settings section; the setting manager saves and reports changes by these names.
 */
namespace GalmeLia.App.Settings;

public enum AppSettingType
{
	General,
	Privacy,
	Logging,
	Telemetry,
	Terms,
	Window,
	PolymarketMarkets,
	BetDexMarkets,
	BetfairMarkets,
	BetfairLogin,
	Ladder,
	Grid,
	History,
	Stakes,
	Order,
	Audio,
	Favourites,
	BetSxMarkets
}
