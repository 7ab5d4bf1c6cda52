using GalmeLia.Engine;
using GalmeLia.Engine.Tasks;
using GalmeLia.Engine.Workers;
using Microsoft.Extensions.Logging;
using Polymarket.Engine.TennisPoint;

namespace Polymarket.Engine;

[System.Text.Json.Serialization.JsonSerializable(typeof(TennisPointTaskSetting))]
[System.Text.Json.Serialization.JsonSerializable(typeof(TennisPointWorkerSetting))]
[System.Text.Json.Serialization.JsonSerializable(typeof(EngineRunnerScope))]
internal sealed partial class PolymarketEngineJsonContext : System.Text.Json.Serialization.JsonSerializerContext;
