/*
 * Avalonia user control whose content comes from its paired AXAML markup.
 */
using Avalonia.Controls;

namespace GalmeLia.App.Views.TradeViews;

public partial class TradeView : UserControl
{
    /// <summary>
    /// Builds the markup-defined controls when the view is created.
    /// </summary>
    public TradeView() => InitializeComponent();
}
