/*
 * Turns order parameters into a signed PolyOrderPayload for the CLOB. Build picks the signer,
 * fills in salt and timestamp, and hashes the order struct under the exchange domain chosen by the
 * v2 and negRisk flags. It then signs either the plain EIP-712 digest or, for signature type 3, an
 * ERC-7739 blob, which may be wrapped again in a session envelope. DigestForPayload recomputes the
 * plain digest from a finished payload, so it needs the same domain flags that Build was given.
 * All hashing relies on the word helpers at the end, which left-pad integers and addresses but
 * left-align bytes32 values.
 */
using System;
using System.Linq;
using System.Numerics;
using System.Security.Cryptography;
using System.Text;
using Polymarket.Net.Api.Models;
using Polymarket.Net.Signing;

namespace Polymarket.Net.Orders;

/// <summary>
/// Builds and signs CLOB orders. Signature type 3 orders name the deposit wallet (maker) as signer and
/// carry an ERC-7739 wrapped signature checked by that wallet through ERC-1271, optionally inside a
/// session-signer envelope. Other signature types are plain EIP-712 signatures by the key's own address.
/// </summary>
internal static class PolyOrderBuilder
{
    /// <summary>
    /// Name and version strings are hashed into the exchange domain separator, so changing any of
    /// them changes every order digest.
    /// </summary>
    private const string ExchangeName = "Polymarket CTF Exchange";
    private const string Version = "2";
    private const string VersionV3 = "3";

    /// <summary>
    /// Shared all-zero word. It is used for the order metadata, the ERC-7739 domain salt and the
    /// second head word of the session envelope.
    /// </summary>
    private static readonly byte[] ZeroBytes32 = new byte[32];
    private const int Poly1271SignatureType = 3;
    /// <summary>
    /// The field order here must match the order of the words in OrderStructHash. The type hash and
    /// the encoded struct are hashed together, so they must agree. The same bytes are also appended
    /// to the type-3 signature blob.
    /// </summary>
    private const string OrderTypeStr = "Order(uint256 salt,address maker,address signer,uint256 tokenId,uint256 makerAmount,uint256 takerAmount,uint8 side,uint8 signatureType,uint256 timestamp,bytes32 metadata,bytes32 builder)";
    private static readonly byte[] OrderTypeString = Encoding.UTF8.GetBytes(OrderTypeStr);
    private static readonly byte[] OrderTypeHash = PolySigner.Keccak256(OrderTypeString);
    private static readonly byte[] DomainTypeHash = Keccak("EIP712Domain(string name,string version,uint256 chainId,address verifyingContract)");
    /// <summary>
    /// Concatenated with OrderTypeString to form the full TypedDataSign type string, because the
    /// referenced Order type is appended after the primary type.
    /// </summary>
    private static readonly byte[] TypedDataSignPrefix = Encoding.UTF8.GetBytes(
        "TypedDataSign(Order contents,string name,string version,uint256 chainId,address verifyingContract,bytes32 salt)");
    private static readonly byte[] DepositWalletName = Encoding.UTF8.GetBytes("DepositWallet");
    private static readonly byte[] DepositWalletVersion = Encoding.UTF8.GetBytes("1");
    /// <summary>
    /// Appended as the final 32 bytes of the session envelope.
    /// </summary>
    private static readonly byte[] SessionMagic = Convert.FromHexString(
        "6492649264926492649264926492649264926492649264926492649264926492");

