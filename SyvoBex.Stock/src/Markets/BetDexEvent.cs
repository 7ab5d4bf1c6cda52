using GalmeLia.Stock.Markets;

namespace SyvoBex.Stock.Markets;

/// <summary>
/// A BetDex event. Its identity and start are the Stock G's; the sport it
/// is played in rides along when the event says, since several Gs bet on a
/// fixture and one of them may want to think about where it sits.
/// </summary>
public sealed class BetDexEvent : StockEvent
{
}
