/*
 * Lists the cloud view's stages; Unavailable comes first, so it is the default value.
 */
namespace GalmeLia.App.Windows.SettingsWindows.SettingsViews.CloudViews
{
    public enum CloudStage
    {
        Unavailable, Checking, Offline, EnterCode, Review, Waiting, Connected, BetDex
    }
}
