using System;
using System.Globalization;
using System.Text;
using GalmeLia.Crypto;

namespace Polymarket.Net.Signing;

/// <summary>
/// Signature a user gives the cloud bot to show they control a deposit wallet. The claim is
/// only "I control this wallet". Standard EIP-191 personal_sign over a timestamp-bound message.
/// </summary>
public static class PolyOwnerProof
{
    /// <summary>
    /// Allowed gap between the claimed timestamp and now, in either direction.
    /// </summary>
    public const long MaxSkewSeconds = 120;
    /// <summary>
    /// The wallet is checksummed before it goes into the text, so any letter case of the same
    /// address signs the same bytes.
    /// </summary>
    public static byte[] Message(string wallet, long timestamp) =>
        Encoding.UTF8.GetBytes($"GalmeLia cloud bot stream\nWallet: {EthCrypto.ToChecksumAddress(wallet)}\nTime: {timestamp.ToString(CultureInfo.InvariantCulture)}");
    public static string Sign(string wallet, long timestamp, string privateKey) => EthCrypto.PersonalSign(Message(wallet, timestamp), privateKey);
    public static bool Proves(string wallet, long timestamp, string signature, PolyNetwork network, long now)
    {
        if (Math.Abs(now - timestamp) > MaxSkewSeconds) return false;
        string signer;
        // A malformed signature counts as a failed proof rather than an exception.
        try { signer = EthCrypto.PersonalSignRecover(Message(wallet, timestamp), signature); }
        catch (Exception e) when (e is ArgumentException or FormatException or InvalidOperationException or IndexOutOfRangeException) { return false; }
        // The recovered key proves the wallet only if one of the two deposit-wallet derivations
        // from it yields that wallet.
        return Same(wallet, PolyWallet.DeriveUupsDepositWallet(signer, network.DepositWalletFactory, network.DepositWalletImplementation)) ||
            Same(wallet, PolyWallet.DeriveBeaconDepositWallet(signer, network.DepositWalletFactory, network.DepositWalletBeacon));
    }
    private static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
}
