using Avalonia.Controls;

namespace GalmeLia.App.Windows.UpdateWindows.UpdateViews;

/// <summary>
/// The update offer; the window gives it an <see cref="UpdateViewModel"/>.
/// </summary>
public partial class UpdateView : UserControl
{
    public UpdateView()
        => InitializeComponent();
}
