namespace GalmeLia.Stock;

/// <summary>
/// A venue's stake settings: the stake a new ticket starts with and the quick-stake buttons.
/// </summary>
public sealed class StockStakeSettings
{
    public decimal DefaultStake { get; set; }
    public List<decimal>? StakePresets { get; set; }
}
