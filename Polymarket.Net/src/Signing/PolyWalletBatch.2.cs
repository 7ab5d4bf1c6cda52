/*
 * Computes the EIP-712 signing hash for a DepositWallet batch. The single call is hashed first,
 * then the batch struct over it. The domain separator is built with the wallet as verifying
 * contract, and the domain and batch hashes are joined under the 0x1901 prefix.
 */
using System.Numerics;

namespace Polymarket.Net.Signing;

/// <summary>
/// EIP-712 digest encoding for DepositWallet batches holding a single call.
/// </summary>
public static class PolyWalletBatch
{
    public static byte[] Digest(string wallet, BigInteger nonce, long deadline, string target, byte[] calldata, long chainId)
    {
        var domainType = PolyAbi.Keccak("EIP712Domain(string name,string version,uint256 chainId,address verifyingContract)");
        var name = PolyAbi.Keccak("DepositWallet");
        var version = PolyAbi.Keccak("1");

        // EIP-712 dynamic `bytes` fields are hashed before joining a struct.
        var callType = PolyAbi.Keccak("Call(address target,uint256 value,bytes data)");
        // The call value is fixed at zero, so the call carries no native token.
        var callWrite = PolyAbi.Concat(callType, PolyAbi.AddressWord(target), PolyAbi.Uint256(0), PolySigner.Keccak256(calldata));
        var callHash = PolySigner.Keccak256(callWrite);

        var batchType = PolyAbi.Keccak("Batch(address wallet,uint256 nonce,uint256 deadline,Call[] calls)Call(address target,uint256 value,bytes data)");
        // Call[] encodes as the Keccak of the concatenated element hashes, so with one call it is
        // Keccak of callHash alone.
        var batchWrite = PolyAbi.Concat(batchType, PolyAbi.AddressWord(wallet),
            PolyAbi.Uint256(nonce), PolyAbi.Uint256(deadline), PolySigner.Keccak256(callHash));
        var batchHash = PolySigner.Keccak256(batchWrite);

        // The wallet is the verifyingContract, so a signature is bound to that wallet and chainId.
        var domainWrite = PolyAbi.Concat(domainType, name, version, PolyAbi.Uint256(chainId), PolyAbi.AddressWord(wallet));
        var domainHash = PolySigner.Keccak256(domainWrite);
        return PolySigner.Keccak256(PolyAbi.Concat(new byte[] { 0x19, 0x01 }, domainHash, batchHash));
    }
}
