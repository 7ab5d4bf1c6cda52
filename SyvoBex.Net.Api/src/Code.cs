/*
 * Ten codes, each with an explicit value, so reordering the members never changes their numbers.
 */
namespace SyvoBex.Net.Api;

public enum Code
{
    Deposit = 0,
    Withdrawal = 1,
    TradeCreation = 2,
    TradeVoid = 3,
    TradeWin = 4,
    WalletToWallet = 5,
    Commission = 6,
    MarketPositionVoid = 7,
    ManualDebit = 8,
    ManualCredit = 9,
}
