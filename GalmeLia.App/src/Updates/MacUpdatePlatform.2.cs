using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using NLog;

namespace GalmeLia.App.Updates;

/// <summary>
/// Applies an update on macOS by replacing the bundle the app was started from.
///
/// Two things matter more here than anywhere else in the install path. What arrived has to be
/// proven to be ours before it replaces anything the user might run. And the swap itself must
/// not be able to leave them with a missing or half-written app, because nobody is at the
/// machine to notice.
///
/// The disk image is assessed first, then the bundle inside it is verified, and only then is it
/// swapped in. <see cref="ExpectedTeamId"/> is what holds that requirement.
/// </summary>
[SupportedOSPlatform("osx")]
internal sealed class MacUpdatePlatform : IUpdatePlatform
{
    /// <summary>
    /// The Apple team this build trusts. Every check on a downloaded package holds it, so a package
    /// signed by anyone else is refused as "not by GalmeLia".
    /// </summary>
    public const string ExpectedTeamId = "YOURTEAMID";
    private const string BundleId = "com.galmelia.app";
    private const string BundleName = "GalmeLia.app";

    private static readonly TimeSpan CommandTimeout = TimeSpan.FromMinutes(2);
    private readonly ILogger _logger;

    // The script waits for this process to exit before it does anything, so GalmeLia has let go of
    // its sockets and settings rather than being cut off mid-write. If it never exits the swap is
    // abandoned on purpose: a half-applied bundle is the one outcome an updater cannot have.
    private const string SwapScript = """
        #!/bin/bash
        # Arguments: pid-to-wait-for, staged bundle, installed bundle.
        set -euo pipefail

        pid=$1
        staged=$2
        target=$3

        # Give GalmeLia 30s to close its sockets and go. Swapping the directory out from under a
        # live process would leave both the old and the new install broken, so if it is somehow
        # still running, do nothing at all.
        for _ in $(seq 1 300); do
            kill -0 "$pid" 2>/dev/null || break
            sleep 0.1
        done

        if kill -0 "$pid" 2>/dev/null; then
            rm -rf "$staged"
            exit 1
        fi

        backup="${target}.replaced-$$"
        mv "$target" "$backup"

        if ! ditto "$staged" "$target"; then
            rm -rf "$target"
            mv "$backup" "$target"
            rm -rf "$staged"
            exit 1
        fi

        rm -rf "$backup" "$staged"

        # The bundle came off a downloaded image, so it carries the quarantine flag. It has
        # already been checked against our team and Apple's notarisation, and clearing the flag
        # spares the user a warning about an app they did not download by hand.
        xattr -dr com.apple.quarantine "$target" 2>/dev/null || true

        open "$target"
        """;

    public MacUpdatePlatform(ILogger logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// Updates are offered only when a team identifier is compiled in. RequireTeamId enforces the
    /// same rule again at each entry point.
    /// </summary>
    public bool IsSupported => ExpectedTeamId.Length > 0;

    /// <summary>
    /// The slug selects the download that matches the running process architecture. Anything other
    /// than Arm64 is treated as x64.
    /// </summary>
    public string Slug => RuntimeInformation.ProcessArchitecture == Architecture.Arm64
        ? "osx-arm64"
        : "osx-x64";

    public string Extension => ".dmg";

    public void Verify(string packagePath)
    {
        RequireTeamId();

        // The disk image's own signature is assessed before anything in it is mounted.
        var downloaded = Run("/usr/sbin/spctl", "--assess", "--type", "open", "--context",
            "context:primary-signature", "--verbose=2", packagePath);
        if (downloaded.Exit != 0)
        {
            throw new InvalidOperationException(
                $"macOS refuses the update package: {Summarise(downloaded.Output)}");
        }

        EnsureOurTeam(packagePath);
    }

    public void Install(string packagePath)
    {
        RequireTeamId();
        var installed = CurrentBundle();
        // This check runs before anything is mounted or copied, so an unwritable install location
        // fails early and leaves nothing staged behind.
        EnsureReplaceable(installed);

        // The staged folder lives under the temp directory with a fresh GUID, so repeated installs
        // never collide with a leftover copy.
        var staged = Path.Combine(Path.GetTempPath(), $"GalmeLia-staged-{Guid.NewGuid():N}");

        var mount = Attach(packagePath);
        try
        {
            var source = Path.Combine(mount, BundleName);
            if (!Directory.Exists(source))
            {
                throw new InvalidOperationException("The update image does not contain GalmeLia.app.");
            }

            // The bundle is checked inside the read-only mount, before it is copied. This way the
            // copy that gets staged comes from the same tree that was verified.
            VerifyBundle(source);

            // ditto rather than Directory.Move: it keeps symlinks and resource forks intact,
            // which a .NET copy does not.
            var copy = Run("/usr/bin/ditto", source, staged);
            if (copy.Exit != 0)
            {
                throw new InvalidOperationException($"Could not stage the update: {Summarise(copy.Output)}");
            }
        }
        finally
        {
            // The image is detached even when verification or staging throws. Otherwise a failed
            // update would leave a mount behind.
            Detach(mount);
        }

        // The staged copy no longer needs the image; the swap runs once this process has exited.
        StartSwap(installed, staged);
    }

    private static void RequireTeamId()
    {
        if (ExpectedTeamId.Length == 0)
        {
            throw new InvalidOperationException(
                "No Apple team identifier is compiled in, so an update package cannot be told apart " +
                "from anyone else's. Set MacUpdatePlatform.ExpectedTeamId.");
        }
    }

    private static string CurrentBundle()
    {
        // ProcessPath is .../GalmeLia.app/Contents/MacOS/GalmeLia. A plain build is not a bundle
        // at all and must not be replaced as one.
        var executable = Environment.ProcessPath
                         ?? throw new InvalidOperationException("Cannot locate the running executable.");
        // Two levels up from the executable is the bundle. For example,
        // /Applications/GalmeLia.app/Contents/MacOS/GalmeLia gives /Applications/GalmeLia.app.
        // GetFullPath resolves the "..".
        var bundle = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(executable)!, "..", ".."));

