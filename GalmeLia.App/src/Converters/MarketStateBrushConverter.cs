/*
 * Chooses a badge brush from a market's state: green when the market is active and in play, the
 * theme's price-text brush when it is merely active, yellow when suspended, red when closed, and
 * transparent for null or any other value. Conversion is one-way.
 */
using System.Globalization;
using Avalonia.Data.Converters;
using Avalonia.Media;
using GalmeLia.App.Themes;
using GalmeLia.App.Windows.MainWindows.MarketsViews;
using GalmeLia.Stock.Markets;

namespace GalmeLia.App.Converters
{
    /// <summary>
    /// Maps a market's trading state to its StateBadge background, so
    /// suspended/closed markets visibly lose their action colour.
    /// </summary>
    public class MarketStateBrushConverter : IValueConverter
    {
        /// <summary>
        /// These fixed brushes are created once and shared by every conversion.
        /// </summary>
        private static readonly IBrush Green = new SolidColorBrush(Color.FromRgb(46, 160, 67));
        private static readonly IBrush Yellow = new SolidColorBrush(Color.FromRgb(224, 168, 15));
        private static readonly IBrush Red = new SolidColorBrush(Color.FromRgb(209, 59, 59));

        public object Convert(object value, Type targetType, object? parameter, CultureInfo culture)
        {
            // Accepts either a MarketNode tree item or a raw StockMarketState.
            StockMarketState? state =
                (value is MarketNode m ? m.State :
                 (value is StockMarketState s ? s : null));
            // Only a MarketNode can be in play, so a raw StockMarketState that is Active always
            // gets the theme brush.
            var inPlay = value is MarketNode mn && mn.InPlay;

            return state switch
            {
                StockMarketState.Active when inPlay => Green,
                StockMarketState.Active => ThemeBrush.Get("Ladder.PriceText"),
                StockMarketState.Suspended => Yellow,
                StockMarketState.Closed => Red,
                _ => Brushes.Transparent,
            };
        }

        /// <summary>
        /// Converting back is not supported and always throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object? parameter,
            CultureInfo culture) => throw new NotSupportedException();
    }
}
