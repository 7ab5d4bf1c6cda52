namespace Polymarket.Stock.Account;

internal static class PolyAccountKinds
{
    public const int Eoa = 0;
    public const int ProxyWallet = 1;
    public const int GnosisSafe = 2;
    public const int DepositWallet = 3;

    /// <summary>
    /// DepositWallet (POLY_1271) and any unknown value are both named Deposit Wallet.
    /// </summary>
    public static string Name(int accountType) => accountType switch
    {
        Eoa => "EOA",
        ProxyWallet => "Polymarket Proxy",
        GnosisSafe => "Safe Wallet",
        _ => "Deposit Wallet"
    };
}
