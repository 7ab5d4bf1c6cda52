using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using NLog;

namespace GalmeLia.App.Updates;

/// <summary>
/// Verification and installation for macOS: a disk image carrying a developer-ID signed,
/// notarised bundle.
///
/// The image must pass Gatekeeper's assessment and be signed by one specific Apple Team ID.
/// Inside it, the bundle must be intact, pass Gatekeeper's "execute" assessment (which includes
/// the inner code signatures and the notarisation ticket) and be signed by that same team, so a
/// validly signed app from anyone else is still refused.
///
/// A process cannot replace the bundle it is running from - macOS would happily overwrite the
/// files, but the running process keeps executing the old ones from the same path - so the new
/// bundle is staged and a detached script does the swap once this process has gone.
/// </summary>
[System.Runtime.Versioning.SupportedOSPlatform("osx")]
internal sealed class MacUpdatePlatform : IUpdatePlatform
{
    /// <summary>The Apple Team ID releases are signed with. Every update must carry it; while it
    /// is empty, every update is refused with a message saying why.</summary>
    public const string ExpectedTeamId = "YOUR_TEAM_ID";

    private const string BundleId = "com.galmelia.app";
    private const string BundleName = "GalmeLia.app";
    private static readonly TimeSpan CommandTimeout = TimeSpan.FromMinutes(2);

    private readonly ILogger _logger;

    public MacUpdatePlatform(ILogger logger) => _logger = logger;

    /// <summary>
    /// Updates are offered only when a team ID is compiled in. Verify and Install check again, so
    /// calling them directly does not skip this rule.
    /// </summary>
    public bool IsSupported => ExpectedTeamId.Length > 0;

    /// <summary>
    /// Any process architecture other than Arm64 gets the x64 build.
    /// </summary>
    public string Slug => RuntimeInformation.ProcessArchitecture == Architecture.Arm64 ? "osx-arm64" : "osx-x64";

    public string Extension => ".dmg";

    public void Verify(string packagePath)
    {
        RequireTeamId();

        // With "--type open" and the primary-signature context, Gatekeeper assesses the disk image
        // file itself. A nonzero exit code means it rejects the image.
        var run = Run("/usr/sbin/spctl", "--assess", "--type", "open", "--context", "context:primary-signature", "--verbose=2", packagePath);
        if (run.Code != 0) throw new InvalidOperationException("macOS refuses the update package: " + Summarise(run.Output));

        // Gatekeeper accepts any developer ID, so the team check runs after it to narrow
        // acceptance to ours alone.
        EnsureOurTeam(packagePath);
    }

    public void Install(string packagePath)
    {
        RequireTeamId();

        var bundle = CurrentBundle();
        // This runs before mounting or staging, so an unwritable install location fails early and
        // leaves nothing in the temp directory.
        EnsureReplaceable(bundle);

        // The staged copy lives outside the image so it survives detaching. The name is unique per
        // attempt, so two runs never collide.
        var staged = Path.Combine(Path.GetTempPath(), $"GalmeLia-staged-{Guid.NewGuid():N}");
        var mount = Attach(packagePath);
        try
        {
            var source = Path.Combine(mount, BundleName);
            if (!Directory.Exists(source)) throw new InvalidOperationException("The update image does not contain GalmeLia.app.");

            // The checks run on the mounted read-only image, and ditto then stages those same
            // files.
            VerifyBundle(source);

            // ditto preserves the signature. A plain recursive copy can lose extended attributes
            // and resource forks, and a broken signature would fail Gatekeeper on every launch.
            var run = Run("/usr/bin/ditto", source, staged);
            if (run.Code != 0) throw new InvalidOperationException("Could not stage the update: " + Summarise(run.Output));
        }
        finally
        {
            // Detach runs even when verification or staging throws, so a rejected image does not
            // stay mounted.
            Detach(mount);
        }

        StartSwap(bundle, staged);
    }

    private static void RequireTeamId()
    {
        if (ExpectedTeamId.Length == 0)
        {
            throw new InvalidOperationException(
                "No Apple team identifier is compiled in, so an update package cannot be told apart from anyone else's. Set MacUpdatePlatform.ExpectedTeamId.");
        }
    }

