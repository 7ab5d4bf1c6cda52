using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.Json;
using NLog;

namespace GalmeLia.App.Secrets;

/// <summary>
/// Picks the OS secret store: DPAPI on Windows, the login keyring (libsecret's secret-tool) on
/// Linux. Where neither is reachable the store reports IsAvailable false and keeps nothing.
/// </summary>
public static class SecretStore
{
    /// <summary>The service every secret is filed under.</summary>
    internal const string Service = "GalmeLia.App";

    public static ISecretStore Create(ILogger logger)
    {
        // Windows always gets DPAPI, with no probe.
        if (OperatingSystem.IsWindows())
            return new DpapiSecretStore(logger);

        // Linux gets the keyring only when the probe succeeds; every other system falls through to
        // the unavailable store.
        if (OperatingSystem.IsLinux())
        {
            var keyring = new KeyringSecretStore(logger);
            if (keyring.IsAvailable)
                return keyring;
        }

        logger.Info("[SST][Create] No secret store on this system; keys are not remembered.");
        return new UnavailableSecretStore();
    }
}

/// <summary>No backend: nothing is kept, every read finds nothing.</summary>
internal sealed class UnavailableSecretStore : ISecretStore
{
    public bool IsAvailable => false;
    public void Save(string account, string secret) { }
    public string? Load(string account) => null;
    public void Delete(string account) { }
    public void Clear() { }
}

/// <summary>The freedesktop Secret Service through secret-tool; the secret goes over stdin.</summary>
internal sealed class KeyringSecretStore : ISecretStore
{
    private const string Probe = "__probe__";
    private readonly ILogger _logger;

    public KeyringSecretStore(ILogger logger)
    {
        _logger = logger;
        // A store and clear of a probe item proves a reachable, unlocked keyring.
        IsAvailable = Run(out _, "x", "store", "--label=GalmeLia probe", "service", SecretStore.Service, "account", Probe)
            && Run(out _, null, "clear", "service", SecretStore.Service, "account", Probe);
    }

    public bool IsAvailable { get; }

    public void Save(string account, string secret)
    {
        // The secret goes over stdin rather than the argument list, so it never appears in the
        // process's arguments.
        if (!Run(out _, secret, "store", $"--label=GalmeLia {account}", "service", SecretStore.Service, "account", account))
            _logger.Warn($"[SST][Save] The keyring did not store {account}.");
    }

    public string? Load(string account)
        => Run(out var output, null, "lookup", "service", SecretStore.Service, "account", account) && output.Length > 0 ? output : null;

    /// <summary>
    /// A failed delete is ignored.
    /// </summary>
    public void Delete(string account) => Run(out _, null, "clear", "service", SecretStore.Service, "account", account);

    /// <summary>
    /// Matching on the service alone clears every item filed under it.
    /// </summary>
    public void Clear() => Run(out _, null, "clear", "service", SecretStore.Service);

    private bool Run(out string output, string? input, params string[] args)
    {
        output = string.Empty;
        try
        {
            var start = new ProcessStartInfo("secret-tool")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            foreach (var arg in args)
                start.ArgumentList.Add(arg);

            // If secret-tool is missing, this throws and the catch returns false.
            using var process = Process.Start(start)!;
            if (input is not null)
                process.StandardInput.Write(input);
            // Stdin is closed even when there is no input, so secret-tool does not wait on it.
            process.StandardInput.Close();
            // Both streams are drained before the wait, so a full pipe cannot stall secret-tool.
            // Stderr is read only to drain it.
            var read = process.StandardOutput.ReadToEndAsync();
            _ = process.StandardError.ReadToEndAsync();
            // A keyring that asks to be unlocked and gets no answer must not hold the program up.
            if (!process.WaitForExit(10_000))
            {
                process.Kill();
                return false;
            }

            // The process has exited by now, so the read finishes at end of stream.
            output = read.Result;
            return process.ExitCode == 0;
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "[SST][Run] secret-tool could not run.");
            return false;
        }
    }
}

