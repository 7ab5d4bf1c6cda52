/*
 * Runs the CLOB client against the running test server. An L1 login with a random wallet key
 * yields credentials that later calls sign with. Before that login, calls return an error result
 * instead of throwing. A login signed for another chain is refused.
 */
using Xunit;
using System.Security.Cryptography;
using Microsoft.Extensions.Logging.Abstractions;
using Polymarket.Net;

namespace GalmeLia.Tests.PolymarketNet;

/// <summary>The CLOB client against the running stand-in (stubs/standin).</summary>
public class PolymarketNetTests
{
    private static CancellationToken Ct => TestContext.Current.CancellationToken;
    /// <summary>
    /// A new random 32-byte key on each call, so every test runs as a new account.
    /// </summary>
    private static string NewKey() => "0x" + Convert.ToHexStringLower(RandomNumberGenerator.GetBytes(32));
    private static PolymarketClobClient Clob() => new(new HttpClient(), PolymarketClobClient.MainnetUri, NullLogger.Instance);

    [Fact]
    public async Task Clob_L1SignatureBuysL2CredentialsThatSignEachCall()
    {
        var clob = Clob();
        // An unauthenticated call returns its error in the result rather than throwing.
        Assert.Equal("Not authenticated", (await clob.FetchOpenOrdersAsync(ct: Ct)).Error);

        // A null result means the authentication succeeded.
        Assert.Null(await clob.AuthenticateAsync(NewKey(), PolyNetwork.Mainnet.ChainId, Ct));
        Assert.Equal(1000m, await clob.FetchCollateralBalanceAsync(3, Ct));
        Assert.Empty((await clob.FetchOpenOrdersAsync(ct: Ct)).Data!);
    }

    [Fact]
    public async Task Clob_RefusesAClobAuthSignedForAnotherChain()
    {
        var clob = Clob();
        // Signed for the Amoy chain, authentication returns an error and the client stays
        // unauthenticated.
        Assert.NotNull(await clob.AuthenticateAsync(NewKey(), PolyNetwork.Amoy.ChainId, Ct));
        Assert.False(clob.IsAuthenticated);
    }
}