    /// <summary>
    /// Salt and timestamp can be passed in to get a deterministic signature. Otherwise a random
    /// salt and the current time are used.
    /// </summary>
    internal static PolyOrderPayload Build(string privateKey, string maker, string tokenId, Api.Enums.PolySide side,
        string makerAmount, string takerAmount, int signatureType, PolyNetwork network, bool negRisk,
        string builderCode, long? salt = null, long? timestampMs = null, string? sessionSigner = null,
        bool v2 = false)
    {
        // Signature type 3 names the deposit wallet (maker) as signer; other types name the key's address.
        string signer = signatureType == Poly1271SignatureType ? maker : PolySigner.DeriveSignerAddress(privateKey);
        long saltValue = salt ?? RandomSalt();
        // The timestamp is in milliseconds. The same value is hashed and returned as a decimal
        // string, so DigestForPayload can parse it back.
        long timestamp = timestampMs ?? DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        // Callers that verify the payload later must pass the same network, negRisk and v2 values,
        // or the digest will not match.
        byte[] appSep = DomainSeparator(network, negRisk, v2);
        byte[] structHash = OrderStructHash(saltValue, maker, signer, tokenId, makerAmount, takerAmount,
            (int)side, signatureType, timestamp, builderCode);

        byte[] signature;
        if (signatureType == Poly1271SignatureType)
        {
            // Here the order struct hash becomes the ERC-7739 contents hash. The key signs the
            // wrapped digest, not the plain order digest.
            signature = Poly1271Blob(structHash, appSep, maker, network.ChainId, privateKey);
            // The envelope is added only when a non-empty session signer address is given. An
            // empty or null value leaves the bare blob.
            if (!string.IsNullOrEmpty(sessionSigner))
                signature = SessionEnvelope(signature, sessionSigner);
        }
        else
        {
            // Standard EIP-712 digest: the bytes 0x19 0x01, then the domain separator, then the
            // struct hash.
            byte[] digest = PolySigner.Keccak256(Concat(new byte[] { 0x19, 0x01 }, appSep, structHash));
            signature = PolySigner.SignDigest(digest, privateKey);
        }

        // Metadata is rendered from the same zero word that OrderStructHash encodes, and
        // Expiration is fixed at "0".
        return new PolyOrderPayload
        {
            Salt = saltValue,
            Maker = maker,
            Signer = signer,
            TokenId = tokenId,
            MakerAmount = makerAmount,
            TakerAmount = takerAmount,
            Side = side,
            SignatureType = signatureType,
            Timestamp = timestamp.ToString(),
            Metadata = $"0x{Convert.ToHexString(ZeroBytes32).ToLowerInvariant()}",
            Builder = builderCode,
            Expiration = "0",
            Signature = $"0x{Convert.ToHexString(signature).ToLowerInvariant()}",
        };
    }

    // v2 orders use the version "3" exchange domain; all others use the version "2" exchange
    // (or neg-risk exchange) domain.
    private static byte[] DomainSeparator(PolyNetwork network, bool negRisk, bool v2)
    {
        // v2 always uses the ExchangeV3 address and ignores negRisk. Only the version-2 path
        // switches between the neg-risk exchange and the regular exchange.
        if (v2)
            return PolySigner.Keccak256(Concat(DomainTypeHash,
                Keccak(ExchangeName), Keccak(VersionV3), Uint256(network.ChainId), AddressWord(network.ExchangeV3)));
        return PolySigner.Keccak256(Concat(DomainTypeHash,
            Keccak(ExchangeName), Keccak(Version), Uint256(network.ChainId),
            AddressWord(negRisk ? network.NegRiskExchangeV2 : network.ExchangeV2)));
    }

    /// <summary>
    /// Each field becomes one 32-byte word. tokenId and the amounts are decimal strings parsed by
    /// BigInteger.Parse, so non-numeric text throws FormatException. Metadata is always the zero
    /// word here, and the builder code is left-aligned by Bytes32Word.
    /// </summary>
    private static byte[] OrderStructHash(long salt, string maker, string signer, string tokenId,
        string makerAmount, string takerAmount, int side, int signatureType, long timestampMs, string builderCode)
        => PolySigner.Keccak256(Concat(
            OrderTypeHash, Uint256(salt), AddressWord(maker), AddressWord(signer),
            Uint256(BigInteger.Parse(tokenId)), Uint256(BigInteger.Parse(makerAmount)),
            Uint256(BigInteger.Parse(takerAmount)), Uint256(side), Uint256(signatureType),
            Uint256(timestampMs), Bytes32Word($"0x{Convert.ToHexString(ZeroBytes32)}"), Bytes32Word(builderCode)));

    /// <summary>ERC-7739 TypedDataSign wrap for the deposit-wallet ERC-1271 path. The result is the
    /// signature, the app domain separator, the contents hash, the Order type string and its two-byte
    /// length.</summary>
    private static byte[] Poly1271Blob(byte[] contentsHash, byte[] appDomainSep, string depositWallet, int chainId, string privateKey)
    {
        // Type hash of the TypedDataSign string with the Order type string appended.
        byte[] typedDataSignTypeHash = PolySigner.Keccak256(Concat(TypedDataSignPrefix, OrderTypeString));
        // The wallet's own domain fields are nested inside this struct: the name "DepositWallet",
        // version "1", the chain id, the deposit wallet as the verifying contract, and a zero
        // salt.
        byte[] domainStruct = PolySigner.Keccak256(Concat(
            typedDataSignTypeHash,
            contentsHash,
            Keccak(DepositWalletName),
            Keccak(DepositWalletVersion),
            Uint256(chainId),
            AddressWord(depositWallet),
            ZeroBytes32));

        // The outer domain is the exchange's separator, not the wallet's. The wallet's domain
        // lives only inside domainStruct.
        byte[] sig = PolySigner.SignDigest(
            PolySigner.Keccak256(Concat(new byte[] { 0x19, 0x01 }, appDomainSep, domainStruct)),
            privateKey);

        // The type-string length goes in two big-endian bytes. For example, a length of 300 gives
        // 0x01 then 0x2C.
        int length = OrderTypeString.Length;
        byte[] lenWord = { (byte)(length >> 8), (byte)(length & 0xff) };
        return Concat(sig, appDomainSep, contentsHash, OrderTypeString, lenWord);
    }

