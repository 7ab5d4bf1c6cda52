/*
 * Builds calldata that adds or removes a session signer on a deposit wallet, wraps it in a
 * single-call batch digest, then signs that digest or checks a signature against an owner. Callers
 * build calldata first and pass it to BatchDigest with the wallet's nonce and deadline. Sign,
 * RecoverSigner and SignedBy then work on the resulting 32-byte digest.
 */
using System.Numerics;
using System.Text;
using GalmeLia.Crypto;

namespace Polymarket.Net.Signing;

/// <summary>Build, sign, recover and verify a DepositWallet session-signer batch.</summary>
public static class PolySessionAuthorization
{
    public const long ValiditySeconds = 15534000;

    /// <summary>
    /// A function selector is the first four bytes of the Keccak-256 hash of the signature text,
    /// and the 32-byte argument words follow it in the calldata.
    /// </summary>
    private static readonly byte[] AuthorizeSelector =
        PolySigner.Keccak256(Encoding.UTF8.GetBytes("authorizeSessionSigner(address,uint256)"))[..4];

    private static readonly byte[] RevokeSelector =
        PolySigner.Keccak256(Encoding.UTF8.GetBytes("revokeSessionSigner(address)"))[..4];

    /// <summary>ABI calldata for authorizeSessionSigner(signer, validUntil).</summary>
    public static byte[] AuthorizeCalldata(string sessionSigner, long validUntil) =>
        PolyAbi.Concat(AuthorizeSelector, PolyAbi.AddressWord(sessionSigner), PolyAbi.Uint256(validUntil));

    /// <summary>ABI calldata for revokeSessionSigner(signer).</summary>
    public static byte[] RevokeCalldata(string sessionSigner) =>
        PolyAbi.Concat(RevokeSelector, PolyAbi.AddressWord(sessionSigner));

    /// <summary>
    /// The wallet is passed both as the batch wallet and as the call target, so the batch calls the
    /// wallet itself.
    /// </summary>
    public static byte[] BatchDigest(string wallet, BigInteger nonce, long deadline, byte[] calldata, long chainId) =>
        PolyWalletBatch.Digest(wallet, nonce, deadline, wallet, calldata, chainId);

    /// <summary>Sign a 32-byte digest with recoverable secp256k1, returning 0x + 65 bytes.</summary>
    public static string Sign(byte[] digest, string privateKey) =>
        "0x" + Convert.ToHexStringLower(PolySigner.SignDigest(digest, privateKey));

    public static string RecoverSigner(byte[] digest, string signature) =>
        PolySigner.RecoverAddress(digest, PolySigner.FromHex(signature));

    public static bool SignedBy(byte[] digest, string signature, string owner)
    {
        // An ArgumentException or FormatException from recovery or checksum conversion yields
        // false, and any other exception propagates.
        try
        {
            // Both addresses are compared ignoring case, so an owner given in lowercase hex still
            // matches the recovered address.
            return string.Equals(RecoverSigner(digest, signature), PolySigner.ToChecksumAddress(owner),
                StringComparison.OrdinalIgnoreCase);
        }
        catch (ArgumentException) { return false; }
        catch (FormatException) { return false; }
    }

    public static string DeriveAddress(string privateKey) => PolySigner.DeriveSignerAddress(privateKey);
    public static string ToChecksumAddress(string address) => PolySigner.ToChecksumAddress(address);
    public static string ToHex(byte[] data) => "0x" + Convert.ToHexStringLower(data);
}
