using System;
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Prices;

namespace GalmeLia.App.Views.OrderViews;

public partial class OrderModel : ObservableObject
{
    private readonly StockLadder? _ladder;
    private readonly decimal _liability;       // fixed exposure of a hedge order
    private readonly Func<decimal, decimal>? _hedge;   // hedge sizing rule, null for a manual order

    /// <summary>
    /// With no ladder, Step does nothing for this order.
    /// </summary>
    public OrderModel() : this(1.21m, 5.00m, StockSide.Buy) { }

    public OrderModel(decimal price, decimal size, StockSide side, StockLadder? ladder = null,
                      decimal liability = 0m, Func<decimal, decimal>? hedge = null)
    {
        // Setting the fields directly skips the generated change hooks, so nothing is resized or
        // raised during construction.
        _price = price;
        _size = size;
        _side = side;
        _ladder = ladder;
        _liability = liability;
        _hedge = hedge;
    }

    // A hedge order — its size is set by the pair's staking formula rather than typed.
    public bool IsHedge => _hedge != null;

    /// <summary>
    /// The entry box' own text. A keystroke lands here first and, when it parses, is committed
    /// as a number to <see cref="Price"/>. The text is never reformatted while it is being typed,
    /// since a reformat would move the caret; it is re-derived from the number only when
    /// <see cref="Price"/> changes from elsewhere.
    /// </summary>
    public string PriceText
    {
        // "0.##" drops trailing zeros, so 5.00 shows as "5".
        get => _priceText ??= Price.ToString("0.##", CultureInfo.InvariantCulture);
        set => Edit(ref _priceText, value, v => Price = v, nameof(PriceText));
    }

    public string SizeText
    {
        get => _sizeText ??= Size.ToString("0.##", CultureInfo.InvariantCulture);
        set => Edit(ref _sizeText, value, v => Size = v, nameof(SizeText));
    }

    /// <summary>
    /// The typed text is kept even when it does not parse, so the box shows exactly what was
    /// entered. Only a parsed value reaches the model.
    /// </summary>
    private void Edit(ref string? field, string? typed, Action<decimal> apply, string name)
    {
        field = typed ?? string.Empty;

        // An unparseable keystroke ('-', '.', or nothing at all) leaves the model alone.
        if (decimal.TryParse(typed, NumberStyles.Number, CultureInfo.InvariantCulture, out var v))
        {
            // This flag makes Reformat skip the box being typed into while apply runs, so the
            // caret stays put. The finally clears it even if apply throws.
            _typing = true;
            try
            {
                apply(v);
            }
            finally
            {
                _typing = false;
            }
        }

        // This is raised even for unparsed text, so bindings see the stored string.
        OnPropertyChanged(name);
    }

    // Resizes a hedge against the new price.
    private void Resize(decimal price)
    {
        // At a price of 1 or less, (price − 1) is zero or negative, so the size is left as it is.
        if (price <= 1m)
        {
            return;
        }

        if (_hedge != null)
        {
            Size = _hedge(price);            // the pair's own staking formula
        }
        else if (_liability > 0m && Side == StockSide.Sell)
        {
            // A bare hedge, outside a pair: Liability = Size × (Price − 1), held fixed.
            Size = Math.Round(_liability / (price - 1m), 2, MidpointRounding.ToZero);
        }
    }

    // Refreshes the profit reads.
    private void RaiseRisk()
    {
        OnPropertyChanged(nameof(Profit));
        OnPropertyChanged(nameof(ProfitText));
    }

    // Re-derives a box's text from the model — only once it is not being typed into.
    private void Reformat(ref string? field, string name)
    {
        if (_typing)
        {
            return;
        }

        // Cleared, so the next read redoes the formatting.
        field = null;
        OnPropertyChanged(name);
    }

    public bool IsBack => Side == StockSide.Buy;

    /// <summary><see cref="Size"/> × (<see cref="Price"/> − 1), or zero at a price of 1 or less.</summary>
    public decimal Profit => Price <= 1m ? 0m : Size * (Price - 1m);

    public string ProfitText => Profit.ToString("$0.##", CultureInfo.InvariantCulture);

    /// <summary>Steps the price one ladder tick. A price that is not itself a tick is
    /// first brought to a valid one for its side before stepping.</summary>
    public void Step(int direction)
    {
        if (_ladder is not { Count: > 0 })
        {
            return;
        }

        // A price of zero or less is snapped from 2 instead. When GetNext gives null, the price
        // stays on the current tick.
        var current = _ladder.IndexOf(Price) >= 0 ? Price : _ladder.Snap(Price <= 0m ? 2m : Price, Side);
        Price = _ladder.GetNext(current, direction) ?? current;
    }

    /// <summary>Steps the size one unit, never below zero.</summary>
    public void StepSize(int direction)
    {
        // For example, 0.40 stepped down gives −0.60, which is clamped to 0.
        var next = decimal.Round(Size + direction, 2);
        Size = next < 0m ? 0m : next;
    }

    [RelayCommand]
    private void Remove() => RemoveRequested?.Invoke(this, EventArgs.Empty);

    [RelayCommand]
    private void Send() => SendRequested?.Invoke(this, EventArgs.Empty);

    // Re-derives the price text on an external change, resizes a hedge, and refreshes Profit.
    partial void OnPriceChanged(decimal value)
    {
        Reformat(ref _priceText, nameof(PriceText));
        Resize(value);
        RaiseRisk();
    }

    // Re-derives the size text on an external change and refreshes Profit.
    partial void OnSizeChanged(decimal value)
    {
        Reformat(ref _sizeText, nameof(SizeText));
        RaiseRisk();
    }

    partial void OnSideChanged(StockSide value)
    {
        OnPropertyChanged(nameof(IsBack));
        RaiseRisk();
    }

    public event EventHandler? RemoveRequested;

    public event EventHandler? SendRequested;

    /// <summary>Set while <see cref="Price"/> sits at a value the user is still typing, so the
    /// box's text is left alone until it finishes.</summary>
    private bool _typing;

    private string? _priceText;
    private string? _sizeText;

    [ObservableProperty] private bool _isBusy;
    [ObservableProperty] private decimal _price;
    [ObservableProperty] private decimal _size;
    [ObservableProperty] private StockSide _side;
}
