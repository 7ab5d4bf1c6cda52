/*
 * Two hide flags, wallet and balance, both off by default.
 */
namespace GalmeLia.App.Settings.Privacy;

public sealed class PrivacySetting : SettingBase
{
    public bool HideWallet { get; set; }
    public bool HideBalance { get; set; }

    public override AppSettingType Type => AppSettingType.Privacy;
}