/// <summary>
/// Secrets protected with DPAPI for the current Windows user, kept in a file beside the settings;
/// only the protected bytes are written.
/// </summary>
internal sealed class DpapiSecretStore : ISecretStore
{
    private static readonly string File = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "GalmeLia.App", "secrets.json");

    private readonly object _gate = new();
    private readonly ILogger _logger;

    public DpapiSecretStore(ILogger logger) => _logger = logger;

    public bool IsAvailable => true;

    public void Save(string account, string secret)
    {
        lock (_gate)
        {
            // Each change reads the whole file, changes it and rewrites it under the lock. The
            // lock covers only this process.
            var all = Read();
            all[account] = Convert.ToBase64String(Crypt(System.Text.Encoding.UTF8.GetBytes(secret), protect: true));
            Write(all);
        }
    }

    public string? Load(string account)
    {
        lock (_gate)
        {
            if (!Read().TryGetValue(account, out var value))
                return null;
            try
            {
                // Bytes protected under another Windows user or machine fail here and read as
                // null.
                return System.Text.Encoding.UTF8.GetString(Crypt(Convert.FromBase64String(value), protect: false));
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, $"[SST][Load] {account} could not be unprotected.");
                return null;
            }
        }
    }

    public void Delete(string account)
    {
        lock (_gate)
        {
            var all = Read();
            if (all.Remove(account))
                Write(all);
        }
    }

    public void Clear()
    {
        // Clear writes an empty map rather than deleting the file.
        lock (_gate)
            Write(new Dictionary<string, string>());
    }

    private static Dictionary<string, string> Read()
    {
        try
        {
            // A missing or unreadable file reads as empty, and the next Save or Delete writes out
            // that empty map plus its own change.
            return System.IO.File.Exists(File)
                ? JsonSerializer.Deserialize(System.IO.File.ReadAllText(File), SecretJsonContext.Default.DictionaryStringString) ?? new()
                : new();
        }
        catch (Exception)
        {
            return new();
        }
    }

    private static void Write(Dictionary<string, string> all)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(File)!);
        System.IO.File.WriteAllText(File, JsonSerializer.Serialize(all, SecretJsonContext.Default.DictionaryStringString));
    }

    [StructLayout(LayoutKind.Sequential)]
    private struct Blob
    {
        public int Size;
        public IntPtr Data;
    }

    [DllImport("crypt32.dll", SetLastError = true)]
    private static extern bool CryptProtectData(ref Blob input, string? description, IntPtr entropy, IntPtr reserved, IntPtr prompt, int flags, out Blob output);

    [DllImport("crypt32.dll", SetLastError = true)]
    private static extern bool CryptUnprotectData(ref Blob input, IntPtr description, IntPtr entropy, IntPtr reserved, IntPtr prompt, int flags, out Blob output);

    [DllImport("kernel32.dll")]
    private static extern IntPtr LocalFree(IntPtr memory);

    private static byte[] Crypt(byte[] data, bool protect)
    {
        // Pinned so the native call sees a fixed address for the input bytes.
        var handle = GCHandle.Alloc(data, GCHandleType.Pinned);
        try
        {
            var input = new Blob { Size = data.Length, Data = handle.AddrOfPinnedObject() };
            // CRYPTPROTECT_UI_FORBIDDEN: the call fails rather than showing a prompt.
            const int UiForbidden = 1;
            var done = protect
                ? CryptProtectData(ref input, null, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, UiForbidden, out var output)
                : CryptUnprotectData(ref input, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, UiForbidden, out output);
            if (!done)
                throw new InvalidOperationException("DPAPI failed: " + Marshal.GetLastWin32Error());
            try
            {
                var result = new byte[output.Size];
                Marshal.Copy(output.Data, result, 0, output.Size);
                return result;
            }
            finally
            {
                // DPAPI allocates the output buffer; it is freed with LocalFree only after the
                // copy.
                LocalFree(output.Data);
            }
        }
        finally
        {
            // The input is unpinned on every path, including a DPAPI failure.
            handle.Free();
        }
    }
}

[System.Text.Json.Serialization.JsonSerializable(typeof(Dictionary<string, string>))]
internal partial class SecretJsonContext : System.Text.Json.Serialization.JsonSerializerContext;
