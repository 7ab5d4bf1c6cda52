/*
 * Builds rejected order results. A null code means no answer came back and maps to a connection
 * reason. Otherwise it is an account refusal that carries the code.
 */
using GalmeLia.Stock.Orders;

namespace Betfair.Stock.Orders
{
    internal static class BetfairOrderResults
    {
        public static StockOrderResult Unanswered(string code)
        {
            return code == null ? new StockOrderResult { Reason = StockRejectReason.Connection } : Refuse(code);
        }

        public static StockOrderResult Refuse(string code)
        {
            return new StockOrderResult { Reason = StockRejectReason.Account, Code = code };
        }
    }
}
