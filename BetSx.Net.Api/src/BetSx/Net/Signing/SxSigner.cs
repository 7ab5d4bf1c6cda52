/*
 * Builds EIP-712 digests for SX orders and uses them for the order id, for signing and for
 * recovering the signer. OrderDigest produces two 32-byte hashes, joins them after the 0x19 0x01
 * prefix and hashes the result again. The other public methods call it and pass its result to
 * EthCrypto. The word helpers right-align each value in a 32-byte slot.
 */
using System;
using System.Globalization;
using System.Numerics;

using GalmeLia.Crypto;

using BetSx.Net.Api;

namespace BetSx.Net.Signing;

// eip-712 struct hashing for orders: the domain separator binds the signature to the chain and the
// verifying contract, and the order fields are hashed in the declaration order of the type string.
public static class SxSigner
{
    /// <summary>
    /// Both type strings are hashed exactly as written, so any change to spelling, spacing or field
    /// order changes every digest and order id.
    /// </summary>
    const string DomainType = "EIP712Domain(string name,string version,uint256 chainId,address verifyingContract)";
    const string OrderType = "Order(bytes32 marketHash,address baseToken,uint256 totalBetSize," +
        "uint256 percentageOdds,uint256 salt,uint256 expiry,address maker,bool isMakerBettingOutcomeOne)";

    public static string DeriveAddress(string privateKey) => EthCrypto.DeriveAddress(privateKey);

    public static byte[] OrderDigest(SxDomain domain, SxNewOrder order)
    {
        var domainSeparator = EthCrypto.Keccak256(Concat(
            EthCrypto.Keccak256(DomainType),
            EthCrypto.Keccak256(domain.Name ?? string.Empty),
            EthCrypto.Keccak256(domain.Version ?? string.Empty),
            UintWord(new BigInteger(domain.ChainId)),
            AddressWord(domain.VerifyingContract ?? string.Empty)));

        var structHash = EthCrypto.Keccak256(Concat(
            EthCrypto.Keccak256(OrderType),
            Bytes32Word(order.MarketHash),
            AddressWord(order.BaseToken),
            UintWord(BigInteger.Parse(order.TotalBetSize, CultureInfo.InvariantCulture)),
            UintWord(BigInteger.Parse(order.PercentageOdds, CultureInfo.InvariantCulture)),
            Bytes32Word(order.Salt),
            UintWord(new BigInteger(order.Expiry)),
            AddressWord(order.Maker),
            UintWord(order.IsMakerBettingOutcomeOne ? BigInteger.One : BigInteger.Zero)));

        return EthCrypto.Keccak256(Concat(new byte[] { 0x19, 0x01 }, domainSeparator, structHash));
    }

    // the order id is the same digest the signer signs, so it is known before posting
    public static string OrderId(SxDomain domain, SxNewOrder order)
    {
        return EthCrypto.ToHex(OrderDigest(domain, order));
    }

    public static string SignOrder(SxDomain domain, SxNewOrder order, string privateKey)
    {
        return EthCrypto.ToHex(EthCrypto.SignDigest(OrderDigest(domain, order), privateKey));
    }

    public static string RecoverOrderSigner(SxDomain domain, SxNewOrder order, string signature)
    {
        return EthCrypto.RecoverAddress(OrderDigest(domain, order), EthCrypto.FromHex(signature));
    }

    /// <summary>
    /// Writes the big-endian unsigned bytes at the end of a zeroed 32-byte word; for example, 1000
    /// becomes 30 zero bytes followed by 0x03 0xE8. A negative value makes ToByteArray throw, and a
    /// value longer than 32 bytes makes CopyTo throw.
    /// </summary>
    static byte[] UintWord(BigInteger value)
    {
        var raw = value.ToByteArray(isUnsigned: true, isBigEndian: true);
        var word = new byte[32];
        raw.CopyTo(word, 32 - raw.Length);
        return word;
    }

    /// <summary>
    /// The decoded address bytes fill the end of the word; a 20-byte address leaves 12 leading zero
    /// bytes.
    /// </summary>
    static byte[] AddressWord(string address)
    {
        var raw = EthCrypto.FromHex(address);
        var word = new byte[32];
        raw.CopyTo(word, 32 - raw.Length);
        return word;
    }

    static byte[] Bytes32Word(string hex)
    {
        var raw = EthCrypto.FromHex(hex);
        // Longer input is rejected here with a clear message instead of failing later in CopyTo
        // with a negative offset.
        if (raw.Length > 32)
            throw new ArgumentException("A bytes32 value is longer than 32 bytes.", nameof(hex));

        var word = new byte[32];
        raw.CopyTo(word, 32 - raw.Length);
        return word;
    }

    /// <summary>
    /// Sums the lengths first so the result is allocated only once, then copies the parts in the
    /// order given.
    /// </summary>
    static byte[] Concat(params byte[][] parts)
    {
        var length = 0;
        foreach (var part in parts)
            length += part.Length;

        var buffer = new byte[length];
        var offset = 0;
        foreach (var part in parts)
        {
            part.CopyTo(buffer, offset);
            offset += part.Length;
        }
        return buffer;
    }
}
