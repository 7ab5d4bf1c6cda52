// Stands in for Polymarket's server-side signature checks: the CLOB's L1 ClobAuth (EIP-712) and L2 HMAC
// headers, the EIP-712 Order signature (plain, or ERC-7739 wrapped for a deposit wallet through ERC-1271),
// the deposit-wallet batch the relayer executes, and the CREATE2 address of a signer's deposit wallet.
using System.Numerics;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using GalmeLia.Crypto;

namespace StandIn.Polymarket;

/// <summary>
/// Builds each EIP-712 digest by concatenating keccak hashes of type strings with 32-byte words
/// from U256 and Addr, which left-pad, and Bytes32, which right-pads or cuts to 32 bytes, then
/// recovers the signing address through EthCrypto. ClobAuthSigner turns parse and recovery errors
/// into null, while OrderSigner throws InvalidOperationException with a refusal message when a type
/// 3 wrap fails its checks. Hmac and NewSecret use URL-safe base64 secrets. DepositWallet hashes a
/// proxy bytecode with the factory and signer to get a CREATE2 address.
/// </summary>
internal static class PolySigning
{
    private const string OrderType = "Order(uint256 salt,address maker,address signer,uint256 tokenId,uint256 makerAmount,uint256 takerAmount,uint8 side,uint8 signatureType,uint256 timestamp,bytes32 metadata,bytes32 builder)";
    private static readonly byte[] SessionMagic = Convert.FromHexString("6492649264926492649264926492649264926492649264926492649264926492");

