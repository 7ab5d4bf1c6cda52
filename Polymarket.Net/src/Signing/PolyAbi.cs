/*
 * Produces Ethereum ABI pieces: keccak hashes of UTF-8 text, four-byte selectors, and 32-byte
 * big-endian words with left zero padding, using PolySigner for hashing and hex decoding.
 */
using System.Numerics;

namespace Polymarket.Net.Signing;

/// <summary>ABI encoding primitives — keccak/selector, uint256 / address / bytes32 / bytes packing.</summary>
internal static class PolyAbi
{
    public static byte[] Keccak(string s) => PolySigner.Keccak256(System.Text.Encoding.UTF8.GetBytes(s));
    public static byte[] Selector(string signature) => Keccak(signature)[..4];
    public static byte[] Uint256(BigInteger value)
    {
        var b = value.ToByteArray(isUnsigned: true, isBigEndian: true);
        var pad = new byte[32];
        // A value longer than 32 bytes makes the offset negative and CopyTo throws; 255 becomes 31
        // zero bytes then 0xFF.
        b.CopyTo(pad, 32 - b.Length);
        return pad;
    }
    public static byte[] AddressWord(string address)
    {
        var b = PolySigner.FromHex(address);
        var pad = new byte[32];
        b.CopyTo(pad, 32 - b.Length);
        return pad;
    }
    public static byte[] Bytes32(string hex)
    {
        var b = PolySigner.FromHex(hex);
        if (b.Length != 32)
            throw new ArgumentException($"Expected 32 bytes, got {b.Length}", nameof(hex));
        return b;
    }
    public static byte[] Concat(params byte[][] parts) => [.. parts.SelectMany(p => p)];
}
