/*
 * Checks that every localization key the program can ask for has a non-blank value in each bundled
 * language file, and that the non-English files are mostly translated. Keys come from L's
 * constants, Loc's string properties, the engine task status names, the tennis bot grid's display
 * names and categories, and key patterns found in the app's built .cs and .axaml sources.
 */
using System.ComponentModel;
using System.Text.Json;
using System.Text.RegularExpressions;
using Avalonia.Headless.XUnit;
using Avalonia.Platform;
using GalmeLia.App.Localization;
using GalmeLia.Engine.Tasks;
using Polymarket.Engine.TennisPoint;
using Xunit;

namespace GalmeLia.Tests.SettingsWindows;

public class LanguageFilesTests
{
    [AvaloniaFact]
    public void Every_key_the_program_asks_for_is_in_each_language_file_and_translated()
    {
        // The HashSet drops keys several sources yield; each KeyUse alternative captures into its
        // own group, so the key is the first successful group after group 0.
        var keys = typeof(L).GetFields().Select(f => (string)f.GetRawConstantValue()!)
            .Concat(typeof(Loc).GetProperties().Where(p => p.PropertyType == typeof(string) && p.GetIndexParameters().Length == 0).Select(p => p.Name))
            .Concat(Enum.GetNames<EngineTaskStatus>().Select(s => "Bot_Status_" + s)) // the tennis window's status line
            .Concat(TypeDescriptor.GetProperties(typeof(TennisPointTaskSetting)).Cast<PropertyDescriptor>()
                .Where(p => p.IsBrowsable).SelectMany(p => new[] { p.DisplayName, p.Category })) // the tennis bot grid
            .Concat(BuiltSources().SelectMany(s => KeyUse.Matches(s)).Select(m => m.Groups.Values.Skip(1).First(g => g.Success).Value))
            .ToHashSet();
        var english = Read("en");
        foreach (var language in new[] { "en", "es", "it", "pt-BR" })
        {
            var strings = Read(language);
            Assert.DoesNotContain(keys, k => string.IsNullOrWhiteSpace(strings.GetValueOrDefault(k)));
            // Integer division sets the bar: with 200 entries, 200 * 9 / 10 is 180, so at least
            // 181 must differ from English; english[s.Key] throws if a file has a key English
            // lacks.
            if (language != "en")
                Assert.True(strings.Count(s => s.Value != english[s.Key]) > strings.Count * 9 / 10, language + " is mostly English");
        }
    }

    // {loc:Loc Key}, Loc.T("Key"), a "[Key]" binding path, {Binding [Key], Source=Loc} and Path=[Key]
    private static readonly Regex KeyUse = new(@"=""\{\w+:Loc ([\w.]+)\}""|Loc\.T\(""([\w.]+)""|""\[([\w.]+)\]""|\[([\w.]+)\], Source=\{x:Static loc:Loc|Path=\[([\w.]+)\]");

    private static Dictionary<string, string> Read(string language)
    {
        using var stream = AssetLoader.Open(new Uri("avares://GalmeLia.App/Localization/Strings/" + language + ".json"));
        return JsonSerializer.Deserialize(stream, LocalizationJsonContext.Default.DictionaryStringString)!;
    }

    // The .cs and .axaml files the app project builds: its Compile/AvaloniaXaml Remove and Include lists applied to src/.
    private static IEnumerable<string> BuiltSources()
    {
        var app = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(app.FullName, "GalmeLia.slnx"))) app = app.Parent!;
        var root = Path.Combine(app.FullName, "GalmeLia.App");
        var project = File.ReadAllText(Path.Combine(root, "GalmeLia.App.csproj"));
        string[] Items(string verb) => [.. Regex.Matches(project, $@"(?:Compile|AvaloniaXaml) {verb}=""([^""]+)""").Select(m => m.Groups[1].Value)];
        var included = Items("Include");
        var removed = Items("Remove").Select(p => new Regex("^" + Regex.Escape(p).Replace(@"\*\*", ".*").Replace(@"\*", "[^/]*") + "$")).ToList();
        return Directory.EnumerateFiles(Path.Combine(root, "src"), "*", SearchOption.AllDirectories)
            .Select(f => Path.GetRelativePath(root, f).Replace('\\', '/'))
            .Where(f => included.Contains(f) || (f.EndsWith(".cs") || f.EndsWith(".axaml")) && !removed.Any(r => r.IsMatch(f)))
            .Select(f => File.ReadAllText(Path.Combine(root, f)));
    }
}
