using System.Globalization;
using System.Numerics;
using System.Text;
using GalmeLia.Crypto;

namespace Polymarket.Net.Signing;

/// <summary>
/// Wallet-bound owner challenge for the bot stream. The signed message names
/// one deposit-wallet address and a timestamp; both supported Polymarket
/// deposit-wallet flows are derived from the recovered EOA and only an exact
/// match is accepted.
/// </summary>
public static class PolyOwnerProof
{
    /// <summary>
    /// Accepted clock drift in either direction; a proof dated 121 seconds away from now fails.
    /// </summary>
    public const long MaxSkewSeconds = 120;

    /// <summary>
    /// Signer and verifier must build identical bytes. The checksummed address and invariant digits
    /// keep the text independent of input casing and culture.
    /// </summary>
    public static byte[] Message(string wallet, long timestamp) => Encoding.UTF8.GetBytes(
        "GalmeLia cloud bot stream\n" +
        "Wallet: " + EthCrypto.ToChecksumAddress(wallet) + "\n" +
        "Time: " + timestamp.ToString(CultureInfo.InvariantCulture));

    public static string Sign(string wallet, long timestamp, string privateKey) =>
        EthCrypto.PersonalSign(Message(wallet, timestamp), privateKey);

    public static bool Proves(string wallet, long timestamp, string signature, PolyNetwork network, long now)
    {
        // Checked before recovery so stale or future proofs are rejected without any signature
        // work.
        if (Math.Abs(now - timestamp) > MaxSkewSeconds) return false;
        string owner;
        // Malformed signatures surface as these exception types and count as a failed proof rather
        // than an error.
        try { owner = EthCrypto.PersonalSignRecover(Message(wallet, timestamp), signature); }
        catch (Exception ex) when (ex is ArgumentException or FormatException or InvalidOperationException or IndexOutOfRangeException)
        { return false; }
        // The recovered EOA must derive exactly this wallet under either the UUPS or the beacon
        // flow; comparison ignores hex casing.
        return Same(wallet, PolyWallet.DeriveUupsDepositWallet(owner, network.DepositWalletFactory, network.DepositWalletImplementation))
            || Same(wallet, PolyWallet.DeriveBeaconDepositWallet(owner, network.DepositWalletFactory, network.DepositWalletBeacon));
    }

    private static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
}
