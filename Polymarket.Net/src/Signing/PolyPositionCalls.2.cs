namespace Polymarket.Net.Signing;

/// <summary>
/// Deposit-wallet calldata for redeeming a resolved condition. The two outcome
/// slots correspond to index sets 1 and 2.
/// </summary>
public static class PolyPositionCalls
{
    private static readonly byte[] RedeemSelector =
        PolyAbi.Selector("redeemPositions(address,bytes32,bytes32,uint256[])");

    /// <summary>
    /// Head words: collateral, zero parent collection, condition, then offset 128 (four head words
    /// × 32) to the array. The tail holds length 2 and the index sets 1 and 2.
    /// </summary>
    public static byte[] RedeemCalldata(string collateral, string conditionId) =>
        PolyAbi.Concat(RedeemSelector,
            PolyAbi.AddressWord(collateral),
            new byte[32],
            PolyAbi.Bytes32(conditionId),
            PolyAbi.Uint256(128),
            PolyAbi.Uint256(2),
            PolyAbi.Uint256(1),
            PolyAbi.Uint256(2));
}
