using System.Text.Json;
using System.Text.Json.Serialization;
using GalmeLia.Api;
using GalmeLia.App.Audio;
using GalmeLia.App.Localization;
using GalmeLia.App.Managers;


namespace GalmeLia.App.Settings;

[JsonSourceGenerationOptions(WriteIndented = true, UseStringEnumConverter = true)]
[JsonSerializable(typeof(AppSettings))]
[JsonSerializable(typeof(WindowSettings))]
public partial class AppJsonContext : JsonSerializerContext
{
}
