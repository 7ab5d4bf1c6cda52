using System.Text.Json.Serialization;

namespace GalmeLia.App.Legal;

[JsonSourceGenerationOptions(PropertyNamingPolicy = JsonKnownNamingPolicy.CamelCase)]
[JsonSerializable(typeof(TermsInfo))]
public partial class TermsJsonContext : JsonSerializerContext
{
}
