using System;
using System.Globalization;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NLog;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Prices;
using GalmeLia.Stock.Stream;

namespace GalmeLia.App.Views.OrderViews;

public partial class OrderModel : ObservableObject
{
	private static readonly Logger Log = LogManager.GetCurrentClassLogger();

	public OrderModel()
	{
		_price  = Decimal.Round(1.21m, 2);
		_size   = 5;

		CustomOrderId = String.Empty;
	}

	public OrderModel(StockOrder draft, StockLadder? ladder = null, decimal liability = 0, StockRunner? runner = null, bool hedge = false)
	{
		CustomOrderId   = draft.CustomOrderId ?? String.Empty;
		_price          = draft.Price;
		_size           = draft.Size;
		_side           = draft.Side;
		_ladder         = ladder;
		_liability      = liability;
		_runner         = runner;
		// A hedge needs a runner to read its green stake.
		_hedge          = hedge && runner is not null;

		// Only a positive liability outside a hedge makes a liability editor.
		_byLiability    = liability > 0 && !_hedge;          // liability editor
	}

	public string CustomOrderId { get; }

	public void Apply(StockOrder draft) {

		Log.Info($"[ORM][Apply] {this.CustomOrderId} {draft.RunnerId} {draft.Side} size {_size}->{draft.Size} price {_price}->{draft.Price}");

		// Setting Side, Price and Size below would otherwise push each field and resize the stake
		// while the incoming draft is half applied.
		_applying   = true;               // block the Size/Price push-back

		try {

			Side    = draft.Side;
			Price   = draft.Price;
			Size    = draft.Size;

			// Recomputes liability from the applied stake, e.g. size 10 at 3.0 gives 20, so later
			// price moves keep that liability.
			if (ShowsLiability && Price > 1) {

				_liability   = Size * (Price - 1);     // keep the user's $ intent

				Reformat(ref _sizeText, nameof(SizeText));
			}

		} finally {

			_applying   = false;
		}
	}

	/// <summary>
	/// Keep the runner's market draft in sync with this model.
	/// Guarded so the Apply() round-trip doesn't push the fields being applied.
	/// </summary>
	private void Push() {

		// Pushes are skipped during Apply, without a runner, or with an empty CustomOrderId, so a
		// model from the parameterless constructor never reaches the market.
		if (this._applying || this._runner is not { } runner || this.CustomOrderId.Length is 0) {

			Log.Info($"[ORM][Push] {this.CustomOrderId} skipped applying={this._applying} runner={this._runner is not null} size={this.Size} price={this.Price}");

			return;
		}

		Log.Info($"[ORM][Push] {this.CustomOrderId} {runner.Id} {this.Side} size={this.Size} price={this.Price}");

		runner.Market.DraftUpdate(new StockOrderUpdate {

			OrderId         = string.Empty,
			CustomOrderId   = this.CustomOrderId,
			MarketId        = runner.Market.Id,
			RunnerId        = runner.Id,
			Side            = this.Side,
			Status          = StockOrderStatus.Draft,
			Price           = this.Price,
			Size            = this.Size,
			PlacedAt        = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
		});
	}

	public event EventHandler? RemoveRequested;
	public event EventHandler? SendRequested;

	// ---- Tick-ladder step ----
	public void Step(int direction) {

		var ladder = _ladder;

		if (ladder is null || ladder.Count <= 0) {

			return;
		}

		// An off-ladder price is snapped first, and a price of zero or less snaps from 2; at the
		// ladder's end the price stays put.
		var index = ladder.IndexOf(Price) >= 0 ? Price : ladder.Snap(Price <= 0m ? 2m : Price, Side);

		Price = ladder.GetNext(index, direction) ?? index;
	}

	// ---- Size ticket (±1 stepper) ----
	public void StepSize(int direction) {

		var size = Decimal.Round(Amount + direction, 2);

		// Negative amounts are clamped to zero.
		SetAmount(size < 0 ? 0m : size);
		Reformat(ref _sizeText, nameof(SizeText));
	}

	[RelayCommand]
	private void Remove() => RemoveRequested?.Invoke(this, EventArgs.Empty);

	[RelayCommand]
	private void Send() {

		Log.Info($"[ORM][Send] {this.CustomOrderId} {this.Side} size={this.Size} price={this.Price} text='{this._sizeText}'");

		SendRequested?.Invoke(this, EventArgs.Empty);
	}

	[ObservableProperty]
	private decimal _price;

	[ObservableProperty]
	private decimal _size;

	[ObservableProperty]
	private StockSide _side;

	public bool IsBack => Side is StockSide.Back;

	public bool IsHedge => this._hedge;


	// Liability editor (Lay, no hedge): the user types a $ liability the stake can cover, and the
	// Size follows at the current Price.
	private readonly StockLadder?   _ladder;
	private decimal                 _liability;
	private readonly bool           _byLiability;

	/// <summary>Whether this order sizes its stake off the editable <see cref="Amount"/>.</summary>
	public bool ShowsLiability => this._byLiability && this.Side is StockSide.Lay;

