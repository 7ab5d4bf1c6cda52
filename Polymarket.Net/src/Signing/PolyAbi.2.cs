using System.Numerics;
using System.Text;

namespace Polymarket.Net.Signing;

/// <summary>
/// Tiny Solidity ABI codec for the fixed-shape words needed by Polymarket's
/// position-redeem and wallet-session calls. Dynamic ABI support is not needed.
/// </summary>
internal static class PolyAbi
{
    /// <summary>
    /// Hashes the UTF-8 bytes of the text, so type and function signatures must be spelled exactly
    /// as the contract declares them, without spaces after commas.
    /// </summary>
    public static byte[] Keccak(string s) => PolySigner.Keccak256(Encoding.UTF8.GetBytes(s));

    public static byte[] Selector(string signature) => Keccak(signature)[..4];

    /// <summary>
    /// Left-pads the big-endian magnitude into one 32-byte word. A value over 32 bytes makes CopyTo
    /// throw, and a negative value is not encoded as a two's-complement word.
    /// </summary>
    public static byte[] Uint256(BigInteger value)
    {
        var raw = value.ToByteArray(isUnsigned: true, isBigEndian: true);
        var word = new byte[32];
        raw.CopyTo(word, 32 - raw.Length);
        return word;
    }

    /// <summary>
    /// Addresses are right-aligned with leading zero bytes, the same layout as a uint160 word.
    /// </summary>
    public static byte[] AddressWord(string address)
    {
        var bytes = PolySigner.FromHex(address);
        var word = new byte[32];
        bytes.CopyTo(word, 32 - bytes.Length);
        return word;
    }

    public static byte[] Bytes32(string hex)
    {
        var bytes = PolySigner.FromHex(hex);
        if (bytes.Length != 32) throw new ArgumentException($"Expected 32 bytes, got {bytes.Length}", nameof(hex));
        return bytes;
    }

    public static byte[] Concat(params byte[][] parts) => parts.SelectMany(p => p).ToArray();
}
