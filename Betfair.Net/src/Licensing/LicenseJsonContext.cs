namespace Betfair.Net.Licensing
{
    [global::System.Text.Json.Serialization.JsonSourceGenerationOptionsAttribute(PropertyNamingPolicy = global::System.Text.Json.Serialization.JsonKnownNamingPolicy.CamelCase, PropertyNameCaseInsensitive = true, DefaultIgnoreCondition = global::System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull)]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Betfair.Net.Licensing.LicenseRequest))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Betfair.Net.Licensing.CodeRequest))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Betfair.Net.Licensing.CodeConfirmation))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Betfair.Net.Licensing.CodeResponse))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Betfair.Net.Licensing.LicenseResponse))]
    public partial class LicenseJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext
    {
    }
}