	/// <summary>What's edited: liability on a liability editor, stake otherwise.</summary>
	private decimal Amount => this.ShowsLiability ? this._liability : this.Size;

	private void SetAmount(decimal amount) {

		if (!this.ShowsLiability) {

			this.Size = amount;

			return;
		}

		this._liability = amount;

		if (this.Price > 1m) {

			// Truncated toward zero so the stake never exceeds the liability, e.g. 10 at 4.0 gives
			// 3.33; at a price of 1 or less only the liability is stored.
			this.Size = Decimal.Round(amount / (this.Price - 1m), 2, MidpointRounding.ToZero);
		}
	}


	// Cached text backing so the typing boxes round-trip exactly what the user typed: displaying at
	// Price's own precision echoed an exact-tick type (0.51 → "0.51") yet an off-ladder one too
	// (0.5 → "0.500"), cutting the edit. Cleared by Reformat when the other side changes, so the
	// get redraws it from Price/Amount — but only while the box isn't focused (_typing).
	private string? _priceText;
	private string? _sizeText;
	private bool _typing;
	private bool _applying;
	private readonly StockRunner? _runner;
	private readonly bool _hedge;

	private string FormatPrice(decimal price) {

		// Ladder prices show that tick's own decimals, off-ladder ones up to three.
		var index = this._ladder?.IndexOf(price) ?? -1;

		return index >= 0

			? price.ToString("F" + this._ladder!.DecimalsAt(index), CultureInfo.InvariantCulture)
			: price.ToString("0.###", CultureInfo.InvariantCulture);
	}

	private void Edit(ref string? field, string? typed, Action<decimal> apply, string name)
	{
		// The raw text is kept even when it fails to parse, so partial input such as "1." stays in
		// the box.
		field = typed ?? String.Empty;

		// A comma is taken as a decimal point, so "1,5" parses as 1.5.
		var ok = decimal.TryParse(typed?.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out var value);

		Log.Info($"[ORM][Edit] {CustomOrderId} {name} typed '{typed}' parsed={ok} value={value} size={this.Size} price={this.Price}");

		if (ok) {

			// While set, every Reformat is skipped, so neither box is redrawn during the edit,
			// including the stake text changed by a price edit.
			_typing = true;

			try { apply(value); } finally { _typing = false; }
		}

		OnPropertyChanged(name);
	}

	// Hedge: the size follows the runner's green stake at the new price.
	// Liability editor: the size follows the price at the fixed $ liability.
	private void Resize(decimal price) {

		// Prices of 1 or less would divide by zero or a negative number.
		if (this._applying || price <= 1m) {

			return;
		}

		if (this._hedge && this._runner is { } runner) {

			this.Size = runner.GreenStake(price).Size;

			return;
		}

		if (this.ShowsLiability && this._runner is { })
		{
			// The Size follows the Price at the fixed $ liability.
			this.Size = this._liability / (price - 1m);
		}
	}

	private void RaiseRisk() {

		this.OnPropertyChanged(nameof(this.Profit));
		this.OnPropertyChanged(nameof(this.ProfitText));
	}

	/// <summary>Clear the cached text so the get redraws it — once, and never while the user's typing in that box.</summary>
	private void Reformat(ref string? field, string name)
	{
		if (this._typing)
		{
			return;
		}

		field = null;

		this.OnPropertyChanged(name);
	}


	/// <summary>
	/// e.g. size 5 at 3.0 gives 10; zero at a price of 1 or less.
	/// </summary>
	public decimal Profit => this.Price > 1m ? this.Size * (this.Price - 1m) : 0m;

	/// <summary>
	/// A liability editor shows the stake here instead of the profit.
	/// </summary>
	public string ProfitText => (this.ShowsLiability ? this.Size : this.Profit).ToString("$0.##", CultureInfo.InvariantCulture);

	public string PriceText {

		get => this._priceText ??= this.FormatPrice(this.Price);
		set => this.Edit(ref this._priceText, value, v => this.Price = v, nameof(this.PriceText));
	}

	public string SizeText {

		get => this._sizeText ??= this.Amount.ToString("0.##", CultureInfo.InvariantCulture);
		set => this.Edit(ref this._sizeText, value, this.SetAmount, nameof(this.SizeText));
	}

	[ObservableProperty]
	private bool _isBusy;

	partial void OnPriceChanged(decimal value) {

		this.Reformat(ref this._priceText, nameof(this.PriceText));
		// Resize runs before Push so the draft carries the stake that matches the new price.
		this.Resize(value);
		this.RaiseRisk();
		this.Push();
	}

	partial void OnSizeChanged(decimal value) {

		this.Reformat(ref this._sizeText, nameof(this.SizeText));
		this.RaiseRisk();
		this.Push();
	}

	partial void OnSideChanged(StockSide value) {

		this.OnPropertyChanged(nameof(this.IsBack));
		// ShowsLiability depends on Side.
		this.OnPropertyChanged(nameof(this.ShowsLiability));

		// The size text may be the liability, whose meaning flips with the side.
		this.Reformat(ref this._sizeText, nameof(this.SizeText));
		this.RaiseRisk();
		this.Push();
	}
}
