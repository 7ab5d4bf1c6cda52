using System.Text.Json.Serialization;
using GalmeLia.App.Localization;
using GalmeLia.App.Managers;
using GalmeLia.Api;

namespace GalmeLia.App.Settings;

/// <summary>
///     Source-generated JSON context. Provides reflection-free serialization metadata
///     for the app settings and the per-window settings.
/// </summary>
[JsonSourceGenerationOptions(
    WriteIndented = true,
    UseStringEnumConverter = true)]
[JsonSerializable(typeof(AppSettings))]
[JsonSerializable(typeof(WindowSettings))]
public partial class AppJsonContext : JsonSerializerContext;