        if (!bundle.EndsWith(".app", StringComparison.Ordinal))
        {
            throw new InvalidOperationException(
                "GalmeLia is not running from an application bundle, so it cannot update itself. " +
                "Download the disk image and install it by hand.");
        }

        var plist = Path.Combine(bundle, "Contents", "Info.plist");
        // This is a plain substring test on the plist text, not a parse. Any Info.plist that
        // mentions the bundle id anywhere passes it.
        if (!File.Exists(plist) || !File.ReadAllText(plist).Contains(BundleId, StringComparison.Ordinal))
        {
            throw new InvalidOperationException($"{bundle} is not the GalmeLia bundle.");
        }

        return bundle;
    }

    private static void EnsureReplaceable(string bundle)
    {
        var parent = Path.GetDirectoryName(bundle)!;

        // Actually creating a file, and succeeding, is the question the swap needs answered.
        var probe = Path.Combine(parent, $".galmelia-write-test-{Guid.NewGuid():N}");
        try
        {
            // An empty file is enough to prove the directory accepts new entries. The swap needs
            // this, because it renames the installed bundle and creates a new one beside it.
            File.WriteAllBytes(probe, []);
            File.Delete(probe);
        }
        catch (Exception ex) when (ex is UnauthorizedAccessException or IOException)
        {
            throw new InvalidOperationException(
                parent.StartsWith("/Volumes/", StringComparison.Ordinal)
                    ? "GalmeLia is running from the disk image. Drag it to Applications and run it from there."
                    : $"GalmeLia cannot write to {parent}, so it cannot replace itself.",
                ex);
        }
    }

    private void VerifyBundle(string bundle)
    {
        // Nested code too: bundles carry helpers and frameworks, and a signature that misses
        // those would leave the part of the bundle that actually runs unchecked.
        var signature = Run("/usr/bin/codesign",
            "--verify", "--deep", "--strict", "--verbose=2", bundle);
        // codesign's exit code alone decides the outcome. Only its first output line is carried
        // into the message.
        if (signature.Exit != 0)
        {
            throw new InvalidOperationException($"The update bundle is not intact: {Summarise(signature.Output)}");
        }

        // spctl makes the same acceptance decision the system would make before launching the
        // bundle; an ad-hoc build trips this, because ad-hoc signing proves integrity and
        // nothing about who built it.
        var accepted = Run("/usr/sbin/spctl", "--assess", "--type", "execute", "--verbose=2", bundle);
        if (accepted.Exit != 0)
        {
            throw new InvalidOperationException(
                $"macOS refuses to run the update bundle: {Summarise(accepted.Output)}");
        }

        EnsureOurTeam(bundle);
    }

    private void EnsureOurTeam(string path)
    {
        var display = Run("/usr/bin/codesign", "--display", "--verbose=4", path);
        if (display.Exit != 0)
        {
            throw new InvalidOperationException($"The update is not signed: {Summarise(display.Output)}");
        }

        // Field returns null when codesign prints no TeamIdentifier line. Null never equals the
        // expected team, so an unsigned or team-less package is refused here as well.
        var team = Field(display.Output, "TeamIdentifier=");
        if (!string.Equals(team, ExpectedTeamId, StringComparison.Ordinal))
        {
            // A valid signature from another team is still not ours; this is what stops an
            // update signed by somebody else from replacing the app.
            _logger.Warn("Update signed by team '{0}', expected '{1}'.", team, ExpectedTeamId);
            throw new InvalidOperationException(
                $"The update is signed by team '{team}', not by GalmeLia.");
        }
    }

    private static string? Field(string output, string prefix)
    {
        foreach (var line in output.Split('\n'))
        {
            if (line.StartsWith(prefix, StringComparison.Ordinal))
            {
                // Only the first matching line counts. For a display of "TeamIdentifier=ABC", the
                // result is "ABC" with surrounding whitespace removed.
                return line[prefix.Length..].Trim();
            }
        }

        return null;
    }

    private string Attach(string packagePath)
    {
        var mount = Path.Combine(Path.GetTempPath(), $"GalmeLia-dmg-{Guid.NewGuid():N}");
        // hdiutil needs the mount point to exist. If the attach fails, the directory is removed
        // here because the caller never receives it to clean up.
        Directory.CreateDirectory(mount);

        var attached = Run("/usr/bin/hdiutil", "attach", packagePath,
            "-nobrowse", "-readonly", "-noautoopen", "-mountpoint", mount);
        if (attached.Exit != 0)
        {
            Directory.Delete(mount, true);
            throw new InvalidOperationException($"Could not open the update image: {Summarise(attached.Output)}");
        }

        return mount;
    }

    private void Detach(string mount)
    {
        var detached = Run("/usr/bin/hdiutil", "detach", mount, "-quiet");
        if (detached.Exit != 0)
        {
            _logger.Warn("Could not detach {0}: {1}", mount, Summarise(detached.Output));
        }

        try
        {
            // A non-recursive delete only removes an empty directory. If the detach failed, the
            // mounted contents are left untouched instead of being deleted through the mount.
            Directory.Delete(mount, false);
        }
        catch (IOException)
        {
            // Still in use or no longer ours to remove; harmless either way.
        }
    }

    private void StartSwap(string installed, string staged)
    {
        var script = Path.Combine(Path.GetTempPath(), $"GalmeLia-swap-{Guid.NewGuid():N}.sh");
        // Writing without a BOM matters here: a BOM ahead of "#!" would stop the shebang line from
        // being recognised.
        File.WriteAllText(script, SwapScript, new System.Text.UTF8Encoding(false));

        // Execute and read, never write, so the script cannot be rewritten between being
        // written here and being run.
        File.SetUnixFileMode(script, UnixFileMode.UserExecute | UnixFileMode.UserRead);

        // The script takes its arguments as pid, staged bundle, installed bundle, in that order.
        // It polls 300 times at 0.1 s, so it waits about 30 s for this process to exit before it
        // gives up and deletes the staged copy. The child is not waited on, because it has to
        // outlive this process.
        Process.Start(new ProcessStartInfo
        {
            FileName = "/bin/bash",
            UseShellExecute = false,
            ArgumentList = { script, Environment.ProcessId.ToString(), staged, installed }
        });

        _logger.Info("Update staged at {0}; swapping into {1} after exit.", staged, installed);
    }

    private (int Exit, string Output) Run(string file, params string[] arguments)
    {
        var startInfo = new ProcessStartInfo
        {
            FileName = file,
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        foreach (var argument in arguments)
        {
            startInfo.ArgumentList.Add(argument);
        }

        using var process = Process.Start(startInfo)
                            ?? throw new InvalidOperationException($"Could not run {file}.");

        // Drained together, and before the wait, so a chatty command does not sit blocked on a
        // pipe its parent is not reading.
        var stdout = process.StandardOutput.ReadToEndAsync();
        var stderr = process.StandardError.ReadToEndAsync();

        // The timeout is two minutes per command. On expiry the whole tree is killed so that no
        // stray child can keep the mounted image busy, and the caller gets a TimeoutException
        // rather than an exit code.
        if (!process.WaitForExit(CommandTimeout))
        {
            process.Kill(entireProcessTree: true);
            throw new TimeoutException($"{Path.GetFileName(file)} did not finish in time.");
        }

        // Output is stdout followed by stderr rather than interleaved. Field and Summarise only
        // scan it line by line, so the order in which lines arrive does not matter to them.
        return (process.ExitCode, (stdout.Result + stderr.Result).Trim());
    }

    private static string Summarise(string output)
    {
        var lines = output.Split('\n', StringSplitOptions.RemoveEmptyEntries);
        // Only the first non-empty line is kept, so error messages stay to one line. Empty output
        // becomes "no output" rather than an empty string.
        return lines.Length == 0 ? "no output" : lines[0].Trim();
    }
}