    /// <summary>The bundle GalmeLia itself is running from.</summary>
    private static string CurrentBundle()
    {
        // .../GalmeLia.app/Contents/MacOS/GalmeLia
        var executable = Environment.ProcessPath ?? throw new InvalidOperationException("Cannot locate the running executable.");
        // Two levels up from Contents/MacOS is the .app directory. GetFullPath collapses the "..".
        var bundle = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(executable)!, "..", ".."));

        if (!bundle.EndsWith(".app", StringComparison.Ordinal))
        {
            throw new InvalidOperationException("GalmeLia is not running from an application bundle, so it cannot update itself. Download the disk image and install it by hand.");
        }

        // Only replace a bundle that is ours: its Info.plist must carry our bundle identifier.
        var plist = Path.Combine(bundle, "Contents", "Info.plist");
        // This is an ordinal, case-sensitive substring match on the plist's raw text.
        if (!File.Exists(plist) || !File.ReadAllText(plist).Contains(BundleId, StringComparison.Ordinal))
        {
            throw new InvalidOperationException($"{bundle} is not the GalmeLia bundle.");
        }

        return bundle;
    }

    private static void EnsureReplaceable(string bundle)
    {
        var parent = Path.GetDirectoryName(bundle)!;
        // The swap moves the bundle within its parent folder, so write access to the parent is
        // what matters. The random name avoids clashing with existing files.
        var probe = Path.Combine(parent, $".galmelia-write-test-{Guid.NewGuid():N}");

        try
        {
            File.WriteAllBytes(probe, []);
            File.Delete(probe);
        }
        catch (Exception ex) when (ex is UnauthorizedAccessException or IOException)
        {
            // A mounted disk image sits under /Volumes and is read-only, so that case gets install
            // advice instead of a permissions message.
            if (parent.StartsWith("/Volumes/", StringComparison.Ordinal))
            {
                throw new InvalidOperationException("GalmeLia is running from the disk image. Drag it to Applications and run it from there.", ex);
            }

            throw new InvalidOperationException($"GalmeLia cannot write to {parent}, so it cannot replace itself.", ex);
        }
    }

    /// <summary>
    /// Gatekeeper's verdict on a bundle, then our own check that it is signed by us rather than
    /// merely signed by someone.
    /// </summary>
    private void VerifyBundle(string bundle)
    {
        // --deep --strict also checks nested code and rejects unexpected files, so a tampered
        // bundle fails before Gatekeeper is asked.
        var intact = Run("/usr/bin/codesign", "--verify", "--deep", "--strict", "--verbose=2", bundle);
        if (intact.Code != 0) throw new InvalidOperationException("The update bundle is not intact: " + Summarise(intact.Output));

        var accepted = Run("/usr/sbin/spctl", "--assess", "--type", "execute", "--verbose=2", bundle);
        if (accepted.Code != 0) throw new InvalidOperationException("macOS refuses to run the update bundle: " + Summarise(accepted.Output));

        EnsureOurTeam(bundle);
    }

    private void EnsureOurTeam(string path)
    {
        var display = Run("/usr/bin/codesign", "--display", "--verbose=4", path);
        if (display.Code != 0) throw new InvalidOperationException("The update is not signed: " + Summarise(display.Output));

        // A missing TeamIdentifier line gives null, which never equals the expected ID, so the
        // check fails closed.
        var team = Field(display.Output, "TeamIdentifier=");
        if (!string.Equals(team, ExpectedTeamId, StringComparison.Ordinal))
        {
            _logger.Warn($"[MUP][EnsureOurTeam] Update signed by team '{team}', expected '{ExpectedTeamId}'.");
            throw new InvalidOperationException($"The update is signed by team '{team}', not by GalmeLia.");
        }
    }

    /// <summary>Extracts the single value of a key from codesign's --verbose output.</summary>
    private static string? Field(string output, string prefix)
    {
        foreach (var line in output.Split('\n'))
        {
            // The first matching line wins. Trim also drops a trailing '\r'.
            if (line.StartsWith(prefix, StringComparison.Ordinal)) return line[prefix.Length..].Trim();
        }

        return null;
    }

    private string Attach(string packagePath)
    {
        var mount = Path.Combine(Path.GetTempPath(), $"GalmeLia-dmg-{Guid.NewGuid():N}");
        Directory.CreateDirectory(mount);

        // -nobrowse keeps the volume out of Finder, -readonly stops writes to the image, and
        // -noautoopen stops a window from opening.
        var run = Run("/usr/bin/hdiutil", "attach", packagePath, "-nobrowse", "-readonly", "-noautoopen", "-mountpoint", mount);
        if (run.Code != 0)
        {
            Directory.Delete(mount, true);
            throw new InvalidOperationException("Could not open the update image: " + Summarise(run.Output));
        }

        return mount;
    }

    private void Detach(string mount)
    {
        var run = Run("/usr/bin/hdiutil", "detach", mount, "-quiet");
        // A failed detach is only logged. This runs in a finally block, and a throw here would
        // replace the exception that got us here.
        if (run.Code != 0) _logger.Warn($"[MUP][Detach] Could not detach {mount}: " + Summarise(run.Output));

        // The delete is non-recursive, so if the image is still attached it fails on a non-empty
        // folder instead of deleting the image's contents.
        try { Directory.Delete(mount, false); }
        catch (IOException ex) { _logger.Warn(ex, $"[MUP][Detach] Could not remove {mount}"); }
    }

    /// <summary>
    /// Hands the replacing to a script that waits for this process to go, then moves the bundle.
    ///
    /// The old bundle is parked rather than deleted until the copy has succeeded, so a failed
    /// copy puts the working app back in its place instead of leaving the machine with none.
    /// </summary>
    private void StartSwap(string installed, string staged)
    {
        var script = Path.Combine(Path.GetTempPath(), $"GalmeLia-swap-{Guid.NewGuid():N}.sh");
        // No BOM, so the file starts exactly with "#!".
        File.WriteAllText(script, SwapScript, new System.Text.UTF8Encoding(false));
        // Only the owner can read and execute the script, and other users get no access at all.
        File.SetUnixFileMode(script, UnixFileMode.UserRead | UnixFileMode.UserExecute);

        // ArgumentList rather than Arguments, so a path with spaces in it is still one argument.
        var info = new ProcessStartInfo
        {
            FileName = "/bin/bash",
            UseShellExecute = false,
            ArgumentList = { script, Environment.ProcessId.ToString(), staged, installed }
        };

        // The script is not waited on. It has to outlive this process, which it watches by PID.
        Process.Start(info);

        _logger.Info($"[MUP][StartSwap] Update staged at {staged}; swapping into {installed} after exit.");
    }

    private (int Code, string Output) Run(string file, params string[] arguments)
    {
        var info = new ProcessStartInfo
        {
            FileName = file,
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true
        };

        foreach (var argument in arguments) info.ArgumentList.Add(argument);

        using var process = Process.Start(info) ?? throw new InvalidOperationException($"Could not run {file}.");

        // Read both streams before waiting: a process that fills an unread pipe buffer blocks
        // and never exits, and WaitForExit would then just time out.
        Task<string> stdout = process.StandardOutput.ReadToEndAsync();
        Task<string> stderr = process.StandardError.ReadToEndAsync();

        if (!process.WaitForExit(CommandTimeout))
        {
            // The whole process tree is killed, then the method throws, so a hung tool fails the
            // update instead of stalling it.
            process.Kill(entireProcessTree: true);
            throw new TimeoutException($"{Path.GetFileName(file)} did not finish in time.");
        }

        // The output is stdout followed by stderr, not interleaved.
        return (process.ExitCode, (stdout.Result + stderr.Result).Trim());
    }

    private static string Summarise(string output)
    {
        // Blank lines are skipped. For example, "\n\nerror: x\nmore" gives "error: x".
        var lines = output.Split('\n', StringSplitOptions.RemoveEmptyEntries);
        return lines.Length == 0 ? "no output" : lines[0].Trim();
    }

    /// <summary>
    /// The script polls 300 times at 0.1 s, about 30 s. If the PID is still alive, it deletes the
    /// staged copy and leaves the installed bundle as it is. $$ makes the backup name unique for
    /// each run.
    /// </summary>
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
}
