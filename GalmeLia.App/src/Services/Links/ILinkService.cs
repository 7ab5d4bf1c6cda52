/*
 * Exposes the stream link state, a call to watch it, and a change event.
 */
using GalmeLia.Stock.Stream;

namespace GalmeLia.App.Services.Links;

public interface ILinkService
{
	StockLink State { get; }
	void Watch();

	event EventHandler? Changed;
}
