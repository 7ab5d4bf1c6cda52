using System.Text.Json.Serialization;

namespace Betfair.Net.Telemetry
{
    /// <summary>
    /// Source-generated JSON serialization context for the run-telemetry records.
    /// </summary>
    [JsonSourceGenerationOptions(
        PropertyNamingPolicy = JsonKnownNamingPolicy.CamelCase,
        PropertyNameCaseInsensitive = true,
        UseStringEnumConverter = true)]
    [JsonSerializable(typeof(RunStart))]
    [JsonSerializable(typeof(RunStarted))]
    [JsonSerializable(typeof(RunStep))]
    [JsonSerializable(typeof(RunFault))]
    public partial class RunJsonContext : JsonSerializerContext
    {
    }
}
