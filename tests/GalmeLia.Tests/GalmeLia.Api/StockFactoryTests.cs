/*
 * Checks that StockFactory makes, for each type StockCatalog.Available lists in that order, a
 * stock reporting the same Type. A type outside that list must throw ArgumentException.
 */
using GalmeLia.Api;
using GalmeLia.Stock;
using Xunit;

namespace GalmeLia.Tests.Api;

public class StockFactoryTests
{
    [Fact]
    public void Every_venue_of_the_build_is_made_with_its_own_type_and_a_venue_without_code_is_refused()
    {
        var factory = new StockFactory();

        Assert.Equal([StockType.Polymarket, StockType.BetDex, StockType.BetSx, StockType.Betfair], StockCatalog.Available);
        foreach (var type in StockCatalog.Available)
        {
            using var stock = factory.GetStock(type, "app", "key", "wallet");
            Assert.Equal(type, stock.Type);
        }

        Assert.Throws<ArgumentException>(() => factory.GetStock(StockType.Kraken));
    }
}
