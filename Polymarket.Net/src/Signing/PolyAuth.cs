/*
 * Produces the two credentials the CLOB API checks: an EIP-712 ClobAuth signature and a base64url
 * HMAC over each request. SignClobAuth builds its domain and struct hashes from the local 32-byte
 * word helpers and signs them with the same key whose address it embeds. BuildHmac decodes the
 * base64url secret and signs the concatenated request fields.
 */
using System;
using System.Linq;
using System.Numerics;
using System.Security.Cryptography;
using System.Text;

namespace Polymarket.Net.Signing;

/// <summary>
/// Authentication signatures for Polymarket's CLOB API: the EIP-712 ClobAuth signature and the
/// HMAC request signature.
/// </summary>
internal static class PolyAuth
{
    private const string MsgToSign = "This message attests that I control the given wallet";

    internal static string SignClobAuth(string privateKey, long chainId, long timestamp, int nonce)
    {
        // This domain has no verifyingContract: only name, version and chainId.
        byte[] domainHash = PolySigner.Keccak256(Concat(
            Keccak("EIP712Domain(string name,string version,uint256 chainId)"),
            Keccak("ClobAuthDomain"),
            Keccak("1"),
            Uint256(chainId)));
        // The timestamp is declared as a string type, so its decimal text is hashed rather than
        // encoded as a number.
        byte[] structHash = PolySigner.Keccak256(Concat(
            Keccak("ClobAuth(address address,string timestamp,uint256 nonce,string message)"),
            AddressWord(PolySigner.DeriveSignerAddress(privateKey)),
            Keccak(timestamp.ToString()),
            Uint256(nonce),
            Keccak(MsgToSign)));
        byte[] sighash = PolySigner.Keccak256(Concat(new byte[] { 0x19, 0x01 }, domainHash, structHash));
        return "0x" + Convert.ToHexString(PolySigner.SignDigest(sighash, privateKey)).ToLowerInvariant();
    }

    /// <summary>HMAC-SHA256 of timestamp+method+requestPath+body with a urlsafe-base64 secret.</summary>
    internal static string BuildHmac(string secret, long timestamp, string method, string requestPath, string? body = null)
    {
        // The fields are joined with no separators. A null body counts as empty, so timestamp
        // 1700, method GET and path /orders give "1700GET/orders".
        string message = timestamp.ToString() + method + requestPath + (body ?? string.Empty);
        using var hmac = new HMACSHA256(DecodeBase64Url(secret));
        byte[] mac = hmac.ComputeHash(Encoding.UTF8.GetBytes(message));
        // Only '+' and '/' are swapped to make the output URL-safe. Any '=' padding stays in
        // place.
        return Convert.ToBase64String(mac).Replace('+', '-').Replace('/', '_');
    }

    private static byte[] Keccak(string s) => PolySigner.Keccak256(Encoding.UTF8.GetBytes(s));

    private static byte[] Uint256(long value)
    {
        // Negative chainId or nonce values make the unsigned conversion throw OverflowException.
        byte[] bytes = new BigInteger(value).ToByteArray(isUnsigned: true, isBigEndian: true);
        byte[] word = new byte[32];
        Array.Copy(bytes, 0, word, 32 - bytes.Length, bytes.Length);
        return word;
    }

    private static byte[] AddressWord(string address)
    {
        byte[] raw = Convert.FromHexString(address.StartsWith("0x", StringComparison.Ordinal) ? address[2..] : address);
        byte[] word = new byte[32];
        Array.Copy(raw, 0, word, 32 - raw.Length, raw.Length);
        return word;
    }

    private static byte[] Concat(params byte[][] parts)
    {
        byte[] total = new byte[parts.Sum(p => p.Length)];
        int at = 0;
        foreach (var part in parts)
        {
            part.CopyTo(total, at);
            at += part.Length;
        }
        return total;
    }

    private static byte[] DecodeBase64Url(string s)
    {
        // Restores the URL-safe characters, then adds padding. Remainder 2 gets "==" and remainder
        // 3 gets "=". Other lengths pass through unchanged to FromBase64String.
        string padded = s.Replace('-', '+').Replace('_', '/') switch
        {
            var v when v.Length % 4 == 2 => v + "==",
            var v when v.Length % 4 == 3 => v + "=",
            var v => v,
        };
        return Convert.FromBase64String(padded);
    }
}
