/*
 * Declares a two-value scope, Main or Trade; Main is the default, zero value.
 */
namespace GalmeLia.App.Themes.Controls.StayTopViews
{

    public enum StayTopScope { Main, Trade }
}
