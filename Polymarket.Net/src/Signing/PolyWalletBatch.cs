/*
 * Computes the EIP-712 digest a deposit wallet checks for a batch holding one zero-value call. The
 * domain is the wallet's own, the call struct is hashed first, and the batch struct then embeds
 * that hash as its array.
 */
using System.Numerics;

namespace Polymarket.Net.Signing;

/// <summary>
/// EIP-712 digest of a deposit-wallet batch:
/// DepositWallet domain, Batch { wallet, nonce, deadline, Call[] calls } with one {target,value,data}.
/// </summary>
public static class PolyWalletBatch
{
    public static byte[] Digest(string wallet, BigInteger nonce, long deadline, string target, byte[] calldata, long chainId)
    {
        byte[] domain = PolySigner.Keccak256(PolyAbi.Concat(
            PolyAbi.Keccak("EIP712Domain(string name,string version,uint256 chainId,address verifyingContract)"),
            PolyAbi.Keccak("DepositWallet"), PolyAbi.Keccak("1"), PolyAbi.Uint256(chainId), PolyAbi.AddressWord(wallet)));

        // The value is fixed at zero, and the dynamic calldata is replaced by its keccak hash, as
        // EIP-712 requires for bytes.
        byte[] call = PolySigner.Keccak256(PolyAbi.Concat(
            PolyAbi.Keccak("Call(address target,uint256 value,bytes data)"),
            PolyAbi.AddressWord(target), PolyAbi.Uint256(0), PolySigner.Keccak256(calldata)));

        // An array's encoding is the hash of its concatenated element hashes. With one call, that
        // is keccak of the call hash. The referenced Call type is appended to the Batch type
        // string.
        byte[] batch = PolySigner.Keccak256(PolyAbi.Concat(
            PolyAbi.Keccak("Batch(address wallet,uint256 nonce,uint256 deadline,Call[] calls)Call(address target,uint256 value,bytes data)"),
            PolyAbi.AddressWord(wallet), PolyAbi.Uint256(nonce), PolyAbi.Uint256(deadline), PolySigner.Keccak256(call)));

        return PolySigner.Keccak256(PolyAbi.Concat(new byte[] { 0x19, 0x01 }, domain, batch));
    }
}
