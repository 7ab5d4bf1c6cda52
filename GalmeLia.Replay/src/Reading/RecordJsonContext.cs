using GalmeLia.Replay.Records;
using System.Text.Json.Serialization;
namespace GalmeLia.Replay.Reading
{
    [JsonSerializable(typeof(RecordedMarket))]
    [JsonSourceGenerationOptions(
        PropertyNamingPolicy = JsonKnownNamingPolicy.CamelCase,
        PropertyNameCaseInsensitive = true)]
    public partial class RecordJsonContext : JsonSerializerContext
    {
    }
}
