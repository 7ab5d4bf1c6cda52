using Betfair.Net;
using Betfair.Net.Jurisdictions;
using Betfair.Net.Licensing;
using Betfair.Net.Score;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace GalmeLia.Tests.Betfair;

/// <summary>
/// The Betfair clients' own rules, against the stand-in (stubs/StandIn/Betfair) at the hosts the
/// clients name.
/// </summary>
public sealed class BetfairNetTests
{
    static CancellationToken Ct => TestContext.Current.CancellationToken;

    static BetfairRestClient Rest() => new(new HttpClient(), "standin-app-key", NullLogger.Instance);

    [Fact]
    public async Task Errors_are_read_from_the_inner_exception_or_else_the_faultstring()
    {
        BetfairRestClient rest = Rest();

        // No session yet: the betting service's APINGException names the code.
        var events = await rest.ListEventTypesAsync(new() { }, Ct);
        Assert.False(events.IsSuccess);
        Assert.Equal("INVALID_SESSION_INFORMATION", events.ErrorCode);

        // The account service answers "never subscribed" with a bare faultstring.
        Assert.True((await rest.LoginAsync("carol", "carol-pass", BetfairJurisdiction.Global, Ct)).IsSuccess);
        // The vendor client id fetched after login is passed straight into the history call, so
        // both calls run under the same session.
        var history = await rest.GetSubscriptionHistoryAsync((await rest.GetVendorClientIdAsync(Ct)).Data!, Ct);
        Assert.False(history.IsSuccess);
        Assert.Equal("DSC-0037", history.ErrorCode);
    }

    [Fact]
    public async Task A_refused_login_keeps_the_session_already_held()
    {
        BetfairRestClient rest = Rest();
        Assert.True((await rest.LoginAsync("carol", "carol-pass", BetfairJurisdiction.Global, Ct)).IsSuccess);
        string? held = rest.SessionToken;

        var refused = await rest.LoginAsync("carol", "wrong", BetfairJurisdiction.Global, Ct);

        Assert.Equal("INVALID_USERNAME_OR_PASSWORD", refused.ErrorCode);
        // The token is unchanged after the refusal, and the keep-alive that follows shows the held
        // session still works.
        Assert.Equal(held, rest.SessionToken);
        Assert.True((await rest.KeepAliveAsync(Ct)).IsSuccess);
    }

    [Fact]
    public async Task The_licence_client_reports_an_unreachable_service_as_a_refusal()
    {
        // The connect callback throws on every connection, so each request fails before any server
        // is reached.
        HttpClient down = new(new SocketsHttpHandler { ConnectCallback = (_, _) => throw new HttpRequestException("down") });
        BetfairLicenseClient licences = new(down, NullLogger.Instance);

        CodeResponse code = await licences.RequestCodeAsync("vc-carol", "carol@example.com", Ct);
        LicenseResponse licence = await licences.IssueAsync("vc-carol", Ct);

        // Both calls return a result rather than throwing, with the refusal text Unreachable.
        Assert.Equal((false, "Unreachable"), (code.IsSuccessful, code.Refusal));
        Assert.Equal((false, "Unreachable"), (licence.IsSuccessful, licence.Refusal));
    }

    [Fact]
    public async Task Scores_for_many_events_come_back_in_order_across_requests()
    {
        BetfairScoreClient scores = new(new HttpClient(), NullLogger.Instance);
        // 41 ids take two requests of at most 40; the two the service knows are at either end.
        List<string> ids = ["32000002", .. Enumerable.Range(1, 39).Select(i => (40000000 + i).ToString()), "31999003"];

        var read = await scores.GetScoresAsync(ids, Ct);

        Assert.True(read.IsSuccess);
        // Only the two known ids come back, in request order across both batches: the first id of
        // the first batch, then the last id of the second. Unknown ids are left out.
        Assert.Equal([32000002L, 31999003L], read.Data!.Select(s => s.EventId));
        // Score and Home are read with null-conditional access, so a missing score fails the
        // equality instead of throwing.
        Assert.Equal(1, read.Data![0].Score?.Home?.Score);
    }
}