    public static byte[] K(string s) => EthCrypto.Keccak256(s);
    public static byte[] K(byte[] b) => EthCrypto.Keccak256(b);
    public static byte[] Cat(params byte[][] parts) => [.. parts.SelectMany(p => p)];
    public static byte[] U256(BigInteger v) { var b = v.ToByteArray(isUnsigned: true, isBigEndian: true); var w = new byte[32]; b.CopyTo(w, 32 - b.Length); return w; }
    public static byte[] Addr(string a) { var b = EthCrypto.FromHex(a); var w = new byte[32]; b.CopyTo(w, 32 - b.Length); return w; }
    private static byte[] Bytes32(string hex) { var b = EthCrypto.FromHex(hex); var w = new byte[32]; Array.Copy(b, w, Math.Min(32, b.Length)); return w; }
    public static bool Same(string? a, string? b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

    /// <summary>The address that signed an L1 ClobAuth for this timestamp and nonce, or null.</summary>
    public static string? ClobAuthSigner(string address, string timestamp, string nonce, string signature, long chainId)
    {
        try
        {
            var domain = K(Cat(K("EIP712Domain(string name,string version,uint256 chainId)"), K("ClobAuthDomain"), K("1"), U256(chainId)));
            var body = K(Cat(K("ClobAuth(address address,string timestamp,uint256 nonce,string message)"), Addr(address), K(timestamp),
                U256(BigInteger.Parse(nonce)), K("This message attests that I control the given wallet")));
            return EthCrypto.RecoverAddress(K(Cat([0x19, 0x01], domain, body)), EthCrypto.FromHex(signature));
        }
        catch (Exception e) when (e is FormatException or ArgumentException or InvalidOperationException or IndexOutOfRangeException) { return null; }
    }

    public static string Hmac(string secret, string timestamp, string method, string path, string body)
    {
        var key = Convert.FromBase64String(Pad(secret.Replace('-', '+').Replace('_', '/')));
        var mac = HMACSHA256.HashData(key, Encoding.UTF8.GetBytes(timestamp + method + path + body));
        return Convert.ToBase64String(mac).Replace('+', '-').Replace('/', '_');
        static string Pad(string s) => (s.Length % 4) switch { 2 => s + "==", 3 => s + "=", _ => s };
    }

    public static string NewSecret() => Convert.ToBase64String(RandomNumberGenerator.GetBytes(32)).Replace('+', '-').Replace('/', '_');

    public static byte[] ExchangeDomain(long chainId, string version, string exchange) =>
        K(Cat(K("EIP712Domain(string name,string version,uint256 chainId,address verifyingContract)"),
            K("Polymarket CTF Exchange"), K(version), U256(chainId), Addr(exchange)));

    public static byte[] OrderHash(JsonElement o)
    {
        var side = o.GetProperty("side").GetString() == "SELL" ? 1 : 0;
        return K(Cat(K(OrderType), U256(o.GetProperty("salt").GetInt64()), Addr(o.GetProperty("maker").GetString()!),
            Addr(o.GetProperty("signer").GetString()!), U256(BigInteger.Parse(o.GetProperty("tokenId").GetString()!)),
            U256(BigInteger.Parse(o.GetProperty("makerAmount").GetString()!)), U256(BigInteger.Parse(o.GetProperty("takerAmount").GetString()!)),
            U256(side), U256(o.GetProperty("signatureType").GetInt32()), U256(BigInteger.Parse(o.GetProperty("timestamp").GetString()!)),
            Bytes32(o.TryGetProperty("metadata", out var m) && m.GetString() is { } md ? md : "0x"), Bytes32(o.GetProperty("builder").GetString()!)));
    }

    /// <summary>
    /// The externally owned account that signed the order: for signature type 3 the ERC-7739 TypedDataSign
    /// wrap the deposit wallet (the maker) checks, otherwise the plain EIP-712 digest. Throws with the
    /// exchange's refusal text when the signature does not hold.
    /// </summary>
    public static string OrderSigner(JsonElement order, byte[] appDomain, long chainId)
    {
        var structHash = OrderHash(order);
        var sig = EthCrypto.FromHex(order.GetProperty("signature").GetString()!);
        var type = order.GetProperty("signatureType").GetInt32();
        if (type != 3)
            return EthCrypto.RecoverAddress(K(Cat([0x19, 0x01], appDomain, structHash)), sig);
        if (sig.Length >= 32 && sig.AsSpan(sig.Length - 32).SequenceEqual(SessionMagic))
            throw new InvalidOperationException("session signer is not authorized for this deposit wallet");
        var typeBytes = Encoding.UTF8.GetBytes(OrderType);
        if (sig.Length != 65 + 64 + typeBytes.Length + 2 || !sig.AsSpan(65, 32).SequenceEqual(appDomain)
            || !sig.AsSpan(97, 32).SequenceEqual(structHash) || !sig.AsSpan(129, typeBytes.Length).SequenceEqual(typeBytes))
            throw new InvalidOperationException("invalid signature: the wrapped order does not match");
        var wrapped = K(Cat(K(Cat(Encoding.UTF8.GetBytes("TypedDataSign(Order contents,string name,string version,uint256 chainId,address verifyingContract,bytes32 salt)"), typeBytes)),
            structHash, K("DepositWallet"), K("1"), U256(chainId), Addr(order.GetProperty("maker").GetString()!), new byte[32]));
        return EthCrypto.RecoverAddress(K(Cat([0x19, 0x01], appDomain, wrapped)), sig[..65]);
    }

    /// <summary>EIP-712 digest of a one-call deposit-wallet batch, as the wallet contract checks it.</summary>
    public static byte[] BatchDigest(string wallet, BigInteger nonce, long deadline, string target, byte[] calldata, long chainId)
    {
        var domain = K(Cat(K("EIP712Domain(string name,string version,uint256 chainId,address verifyingContract)"), K("DepositWallet"), K("1"), U256(chainId), Addr(wallet)));
        var call = K(Cat(K("Call(address target,uint256 value,bytes data)"), Addr(target), U256(0), K(calldata)));
        var batch = K(Cat(K("Batch(address wallet,uint256 nonce,uint256 deadline,Call[] calls)Call(address target,uint256 value,bytes data)"),
            Addr(wallet), U256(nonce), U256(deadline), K(call)));
        return K(Cat([0x19, 0x01], domain, batch));
    }

    /// <summary>The factory's CREATE2 address of a signer's UUPS (ERC-1967) deposit wallet.</summary>
    public static string DepositWallet(string signer, string factory, string implementation)
    {
        var args = new byte[64];
        EthCrypto.FromHex(factory).CopyTo(args, 12);
        EthCrypto.FromHex(signer).CopyTo(args, 44);
        var head = new BigInteger(EthCrypto.FromHex("0x61003D3D8160233D3973"), isUnsigned: true, isBigEndian: true) + args.Length * BigInteger.Pow(2, 56);
        var headBytes = head.ToByteArray(isUnsigned: true, isBigEndian: true);
        var code = Cat(new byte[10 - headBytes.Length], headBytes, EthCrypto.FromHex(implementation), EthCrypto.FromHex("0x6009"),
            EthCrypto.FromHex("0x5155f3363d3d373d3d363d7f360894a13ba1a3210667c828492db98dca3e2076"),
            EthCrypto.FromHex("0xcc3735a920a3ca505d382bbc545af43d6000803e6038573d6000fd5b3d6000f3"), args);
        var hash = K(Cat([0xff], EthCrypto.FromHex(factory), K(args), K(code)));
        return EthCrypto.ToChecksumAddress(Convert.ToHexStringLower(hash[12..]));
    }
}
