using System.Runtime.InteropServices;

namespace GalmeLia.App.Audio;

/// <summary>
/// Plays one already-loaded wave, overlapping with anything already playing. <c>volume</c>
/// is 0 to 1 and is relative to the master volume, which the caller folds in.
/// </summary>
public interface ISoundPlayer
{
    void Play(WaveFile wave, double volume);
    void StopAll();
}

public static class SoundPlayer
{
    /// <summary>
    /// Windows plays through the native waveOut API; anywhere else (dev on a Mac) the sound
    /// silently does nothing rather than failing.
    /// </summary>
    public static ISoundPlayer Create(NLog.ILogger logger)
    {
        // This is checked once at creation. SoundService keeps whichever player comes back for its
        // whole lifetime.
        if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            return new SilentSoundPlayer();

        return new WinMmSoundPlayer(logger);
    }
}

/// <summary>
/// Accepts and drops every call, so callers need no platform checks of their own.
/// </summary>
public sealed class SilentSoundPlayer : ISoundPlayer
{
    public void Play(WaveFile wave, double volume) { }
    public void StopAll() { }
}
