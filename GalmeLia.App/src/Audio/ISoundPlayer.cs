namespace GalmeLia.App.Audio;

/// <summary>
/// Plays decoded waves through the platform's audio output. Implementations are
/// responsible for overlapping playback — a new sound must not cut off one that
/// is still sounding. Platform-specific: a Win32/WASAPI implementation on
/// Windows, silent no-ops on platforms without one.
/// </summary>
public interface ISoundPlayer
{
    /// <summary>Starts a wave playing and returns immediately. <paramref name="volume"/> is 0–10.</summary>
    void Play(WaveFile wave, double volume);

    /// <summary>Stops everything currently playing.</summary>
    void StopAll();
}
