using System.Reflection;

namespace Betfair.Stock;

/// <summary>
/// The Betfair application key this build carries. It is given at build time as the
/// BetfairAppKey property (or environment variable) and lands in the assembly's metadata;
/// empty when the build was given none, and login then refuses to start.
/// </summary>
public static class BetfairAppKey
{
    public static string Value { get; } = typeof(BetfairAppKey).Assembly
        .GetCustomAttributes<AssemblyMetadataAttribute>()
        .FirstOrDefault(a => a.Key == nameof(BetfairAppKey))?.Value ?? string.Empty;
}