    /// <summary>
    /// The envelope is laid out as ABI words: session signer address, a zero word, and offset 96
    /// (three head words of 32 bytes). After those come the length word, the signature padded to a
    /// multiple of 32, and the session magic.
    /// </summary>
    private static byte[] SessionEnvelope(byte[] depositWalletSignature, string sessionSigner)
    {
        // Rounds up to whole words. A 100-byte signature gives (100 + 31) / 32 * 32 = 128, so the
        // buffer is 160 bytes and its zero tail is the padding.
        int paddedLength = (depositWalletSignature.Length + 31) / 32 * 32;
        byte[] lengthAndData = new byte[32 + paddedLength];
        // The length word holds the unpadded length, 100 in that example, not 128.
        Uint256(depositWalletSignature.Length).CopyTo(lengthAndData, 0);
        depositWalletSignature.CopyTo(lengthAndData, 32);
        return Concat(AddressWord(sessionSigner), ZeroBytes32, Uint256(96), lengthAndData, SessionMagic);
    }

    /// <summary>EIP-712 digest of a payload's order (without ERC-7739 wrapping).</summary>
    internal static byte[] DigestForPayload(PolyOrderPayload o, PolyNetwork network, bool negRisk,
        bool v2 = false)
    {
        // For type-3 orders this is the inner order digest, not the wrapped digest the key
        // actually signed. long.Parse throws if Timestamp is not an integer.
        byte[] appSep = DomainSeparator(network, negRisk, v2);
        byte[] structHash = OrderStructHash(o.Salt, o.Maker, o.Signer, o.TokenId, o.MakerAmount, o.TakerAmount,
            (int)o.Side, o.SignatureType, long.Parse(o.Timestamp), o.Builder);
        return PolySigner.Keccak256(Concat(new byte[] { 0x19, 0x01 }, appSep, structHash));
    }

    /// <summary>
    /// Gives callers the value that Poly1271Blob writes into its trailing two bytes.
    /// </summary>
    internal static int OrderTypeStringLength => OrderTypeString.Length;

    /// <summary>
    /// The upper bound of GetInt32 is exclusive, so the salt ranges from 1000 up to 2147483646 *
    /// 1000 + 999. It is always positive and fits in a long.
    /// </summary>
    private static long RandomSalt()
        => RandomNumberGenerator.GetInt32(1, int.MaxValue) * 1000L + RandomNumberGenerator.GetInt32(0, 1000);
    private static byte[] Keccak(string s) => PolySigner.Keccak256(Encoding.UTF8.GetBytes(s));
    private static byte[] Keccak(byte[] b) => PolySigner.Keccak256(b);
    /// <summary>
    /// Big-endian and left-padded to 32 bytes. Negative values make ToByteArray with isUnsigned
    /// throw OverflowException.
    /// </summary>
    private static byte[] Uint256(long value) => PadLeft(new BigInteger(value).ToByteArray(isUnsigned: true, isBigEndian: true), 32);
    private static byte[] Uint256(BigInteger value) => PadLeft(value.ToByteArray(isUnsigned: true, isBigEndian: true), 32);
    /// <summary>
    /// Accepts hex with or without a leading 0x. A 20-byte address lands in the last 20 bytes of
    /// the word.
    /// </summary>
    private static byte[] AddressWord(string address)
        => PadLeft(Convert.FromHexString(address.StartsWith("0x", StringComparison.Ordinal) ? address[2..] : address), 32);
    private static byte[] Bytes32Word(string hex)
    {
        // Unlike PadLeft, this places bytes at the start of the word and silently drops anything
        // beyond 32 bytes.
        byte[] raw = Convert.FromHexString(hex.StartsWith("0x", StringComparison.Ordinal) ? hex[2..] : hex);
        byte[] word = new byte[32];
        Array.Copy(raw, 0, word, 0, Math.Min(raw.Length, 32));
        return word;
    }
    /// <summary>
    /// Right-aligns raw in a zeroed buffer. Input longer than width makes the destination index
    /// negative, and Array.Copy throws.
    /// </summary>
    private static byte[] PadLeft(byte[] raw, int width)
    {
        byte[] word = new byte[width];
        Array.Copy(raw, 0, word, width - raw.Length, raw.Length);
        return word;
    }
    /// <summary>
    /// Joins the parts in argument order into one new array sized to their total length.
    /// </summary>
    private static byte[] Concat(params byte[][] parts)
    {
        byte[] total = new byte[parts.Sum(p => p.Length)];
        int at = 0;
        foreach (byte[] part in parts) { part.CopyTo(total, at); at += part.Length; }
        return total;
    }
}
