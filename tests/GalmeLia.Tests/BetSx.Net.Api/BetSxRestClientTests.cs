using BetSx.Net;
using BetSx.Net.Api;
using BetSx.Net.Signing;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace GalmeLia.Tests.BetSx;

/// <summary>The SX REST client and order signing, against the stand-in at api.sx.bet.</summary>
public sealed class BetSxRestClientTests
{
    const string PrivateKey = "0xa96c63994b28db34f2a83f2685318bef97bf9bc0a8089260553b72727189361a";

    static CancellationToken Ct => TestContext.Current.CancellationToken;

    static BetSxRestClient Client(string apiKey)
    {
        BetSxRestClient client = new(new HttpClient(), BetSxRestClient.MainnetUri, NullLogger.Instance);
        client.SetApiKey(apiKey);
        return client;
    }

    [Fact]
    public async Task An_order_signature_recovers_to_the_signer_and_no_other_order()
    {
        // The metadata call is made with an empty key, and its domain is used both to sign and to
        // recover, so the two sides agree on the domain.
        SxDomain domain = (await Client("").FetchMetadataAsync(Ct)).Data!.Domain!;
        SxNewOrder order = new()
        {
            MarketHash = "0x" + string.Concat(Enumerable.Repeat("a1", 32)), Maker = SxSigner.DeriveAddress(PrivateKey),
            BaseToken = "0x6629Ce1Cf35Cc1329ebB4F63202F3f197b3F050B", TotalBetSize = "10000000",
            PercentageOdds = "45250000000000000000", Salt = "0x01", Expiry = 1_900_000_000, IsMakerBettingOutcomeOne = true
        };

        string signature = SxSigner.SignOrder(domain, order, PrivateKey);

        // Pins the address DeriveAddress gives for the test key, so a change in derivation fails
        // here before any signature check.
        Assert.Equal("0xf39Fd6e51aad88F6F4ce6aB8827279cffFb92266", order.Maker);
        Assert.Equal(order.Maker, SxSigner.RecoverOrderSigner(domain, order, signature));
        // Flipping one field of the signed order must change the recovered address, which shows
        // the outcome flag is covered by the signature.
        order.IsMakerBettingOutcomeOne = false;
        Assert.NotEqual(order.Maker, SxSigner.RecoverOrderSigner(domain, order, signature));
    }

    [Fact]
    public async Task A_refused_key_and_an_unknown_order_are_failures_with_their_codes()
    {
        var proxy = await Client("not-a-key").FetchProxyAsync(Ct);
        Assert.False(proxy.IsSuccess);
        Assert.Equal(BetSxRestClient.Unauthorized, proxy.ErrorCode);

        // For an unknown order hash the client puts the same text in both Error and ErrorCode.
        var order = await Client("sx-standin-key").FetchOrderAsync("0x" + new string('0', 64), Ct);
        Assert.False(order.IsSuccess);
        Assert.Equal("order not found", order.Error);
        Assert.Equal("order not found", order.ErrorCode);
    }
}
