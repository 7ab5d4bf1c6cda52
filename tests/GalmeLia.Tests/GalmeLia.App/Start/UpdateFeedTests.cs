/*
 * Checks UpdateService against a remote feed whose latest, minimum and disabled versions are set
 * step by step. A running version that is up to date gets no offer, while one that is disabled or
 * below the minimum gets an offer flagged Disabled or not Supported. The feed is reset in finally
 * because other tests in the collection read it.
 */
using GalmeLia.App.Hosting;
using GalmeLia.App.Updates;
using Xunit;

namespace GalmeLia.Tests.Start;

[Collection(nameof(StartCollection))]
public class UpdateFeedTests
{
    [Fact]
    public async Task A_switched_off_or_unsupported_running_version_is_offered_even_without_a_newer_one()
    {
        var ct = TestContext.Current.CancellationToken;
        var updates = new UpdateService(NLog.LogManager.GetLogger("test"));
        try
        {
            await Feed($"latest={AppInfo.Version}&minimum=0.0.1", ct);
            Assert.Null(await updates.CheckAsync(ct));

            await Feed($"latest={AppInfo.Version}&minimum=0.0.1&disabled={AppInfo.Version}", ct);
            Assert.True((await updates.CheckAsync(ct))?.Disabled);

            await Feed($"latest={AppInfo.Version}&minimum=99.0.0", ct);
            Assert.False((await updates.CheckAsync(ct))?.Supported);
        }
        finally
        {
            await Feed("latest=1.0.0&minimum=1.0.0", ct);
        }
    }

    private static Task Feed(string query, CancellationToken ct) =>
        StartRun.Http.PostAsync($"https://updates.example/standin/feed?{query}", null, ct);
}
