/*
 * Four wallet kinds; Commission is 0 and so is the default.
 */
namespace SyvoBex.Net.Api;

public enum WalletType
{
    Commission = 0,
    MarketEscrow = 1,
    System = 2,
    User = 3,
}
