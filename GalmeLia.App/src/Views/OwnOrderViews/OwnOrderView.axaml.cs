/*
 * Avalonia user control code-behind; the constructor only loads the layout defined in the matching
 * markup.
 */
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member
namespace GalmeLia.App.Views.OwnOrderViews
{
    public partial class OwnOrderView : Avalonia.Controls.UserControl
    {
        public OwnOrderView()
        {
            // Builds the child controls from markup; without it the view shows nothing.
            InitializeComponent();
        }
    }
}
