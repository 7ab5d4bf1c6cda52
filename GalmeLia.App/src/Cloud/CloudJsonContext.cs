using System.Text.Json;
using System.Text.Json.Serialization;
using GalmeLia.Stock;

namespace GalmeLia.App.Cloud;

/// <summary>
/// Source-generated serializer context for the cloud request/response shapes.
/// </summary>
[JsonSourceGenerationOptions(PropertyNamingPolicy = JsonKnownNamingPolicy.CamelCase,
    UseStringEnumConverter = true)]
[JsonSerializable(typeof(CloudStartRequest))]
[JsonSerializable(typeof(CloudStartResponse))]
[JsonSerializable(typeof(CloudSignRequest))]
[JsonSerializable(typeof(CloudCancelRequest))]
[JsonSerializable(typeof(CloudStatus))]
[JsonSerializable(typeof(CloudError))]
[JsonSerializable(typeof(CloudStreamRequest))]
[JsonSerializable(typeof(CloudStreamGrant))]
[JsonSerializable(typeof(CloudStockKeyRequest))]
[JsonSerializable(typeof(CloudStockKeySaved))]
[JsonSerializable(typeof(CloudBetDexSessionRequest))]
[JsonSerializable(typeof(CloudBetDexSession))]
[JsonSerializable(typeof(CloudTennisLiveRequest))]
[JsonSerializable(typeof(CloudTennisLive))]
[JsonSerializable(typeof(CloudTennisHistoryRequest))]
[JsonSerializable(typeof(CloudTennisHistory))]
public partial class CloudJsonContext : JsonSerializerContext;
