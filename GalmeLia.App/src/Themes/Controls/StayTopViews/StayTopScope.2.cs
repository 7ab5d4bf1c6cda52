namespace GalmeLia.App.Themes.Controls.StayTopViews
{
    /// <summary>
    /// Whether a pin holds on the Main window or the Trade window.
    /// </summary>
    public enum StayTopScope
    {
        /// <summary>
        /// The Main window.
        /// </summary>
        Main,

        /// <summary>
        /// The Trade window.
        /// </summary>
        Trade,
    }
}
