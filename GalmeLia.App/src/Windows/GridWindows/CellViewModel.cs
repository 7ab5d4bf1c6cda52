/*
 * Holds one grid cell's price and size values and the background and foreground brushes for each,
 * as change-notifying properties that views can bind to.
 */
using Avalonia.Media;
using CommunityToolkit.Mvvm.ComponentModel;

namespace GalmeLia.App.Windows.GridWindows;

public partial class CellViewModel : ObservableObject
{
    /// <summary>
    /// The toolkit generates a public Price property from this field, which raises PropertyChanged
    /// when its value changes.
    /// </summary>
    [ObservableProperty] private decimal _price;
    [ObservableProperty] private decimal _size;
    
    /// <summary>
    /// Each instance creates its own brushes, so assigning a new brush to one cell leaves other
    /// cells unchanged.
    /// </summary>
    [ObservableProperty] private SolidColorBrush _priceBackColor = 
        new(Colors.LightBlue);
    [ObservableProperty] private SolidColorBrush _priceForeColor = 
        new(Colors.DarkBlue);

    [ObservableProperty] private SolidColorBrush _sizeBackColor = 
        new(Colors.Lavender);
    [ObservableProperty] private SolidColorBrush _sizeForeColor = 
        new(Colors.DarkBlue);
}
