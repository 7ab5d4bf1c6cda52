/*
 * Builds the calldata for a single CTF redeem of index sets 1 and 2.
 */
using System.Numerics;
using Polymarket.Net.Api;

namespace Polymarket.Net.Signing;

/// <summary>
/// Calldata for CTF.redeemPositions(collateral, 0, conditionId, [1, 2]).
/// </summary>
public static class PolyPositionCalls
{
    /// <summary>
    /// The first four bytes of the hashed signature, computed by PolyAbi.Selector.
    /// </summary>
    private static readonly byte[] RedeemSelector = PolyAbi.Selector("redeemPositions(address,bytes32,bytes32,uint256[])");

    /// <summary>
    /// The zero word is the parent collection id. The value 128 is the offset past four head words
    /// to the array's length word (2) and its elements.
    /// </summary>
    public static byte[] RedeemCalldata(string collateral, string conditionId) =>
        PolyAbi.Concat(RedeemSelector, PolyAbi.AddressWord(collateral), new byte[32],
            PolyAbi.Bytes32(conditionId), PolyAbi.Uint256(128), PolyAbi.Uint256(2), PolyAbi.Uint256(1), PolyAbi.Uint256(2));
}
