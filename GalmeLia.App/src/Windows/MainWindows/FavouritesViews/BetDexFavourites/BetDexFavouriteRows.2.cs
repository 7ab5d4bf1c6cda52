/*
 * Static hooks for BetDex favourite rows. Create makes a bare row only for BetDex stock, Fill
 * later sets its sport from a loaded market, and Template maps the row type to its view.
 */
using Avalonia.Controls.Templates;
using GalmeLia.Api;
using GalmeLia.Stock.Markets;

namespace GalmeLia.App.Windows.MainWindows.FavouritesViews.BetDexFavourites;

/// <summary>BetDex bindings for favourite rows.</summary>
public static class BetDexFavouriteRows
{
    public static FavouriteItemViewModel? Create(StockType? stock, string marketId)
    {
        // A null stock also returns null.
        if (stock != StockType.BetDex)
        {
            return null;
        }

        // Title starts as the market id until something else replaces it.
        return new BetDexFavouriteItemViewModel { MarketId = marketId, Title = marketId };
    }

    public static void Fill(FavouriteItemViewModel row, StockMarket market)
    {
        // Rows of other types are left unchanged.
        if (row is BetDexFavouriteItemViewModel bd)
        {
            bd.SetSport(market.SportId, market.SportName);
        }
    }
    /// <summary>
    /// The empty child list makes each row a leaf in the tree.
    /// </summary>
    public static ITreeDataTemplate Template { get; } =
             new FuncTreeDataTemplate<BetDexFavouriteItemViewModel>(
             (_, __) => new BetDexFavouriteItemView(),
             (_) => Array.Empty<object>());
}
