/*
 * Checks the lenient enum JSON converter and the static ApiMeter. Reading ignores case and
 * underscores and maps unknown strings or non-string values to the enum's first member. Writing
 * uses the JsonStringEnumMemberName name if one is given, or else the upper-case member name. The
 * meter test records REST calls, a socket event and a link frame under a unique source, then
 * checks both the folded snapshot and the text report.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using GalmeLia.Net.Diagnostics;
using GalmeLia.Net.Json;
using Xunit;

namespace GalmeLia.Tests.Net;

public class LooseEnumAndMeterTests
{
    public enum Phase
    {
        /// <summary>
        /// The first member, value 0, is the result for any input the converter cannot match.
        /// </summary>
        Unknown,
        [JsonStringEnumMemberName("in_play")] InPlay,
        PreMatch,
    }

    public sealed record Row([property: JsonConverter(typeof(LooseEnumConverter<Phase>))] Phase Phase);

    [Fact]
    public void LooseEnumConverter_reads_any_case_and_underscores_and_writes_the_declared_name()
    {
        Phase Read(string json) => JsonSerializer.Deserialize<Row>($"{{\"Phase\":{json}}}")!.Phase;

        Assert.Equal(Phase.InPlay, Read("\"IN_PLAY\""));
        Assert.Equal(Phase.InPlay, Read("\"inPlay\""));
        Assert.Equal(Phase.PreMatch, Read("\"pre_match\""));
        Assert.Equal(Phase.Unknown, Read("\"closed\""));
        // An object in place of a string is read without error and also yields Unknown.
        Assert.Equal(Phase.Unknown, Read("{\"x\":[1]}"));
        Assert.Equal("{\"Phase\":\"in_play\"}", JsonSerializer.Serialize(new Row(Phase.InPlay)));
        Assert.Equal("{\"Phase\":\"PREMATCH\"}", JsonSerializer.Serialize(new Row(Phase.PreMatch)));
    }

    [Fact]
    public void ApiMeter_snapshot_folds_ids_counts_outcomes_and_the_report_lists_every_table()
    {
        // A unique source, because ApiMeter collects data for the whole process.
        var source = "meter-" + Guid.NewGuid().ToString("N");
        // NormalizePath turns the numeric segments into {id} and drops leading and trailing
        // slashes, so both calls land in one row.
        ApiMeter.RecordRest(source, "GET", ApiMeter.NormalizePath("/orders/12345/"), RestOutcome.Ok, 10);
        ApiMeter.RecordRest(source, "GET", ApiMeter.NormalizePath("orders/987"), RestOutcome.HttpError, 30);
        ApiMeter.RecordSocketEvent(source, "market", "book");
        var link = ApiMeter.Link(source);
        link.SetStatus("Connected");
        // 1572864 bytes shows as 1.5 MB in the report (1572864 / 1048576).
        link.Frame(1572864);

        var snapshot = ApiMeter.Snapshot();

        var rest = snapshot.Rest.Single(r => r.Source == source);
        Assert.Equal(("GET orders/{id}", 2L, 1L), (rest.Name, rest.Total, rest.HttpErrors));
        // Last 30 ms, average (10 + 30) / 2 = 20 ms, max 30 ms.
        Assert.Equal((30.0, 20.0, 30.0), (rest.LastMs, rest.AverageMs, rest.MaxMs));
        Assert.Equal(1, snapshot.SocketEvents.Single(r => r.Source == source).Total);
        Assert.Equal(("Connected", 1L), (snapshot.Links.Single(l => l.Name == source).Status, snapshot.Links.Single(l => l.Name == source).Frames));

        var report = ApiMeterReport.Format(snapshot);
        Assert.StartsWith("[ApiMeter] ", report);
        Assert.Contains("REST endpoints (", report);
        Assert.Matches($@"  {source}\s+GET orders/\{{id\}}\s+.*\s2\s+1\s+0\s+0\s+30\s+20\s+30", report);
        Assert.Matches($@"  {source}\s+market\s+book\s", report);
        // The [.,] lets the check pass whichever decimal separator the report uses.
        Assert.Matches($@"  {source}\s+Connected\s+\S+\s+0\s+0\s+0\s+0\s+1\s+1[.,]5 MB\s+[0-9.,]+s ago", report);
    }
}
