namespace Polymarket.Stock.Account;

internal static class PolyAccountKinds
{
    public const int Eoa = 0;
    public const int Proxy = 1;
    public const int Safe = 2;
    public const int Poly1271 = 3;

    /// <summary>
    /// Poly1271 and any unknown value are both named Deposit Wallet.
    /// </summary>
    public static string Name(int accountType) => accountType switch
    {
        Eoa => "EOA",
        Proxy => "Polymarket Proxy",
        Safe => "Safe Wallet",
        _ => "Deposit Wallet"
    };
}
