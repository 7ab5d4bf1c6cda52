/*
 * Predicts deposit-wallet addresses offline from the owner, factory and proxy target. WalletArgs
 * packs the factory and owner into two words. Their hash is the CREATE2 salt, and the same bytes
 * are appended to the proxy init code. InitCodeHash assembles that code from a length-adjusted
 * prefix, the target address and fixed byte runs. Create2 applies the standard 0xff address
 * formula and checksums the result.
 */
using System;
using System.Collections.Generic;
using System.Numerics;

namespace Polymarket.Net.Signing;

/// <summary>
/// Deterministic Polymarket deposit-wallet derivation: CREATE2 over (factory, keccak(factory||owner)).
/// The factory deploys proxies of two kinds (ERC-1967 UUPS and beacon), so both derivations are offered.
/// </summary>
public static class PolyWallet
{
    private static readonly byte[] Erc1967Prefix = PolySigner.FromHex("0x61003D3D8160233D3973");
    private static readonly byte[] Erc1967Const1 = PolySigner.FromHex("0xcc3735a920a3ca505d382bbc545af43d6000803e6038573d6000fd5b3d6000f3");
    private static readonly byte[] Erc1967Const2 = PolySigner.FromHex("0x5155f3363d3d373d3d363d7f360894a13ba1a3210667c828492db98dca3e2076");
    private static readonly byte[] Erc1967Middle = PolySigner.FromHex("0x6009");
    private static readonly byte[] BeaconPrefix = PolySigner.FromHex("0x6100523D8160233D3973");
    private static readonly byte[] BeaconConst1 = PolySigner.FromHex("0xb3582b35133d50545afa5036515af43d6000803e604d573d6000fd5b3d6000f3");
    private static readonly byte[] BeaconConst2 = PolySigner.FromHex("0x1b60e01b36527fa3f0ad74e5423aebfd80d3ef4346578335a9a72aeaee59ff6c");
    private static readonly byte[] BeaconMiddle = PolySigner.FromHex("0x60195155f3363d3d373d3d363d602036600436635c60da");

    /// <summary>
    /// The UUPS and beacon variants share the salt and args. They differ only in their byte runs
    /// and in whether the implementation or the beacon is embedded.
    /// </summary>
    public static string DeriveUupsDepositWallet(string signer, string factory, string implementation)
    {
        byte[] args = WalletArgs(signer, factory);
        return Create2(factory, PolySigner.Keccak256(args), InitCodeHash(Erc1967Prefix, implementation, Erc1967Middle, Erc1967Const2, Erc1967Const1, args));
    }

    public static string DeriveBeaconDepositWallet(string signer, string factory, string beacon)
    {
        byte[] args = WalletArgs(signer, factory);
        return Create2(factory, PolySigner.Keccak256(args), InitCodeHash(BeaconPrefix, beacon, BeaconMiddle, BeaconConst2, BeaconConst1, args));
    }

    private static byte[] WalletArgs(string signer, string factory)
    {
        // The offsets 12 and 44 right-align each 20-byte address in its 32-byte word.
        byte[] args = new byte[64];
        PolySigner.FromHex(factory).CopyTo(args, 12);
        PolySigner.FromHex(signer).CopyTo(args, 44);
        return args;
    }

    private static byte[] InitCodeHash(byte[] prefix, string target, byte[] middle, byte[] const2, byte[] const1, byte[] args)
    {
        // Adds the args length at bit 56 of the 10-byte prefix value. For the 64-byte args this
        // adds 64 × 2^56 before the head is re-padded to 10 bytes.
        BigInteger head = new BigInteger(prefix, isUnsigned: true, isBigEndian: true) + (BigInteger.One * args.Length) * BigInteger.Pow(2, 56);
        var code = new List<byte>(160);
        code.AddRange(Pad(head, 10));
        code.AddRange(PolySigner.FromHex(target));
        code.AddRange(middle);
        // const2 is deliberately placed before const1, and the init code is hashed byte for byte
        // in this order.
        code.AddRange(const2);
        code.AddRange(const1);
        code.AddRange(args);
        return PolySigner.Keccak256(code.ToArray());
    }

    private static string Create2(string factory, byte[] salt, byte[] initCodeHash)
    {
        var buffer = new List<byte>(1 + 20 + 32 + 32) { 0xff };
        buffer.AddRange(PolySigner.FromHex(factory));
        buffer.AddRange(salt);
        buffer.AddRange(initCodeHash);
        // CREATE2 address: the last 20 bytes of keccak(0xff, factory, salt, initCodeHash),
        // returned in checksum form.
        return PolySigner.ToChecksumAddress(Convert.ToHexStringLower(PolySigner.Keccak256(buffer.ToArray())[12..]));
    }

    private static byte[] Pad(BigInteger value, int length)
    {
        byte[] be = value.ToByteArray(isUnsigned: true, isBigEndian: true);
        if (be.Length == length) return be;
        byte[] padded = new byte[length];
        be.CopyTo(padded, length - be.Length);
        return padded;
    }
}
