using System;
using Polymarket.Net.Api;

namespace Polymarket.Net.Signing;

/// <summary>
/// Provisions the cloud bot's limited trading signer through the user's
/// own Polymarket deposit wallet.
/// </summary>
public static class PolySessionAuthorization
{
    /// <summary>Session validity in seconds (just under 180 days).</summary>
    public const long ValiditySeconds = 15534000L;

    /// <summary>
    /// The selector is the first 4 bytes of keccak over the function signature. The text must match
    /// the contract exactly, with no spaces.
    /// </summary>
    private static readonly byte[] AuthorizeSelector = PolySigner.Keccak256(
        System.Text.Encoding.UTF8.GetBytes("authorizeSessionSigner(address,uint256)"))[..4];
    private static readonly byte[] RevokeSelector = PolySigner.Keccak256(
        System.Text.Encoding.UTF8.GetBytes("revokeSessionSigner(address)"))[..4];

    /// <summary>
    /// validUntil must not be negative; it is encoded as a uint256 word.
    /// </summary>
    public static byte[] AuthorizeCalldata(string sessionSigner, long validUntil) =>
        PolyAbi.Concat(AuthorizeSelector, PolyAbi.AddressWord(sessionSigner), PolyAbi.Uint256(validUntil));

    public static byte[] RevokeCalldata(string sessionSigner) =>
        PolyAbi.Concat(RevokeSelector, PolyAbi.AddressWord(sessionSigner));

    /// <summary>
    /// The wallet is both the batch owner and the call target, so the call runs on the wallet
    /// itself.
    /// </summary>
    public static byte[] BatchDigest(string wallet, System.Numerics.BigInteger nonce, long deadline, byte[] calldata, long chainId) =>
        PolyWalletBatch.Digest(wallet, nonce, deadline, wallet, calldata, chainId);

    public static string Sign(byte[] digest, string privateKey) =>
        "0x" + Convert.ToHexStringLower(PolySigner.SignDigest(digest, privateKey));

    public static string RecoverSigner(byte[] digest, string signature) =>
        PolySigner.RecoverAddress(digest, PolySigner.FromHex(signature));

    /// <summary>True if <paramref name="signature"/> over <paramref name="digest"/>
    /// recovers to <paramref name="owner"/>. Invalid signature text and
    /// malformed addresses are a rejection, not an exception.</summary>
    public static bool SignedBy(byte[] digest, string signature, string owner)
    {
        // The owner is checksummed before comparing, so a malformed owner also ends here as false.
        // Only ArgumentException and FormatException are turned into false; other exceptions
        // propagate.
        try { return string.Equals(RecoverSigner(digest, signature),
                PolySigner.ToChecksumAddress(owner), StringComparison.OrdinalIgnoreCase); }
        catch (ArgumentException) { return false; }
        catch (FormatException) { return false; }
    }

    /// <summary>
    /// Public pass-throughs to the internal PolySigner.
    /// </summary>
    public static string DeriveAddress(string privateKey) => PolySigner.DeriveSignerAddress(privateKey);
    public static string ToChecksumAddress(string address) => PolySigner.ToChecksumAddress(address);
    public static string ToHex(byte[] data) => "0x" + Convert.ToHexStringLower(data);
}
