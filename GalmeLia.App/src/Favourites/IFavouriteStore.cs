namespace GalmeLia.App.Favourites;

/// <summary>
/// The desktop's starred-games set. Backed by <c>favourites.json</c> in the app's
/// Configuration folder, so it outlives engine restarts; the Home panel filters to
/// it when its ⭐ is on, and every panel's row context menu can toggle a market in.
/// </summary>
public interface IFavouriteStore
{
    /// <summary>The starred market ids, in the order they were starred.</summary>
    IReadOnlyList<string> Ids { get; }

    /// <summary>How many games are starred.</summary>
    int Count { get; }

    /// <summary>Whether a market is starred.</summary>
    bool Contains(string marketId);

    /// <summary>Stars a market; no-op when it already is.</summary>
    void Add(string marketId);

    /// <summary>Unstars a market; no-op when it isn't.</summary>
    void Remove(string marketId);

    /// <summary>Stars a market when it isn't, unstars it when it is.</summary>
    /// <returns>The new starred state.</returns>
    bool Toggle(string marketId);

    /// <summary>Raised once per change to the set.</summary>
    event EventHandler Changed;
}
