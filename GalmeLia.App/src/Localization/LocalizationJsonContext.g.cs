using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GalmeLia.App.Localization;

[JsonSourceGenerationOptions(WriteIndented = true)]
[JsonSerializable(typeof(Dictionary<string, string>))]
public partial class LocalizationJsonContext : JsonSerializerContext
{
}
