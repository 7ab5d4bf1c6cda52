/*
 * Partial Avalonia user control whose constructor loads its markup-defined layout through
 * InitializeComponent.
 */
using Avalonia.Controls;
using Avalonia.Styling;

namespace GalmeLia.App.Windows.TennisWindows.Views;

public partial class TennisActionsView : UserControl
{
    public TennisActionsView()
    {
        InitializeComponent();
    }

}
