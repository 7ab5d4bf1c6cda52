using Avalonia.Controls.Templates;
using GalmeLia.Stock;
using GalmeLia.Stock.Markets;

namespace GalmeLia.App.Windows.MainWindows.FavouritesViews.BetDexFavourites;

/// <summary>
/// The BetDex operator's half of the Favourites pane -- a
/// <see cref="BetDexFavouriteItemViewModel" /> plus its template, kept
/// with the rest of the BetDex module.
/// </summary>
public static class BetDexFavouriteRows
{
    /// <summary>
    /// The template for a BetDex row against the shared
    /// <see cref="FavouritesViewModel" />.
    /// </summary>
    public static ITreeDataTemplate Template { get; } =
            new FuncTreeDataTemplate<
                    BetDexFavouriteItemViewModel>((_,
                                                   _) => new
                                                        BetDexFavouriteItemView(),
                                                  _ => Array.Empty<object>());

    /// <summary>
    /// The model a watched BetDex market lands as.
    /// </summary>
    public static FavouriteItemViewModel? Create(StockType? stock,
                                                 string     marketId)
    {
        // A null stock or any other operator gets null; only BetDex rows are built here.
        if (stock != StockType.BetDex)
            return null;

        // The title is the bare market id, since this factory has no market name to show.
        return new BetDexFavouriteItemViewModel
                { MarketId = marketId,
                  Title    = marketId };
    }

    /// <summary>
    /// Fills a loaded BetDex row's sport glyph.
    /// </summary>
    public static void
            Fill(FavouriteItemViewModel row,
                 StockMarket    market)
    {
        // Rows from other operators are left untouched, so Fill can be handed any loaded row.
        if (row is not BetDexFavouriteItemViewModel)
            return;

        ((BetDexFavouriteItemViewModel) row).SetSport(market.Event.SportId,
                                                      market.Event.SportName);
    }
}
