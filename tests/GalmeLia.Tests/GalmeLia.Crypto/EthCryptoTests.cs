/*
 * Checks the Ethereum helpers in EthCrypto against known vectors: Keccak-256 and hex conversion,
 * EIP-55 checksum addresses, address derivation from a private key, low-s signing with recovery of
 * the signer, and EIP-191 personal messages. The signing tests share one key and its address, so
 * each signature is checked by recovering that address.
 */
using System.Text;
using GalmeLia.Crypto;
using Xunit;

namespace GalmeLia.Tests.Crypto;

public class EthCryptoTests
{
    // Published web3.js accounts example key and its address.
    private const string Key = "0x4c0883a69102937d6231471b5dbb6204fe5129617082792ae468d01a3f362318";
    private const string Address = "0x2c7536E3605D9C16a7a3D7b1898e529396a65c23";

    [Fact]
    public void Keccak256_and_hex_match_the_known_digests()
    {
        // ToHex writes a 0x prefix and lowercase digits.
        Assert.Equal("0xc5d2460186f7233c927e7db2dcc703c0e500b653ca82273b7bfad8045d85a470", EthCrypto.ToHex(EthCrypto.Keccak256("")));
        Assert.Equal("0x4e03657aea45a94fc7d47ba826c8d667c0d1e6e33a64a036ec44f58fa12d6c45", EthCrypto.ToHex(EthCrypto.Keccak256("abc")));
        // FromHex accepts the prefix and the digits in any case.
        Assert.Equal(new byte[] { 0xab, 0x01 }, EthCrypto.FromHex("0XAb01"));
    }

    [Fact]
    public void ToChecksumAddress_gives_the_EIP55_examples_whatever_the_input_case()
    {
        Assert.Equal("0x5aAeb6053F3E94C9b9A09f33669435E7Ef1BeAed", EthCrypto.ToChecksumAddress("0x5aaeb6053f3e94c9b9a09f33669435e7ef1beaed"));
        // Input with no 0x prefix and in all upper case gives the same checksummed form.
        Assert.Equal("0xfB6916095ca1df60bB79Ce92cE3Ea74c37c5d359", EthCrypto.ToChecksumAddress("FB6916095CA1DF60BB79CE92CE3EA74C37C5D359"));
    }

    [Fact]
    public void DeriveAddress_gives_the_known_addresses()
    {
        Assert.Equal(Address, EthCrypto.DeriveAddress(Key));
        // A key without the 0x prefix is accepted; private key 1 gives the address of the curve's
        // generator point.
        Assert.Equal("0x7E5F4552091A69125d5DfCb7b8C2659029395Bdf",
            EthCrypto.DeriveAddress("0000000000000000000000000000000000000000000000000000000000000001"));
    }

    [Fact]
    public void SignHash_is_low_s_and_recovers_the_signer()
    {
        var digest = EthCrypto.Keccak256("order 42");
        var sig = EthCrypto.SignHash(digest, Key);

        Assert.Contains(sig.V, new byte[] { 27, 28 });
        // s at most n/2 (EIP-2)
        var halfN = Convert.FromHexString("7FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF5D576E7357A4501DDFE92F46681B20A0");
        // The byte-wise SequenceCompareTo acts as a numeric comparison when S has the same 32-byte
        // big-endian length as halfN.
        Assert.True(sig.S.AsSpan().SequenceCompareTo(halfN) <= 0);
        Assert.Equal(Address, EthCrypto.RecoverAddress(digest, sig));
        // SignDigest on the same digest must recover the same address.
        Assert.Equal(Address, EthCrypto.RecoverAddress(digest, EthCrypto.SignDigest(digest, Key)));
        // The same signature over a different digest recovers some other address, so recovery
        // depends on the signed message.
        Assert.NotEqual(Address, EthCrypto.RecoverAddress(EthCrypto.Keccak256("order 43"), sig));
    }

    [Fact]
    public void PersonalSign_matches_the_published_eip191_vector()
    {
        var message = Encoding.UTF8.GetBytes("Some data");
        // PersonalSignDigest hashes the message behind the EIP-191 prefix that carries its length.
        Assert.Equal("0x1da44b586eb0729ff70a73c326926f6ed5a25f5b056e7f47fbc6e58d86871655",
            EthCrypto.ToHex(EthCrypto.PersonalSignDigest(message)));

        var signature = EthCrypto.PersonalSign(message, Key);

        // PersonalSign returns the whole signature as one 0x-prefixed hex string, and recovering
        // from that string gives the key's address.
        Assert.Equal("0xb91467e570a6466aa9e9876cbcd013baba02900b8979d43fe208a4a4f339f5fd6007e74cd82e037b800186422fc2da167c747ef045e5d18a5f5d4300f8e1a0291c", signature);
        Assert.Equal(Address, EthCrypto.PersonalSignRecover(message, signature));
    }
}
