// Polymarket signing is built from the same key and secp256k1 primitives everywhere.
// This adapter keeps the established internal call sites while sharing one implementation.
using GalmeLia.Crypto;

namespace Polymarket.Net.Signing;
/// <summary>
/// Each member forwards its arguments unchanged to EthCrypto. Behaviour on bad keys, hex or
/// signatures is therefore whatever EthCrypto does.
/// </summary>
internal static class PolySigner
{
    internal static byte[] Keccak256(byte[] data) => EthCrypto.Keccak256(data);
    internal static string DeriveSignerAddress(string privateKey) => EthCrypto.DeriveAddress(privateKey);
    internal static EthSignature SignHash(byte[] hash, string privateKey) => EthCrypto.SignHash(hash, privateKey);
    internal static string RecoverAddress(byte[] hash, EthSignature signature) => EthCrypto.RecoverAddress(hash, signature);
    /// <summary>
    /// Overload for a raw signature byte array instead of an EthSignature.
    /// </summary>
    internal static string RecoverAddress(byte[] digest, byte[] signature65) => EthCrypto.RecoverAddress(digest, signature65);
    internal static byte[] SignDigest(byte[] digest, string privateKey) => EthCrypto.SignDigest(digest, privateKey);
    internal static byte[] FromHex(string hex) => EthCrypto.FromHex(hex);
    internal static string ToChecksumAddress(string address) => EthCrypto.ToChecksumAddress(address);
}
