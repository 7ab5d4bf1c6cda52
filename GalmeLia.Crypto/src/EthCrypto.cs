/*
 * Hashes data with Keccak-256, converts between bytes and 0x hex, and builds mixed-case
 * checksummed addresses. It also creates and checks secp256k1 recoverable signatures in the
 * Ethereum r, s, v form. Signing turns the hex private key into a key object and writes a 64-byte
 * compact r||s plus a recovery id, which is shifted to v. Recovery pads r and s back into that
 * compact form and undoes the shift. Both paths reach an address through AddressOf, and the
 * personal-message methods share one prefixed digest so signing and recovery agree.
 */
using System.Text;
using Org.BouncyCastle.Crypto.Digests;
using NBitcoin.Secp256k1;

namespace GalmeLia.Crypto;

/// <summary>
/// Keccak-256, hex, Ethereum addresses/checksums, recoverable signatures.
/// Mirrors viem: keccak256, toHex, getAddress.
/// </summary>
public static class EthCrypto
{
    public static byte[] Keccak256(ReadOnlySpan<byte> data)
    {
        // BouncyCastle's KeccakDigest uses the original Keccak padding rather than SHA3-256's,
        // which is the hash Ethereum uses.
        var d = new KeccakDigest(256);
        d.BlockUpdate(data);
        var o = new byte[32];
        d.DoFinal(o, 0);
        return o;
    }

    public static byte[] Keccak256(string utf8) => Keccak256(Encoding.UTF8.GetBytes(utf8));

    /// <summary>
    /// Accepts an optional 0x or 0X prefix; Convert.FromHexString throws FormatException on odd
    /// length or non-hex characters.
    /// </summary>
    public static byte[] FromHex(string hex) =>
        Convert.FromHexString(hex.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? hex[2..] : hex);

    public static string ToHex(ReadOnlySpan<byte> bytes) => "0x" + Convert.ToHexStringLower(bytes);

    /// <summary>EIP-55 checksummed address from any-case 0x… address.</summary>
    public static string ToChecksumAddress(string address)
    {
        string lower = address.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? address[2..] : address;
        string lowered = lower.ToLowerInvariant();
        // Hashes the ASCII text of the lowercase hex characters, not the 20 address bytes they
        // encode.
        var hash = Keccak256(Encoding.ASCII.GetBytes(lowered));
        var sb = new StringBuilder("0x", 2 + lowered.Length);
        for (int i = 0; i < lowered.Length; i++)
        {
            // Character i reads nibble i of the hash: i=0 takes the high nibble of hash[0], i=1
            // the low nibble. A letter becomes upper case when that nibble is 8 or more; digits
            // are unchanged by ToUpperInvariant.
            int nibble = (i % 2 == 0) ? (hash[i / 2] >> 4) : (hash[i / 2] & 0x0f);
            sb.Append(nibble >= 8 ? char.ToUpperInvariant(lowered[i]) : lowered[i]);
        }
        return sb.ToString();
    }

    public static string DeriveAddress(string privateKey) => AddressOf(PrivateKey(privateKey).CreatePubKey());

    /// <summary>Recoverable-signs a 32-byte digest with a 32-byte hex private key (low-S, EIP-2).</summary>
    public static EthSignature SignHash(byte[] digest, string privateKey)
    {
        var key = PrivateKey(privateKey);
        if (!key.TrySignRecoverable(digest, out var sig) || sig is null)
            throw new InvalidOperationException("secp256k1 signing failed for the supplied digest.");
        Span<byte> compact = stackalloc byte[64];
        sig.WriteToSpanCompact(compact, out int recoveryId);
        // Recovery id 0 or 1 becomes v 27 or 28.
        return new EthSignature(compact[..32].ToArray(), compact[32..].ToArray(), (byte)(recoveryId + 27));
    }

    /// <summary>Recoverable-signs a 32-byte digest and returns the 65-byte r||s||v (v = 27/28).</summary>
    public static byte[] SignDigest(byte[] digest, string privateKey)
    {
        var s = SignHash(digest, privateKey);
        var o = new byte[65];
        Pad32(s.R).CopyTo(o, 0);
        Pad32(s.S).CopyTo(o, 32);
        o[64] = s.V;
        return o;
    }

    public static string RecoverAddress(byte[] digest, EthSignature signature)
    {
        Span<byte> compact = stackalloc byte[64];
        Pad32(signature.R).CopyTo(compact[..32]);
        Pad32(signature.S).CopyTo(compact[32..]);
        // Subtracting 27 expects v to be 27 or 28, as SignHash produces. Any failed step throws
        // instead of returning an address.
        if (!SecpRecoverableECDSASignature.TryCreateFromCompact(compact, signature.V - 27, out var rec) || rec is null
            || !ECPubKey.TryRecover(Context.Instance, rec, digest, out var pub) || pub is null)
            throw new InvalidOperationException("Signature does not recover to a public key.");
        return AddressOf(pub);
    }

    public static string RecoverAddress(byte[] digest, byte[] signature65) =>
        RecoverAddress(digest, new EthSignature(signature65[..32], signature65[32..64], signature65[64]));

    /// <summary>personal_sign / EIP-191 (matches viem signMessage with account key).</summary>
    public static string PersonalSign(byte[] message, string privateKey) =>
        ToHex(SignDigest(PersonalSignDigest(message), privateKey));

    public static string PersonalSignRecover(byte[] message, string signature) =>
        RecoverAddress(PersonalSignDigest(message), FromHex(signature));

    /// <summary>The 32-byte keccak of eip191prefix || message (what viem hashes before signing).</summary>
    public static byte[] PersonalSignDigest(byte[] message)
    {
        // The length is the decimal byte count of the message. A 5-byte message ends the prefix
        // with "\n5".
        var prefix = Encoding.ASCII.GetBytes($"\u0019Ethereum Signed Message:\n{message.Length}");
        var all = new byte[prefix.Length + message.Length];
        prefix.CopyTo(all, 0);
        message.CopyTo(all, prefix.Length);
        return Keccak256(all);
    }

    private static ECPrivKey PrivateKey(string privateKey) => ECPrivKey.Create(FromHex(privateKey));

    private static string AddressOf(ECPubKey publicKey)
    {
        // skip the 0x04 prefix, keccak the 64-byte uncompressed xy, take the last 20 bytes.
        var uncompressed = publicKey.ToBytes(compressed: false);
        var hash = Keccak256(uncompressed.AsSpan(1));
        // hash[12..] keeps the last 20 of the 32 hash bytes.
        return ToChecksumAddress(Convert.ToHexStringLower(hash[12..]));
    }

    private static byte[] Pad32(byte[] b)
    {
        // Returns the same array when it is already 32 bytes. Shorter input is left-padded with
        // zeros, and longer input keeps its last 32 bytes.
        if (b.Length == 32) return b;
        var o = new byte[32];
        if (b.Length < 32)
            Array.Copy(b, 0, o, 32 - b.Length, b.Length);
        else
            Array.Copy(b, b.Length - 32, o, 0, 32);
        return o;
    }
}
