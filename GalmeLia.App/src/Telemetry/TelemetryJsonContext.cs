using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace GalmeLia.App.Telemetry;

[JsonSourceGenerationOptions(PropertyNamingPolicy = JsonKnownNamingPolicy.CamelCase)]
[JsonSerializable(typeof(List<PendingBatch>))]
[JsonSerializable(typeof(PendingBatch))]
[JsonSerializable(typeof(TelemetryBatch))]
public partial class TelemetryJsonContext : JsonSerializerContext;
