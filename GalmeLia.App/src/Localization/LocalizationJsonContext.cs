using System.Text.Json;
using System.Text.Json.Serialization;

namespace GalmeLia.App.Localization;

/// <summary>
/// Source-generated JSON context for localization files. Serializes
/// Dictionary&lt;string, string&gt; with indentation.
/// </summary>
[JsonSourceGenerationOptions(WriteIndented = true)]
[JsonSerializable(typeof(Dictionary<string, string>))]
public partial class LocalizationJsonContext : JsonSerializerContext;
