/*
 * Describes one network as a chain id plus a set of contract address strings, with two ready-made
 * shared instances and For picking one of them by a sandbox flag. Every property is required and
 * init-only, so each instance has to set all of them in its object initializer and cannot change
 * them afterwards.
 */
namespace Polymarket.Net;

/// <summary>Per-chain protocol addresses.</summary>
public sealed class PolyNetwork
{
    /// <summary>
    /// Chain 137 settings; this one object is shared by every caller that reads Mainnet or calls
    /// For(false).
    /// </summary>
    public static readonly PolyNetwork Mainnet = new()
    {
        ChainId = 137,
        Exchange = "0x4bFb41d5B3570DeFd03C39a9A4D8dE6Bd8B8982E",
        ExchangeV2 = "0xE111180000d2663C0091e4f400237545B87B996B",
        ExchangeV3 = "0xe3333700cA9d93003F00f0F71f8515005F6c00Aa",
        NegRiskAdapter = "0xd91E80cF2E7be2e162c6513ceD06f1dD0dA35296",
        NegRiskExchange = "0xC5d563A36AE78145C45a50134d48A1215220f80a",
        NegRiskExchangeV2 = "0xe2222d279d744050d28e00520010520000310F59",
        Collateral = "0xC011a7E12a19f7B1f670d46F03B03f3342E82DFB",
        ConditionalTokens = "0x4D97DCd97eC945f40cF65F87097ACe5EA0476045",
        CtfCollateralAdapter = "0xAdA100Db00Ca00073811820692005400218FcE1f",
        NegRiskCtfCollateralAdapter = "0xadA2005600Dec949baf300f4C6120000bDB6eAab",
        DepositWalletFactory = "0x00000000000Fb5C9ADea0298D729A0CB3823Cc07",
        DepositWalletImplementation = "0x58CA52ebe0DadfdF531Cde7062e76746de4Db1eB",
        DepositWalletBeacon = "0x7A18EDfe055488A3128f01F563e5B479D92ffc3a",
    };

    /// <summary>
    /// Chain 80002 settings; besides the chain id, only Exchange, ExchangeV3, ConditionalTokens and
    /// DepositWalletImplementation differ from Mainnet, and the other addresses are the same
    /// strings.
    /// </summary>
    public static readonly PolyNetwork Amoy = new()
    {
        ChainId = 80002,
        Exchange = "0xdFE02Eb6733538f8Ea35D585af8DE5958AD99E40",
        ExchangeV2 = "0xE111180000d2663C0091e4f400237545B87B996B",
        ExchangeV3 = "0x9fE6e61422AdB6F610d8597F9684b16912D50C3D",
        NegRiskAdapter = "0xd91E80cF2E7be2e162c6513ceD06f1dD0dA35296",
        NegRiskExchange = "0xC5d563A36AE78145C45a50134d48A1215220f80a",
        NegRiskExchangeV2 = "0xe2222d279d744050d28e00520010520000310F59",
        Collateral = "0xC011a7E12a19f7B1f670d46F03B03f3342E82DFB",
        ConditionalTokens = "0x69308FB512518e39F9b16112fA8d994F4e2Bf8bB",
        CtfCollateralAdapter = "0xAdA100Db00Ca00073811820692005400218FcE1f",
        NegRiskCtfCollateralAdapter = "0xadA2005600Dec949baf300f4C6120000bDB6eAab",
        DepositWalletFactory = "0x00000000000Fb5C9ADea0298D729A0CB3823Cc07",
        DepositWalletImplementation = "0x50a88fE9a441cB4c9c2aD6A2207CE2795C7D7Fbd",
        DepositWalletBeacon = "0x7A18EDfe055488A3128f01F563e5B479D92ffc3a",
    };

    /// <summary>
    /// Returns one of the two static instances rather than a new object, e.g. For(true) gives Amoy
    /// with ChainId 80002 and For(false) gives Mainnet with 137.
    /// </summary>
    public static PolyNetwork For(bool useSandbox) => useSandbox ? Amoy : Mainnet;

    /// <summary>
    /// The chain id sits beside the addresses so a caller gets both from the same instance.
    /// </summary>
    public required int ChainId { get; init; }
    /// <summary>
    /// Addresses are stored exactly as written, as mixed-case hex with a 0x prefix; nothing in this
    /// class checks or normalizes them.
    /// </summary>
    public required string Exchange { get; init; }
    public required string ExchangeV2 { get; init; }
    /// <summary>V2.1 CTF exchange.</summary>
    public required string ExchangeV3 { get; init; }
    public required string NegRiskAdapter { get; init; }
    public required string NegRiskExchange { get; init; }
    public required string NegRiskExchangeV2 { get; init; }
    public required string Collateral { get; init; }
    public required string ConditionalTokens { get; init; }
    /// <summary>Adapter that wraps collateral ⇄ CTF outcome tokens.</summary>
    public required string CtfCollateralAdapter { get; init; }
    /// <summary>Collateral adapter for neg-risk markets.</summary>
    public required string NegRiskCtfCollateralAdapter { get; init; }
    public required string DepositWalletFactory { get; init; }
    public required string DepositWalletImplementation { get; init; }
    public required string DepositWalletBeacon { get; init; }
}
