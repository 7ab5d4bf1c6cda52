using System.Text.Json.Serialization;
using GalmeLia.Engine.Executors;
using GalmeLia.Engine.Tasks;
using GalmeLia.Engine.Workers;

namespace GalmeLia.Engine;

/// <summary>
/// Provides source-generated JSON metadata for all engine types.
/// </summary>
[JsonSerializable(typeof(LimitTaskSetting))]
[JsonSerializable(typeof(LimitWorkerSetting))]
[JsonSerializable(typeof(EngineExecutorSetting))]
[JsonSerializable(typeof(EngineRunnerScope))]
internal sealed partial class EngineJsonContext : JsonSerializerContext
{
}
