using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Settings;

namespace GalmeLia.App.Telemetry;

/// <summary>One lifecycle event of a batch.</summary>
public sealed class TelemetryEvent
{
    public int Seq { get; set; }
    public DateTime At { get; set; }
    public string Kind { get; set; } = "";
}

/// <summary>One crash of a batch: its signature and the top frames, never message text.</summary>
public sealed class TelemetryCrash
{
    public DateTime At { get; set; }
    public string Kind { get; set; } = "";
    public string Origin { get; set; } = "";
    public string Signature { get; set; } = "";
    public List<string> Frames { get; set; } = [];
    public int Count { get; set; }
}

/// <summary>The body POSTed to the telemetry endpoint.</summary>
public sealed class TelemetryBatch
{
    public string Install { get; set; } = "";
    public string Session { get; set; } = "";
    public string? Wallet { get; set; }
    public string Os { get; set; } = "";
    public string Arch { get; set; } = "";
    public string? Stock { get; set; }
    public string Channel { get; set; } = "";
    public bool Mine { get; set; }
    public List<TelemetryEvent> Events { get; set; } = [];
    public List<TelemetryCrash> Crashes { get; set; } = [];
}

/// <summary>A batch with the query values it is sent under; what the pending file holds.</summary>
public sealed class PendingBatch
{
    public string Version { get; set; } = "";
    public string Platform { get; set; } = "";
    public TelemetryBatch Body { get; set; } = new();
}

/// <summary>The anonymous installation id, made once and kept in the telemetry settings.</summary>
internal static class Installation
{
    public static string Id(ISettingManager settings)
    {
        var telemetry = settings.Settings.Telemetry;
        if (string.IsNullOrEmpty(telemetry.InstallId))
        {
            telemetry.InstallId = "ins_" + Base32.Encode(Guid.NewGuid().ToByteArray().AsSpan(0, 10));
            settings.Save(AppSettingType.Telemetry);
        }

        return telemetry.InstallId;
    }
}

/// <summary>RFC 4648 base32, lower case, without padding.</summary>
internal static class Base32
{
    private const string Alphabet = "abcdefghijklmnopqrstuvwxyz234567";

    public static string Encode(ReadOnlySpan<byte> data)
    {
        var text = new StringBuilder((data.Length * 8 + 4) / 5);
        int buffer = 0, bits = 0;
        foreach (var b in data)
        {
            buffer = (buffer << 8) | b;
            bits += 8;
            while (bits >= 5)
            {
                text.Append(Alphabet[(buffer >> (bits - 5)) & 31]);
                bits -= 5;
            }
        }

        if (bits > 0)
            text.Append(Alphabet[(buffer << (5 - bits)) & 31]);
        return text.ToString();
    }
}

/// <summary>
/// Describes a crash without its message: the exception type, its top frames (type and method
/// names only) and a signature hashed from both, so one crash reports the same signature each time.
/// </summary>
internal static class CrashSignature
{
    private const int MaxFrames = 8;

    public static (string Kind, string Signature, List<string> Frames) Describe(Exception exception)
    {
        var kind = exception.GetType().FullName ?? exception.GetType().Name;
        var frames = new StackTrace(exception, false).GetFrames()
            .Select(f => f.GetMethod())
            .Where(m => m is not null)
            .Select(m => $"{m!.DeclaringType?.FullName}.{m.Name}")
            .Take(MaxFrames)
            .ToList();
        var hash = SHA256.HashData(Encoding.UTF8.GetBytes(kind + "\n" + string.Join("\n", frames)));
        return (kind, Convert.ToHexStringLower(hash.AsSpan(0, 8)), frames);
    }
}
