namespace GalmeLia.App.Windows.MainWindows.OrdersViews;

/// <summary>
/// Contract for the Orders-window's tab sections. Each tab is a UserControl
/// with its own ViewModel; the shell drives search and tab reaction via this
/// interface. Trade-focused tabs opt into the inline market/type filters by
/// overriding the bound properties (the shell binds to them; no-search
/// sections return the defaults).
/// </summary>
public interface IOrdersSection
{
    /// <summary>Re-pushes the filtered set, preserving every partition selection.</summary>
    void Reload();

    /// <summary>
    /// The search box is visible for this section. Section-owned — the shell
    /// binds the box to it and can HIDE it while a trade's order-ids drill-down
    /// is open, but must never reset it on close (Polymarket/Betfair stay
    /// searchable).
    /// </summary>
    bool ShowSearch { get; set; }
}
