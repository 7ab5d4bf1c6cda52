namespace GalmeLia.App.Audio;

/// <summary>
/// Makes no sound at all — the app's choice where <see cref="WinMmSoundPlayer"/> is not available.
/// </summary>
public sealed class SilentSoundPlayer : ISoundPlayer
{
	/// <summary>
	/// Ignores the wave and volume, so callers can play without checking the platform.
	/// </summary>
	public void Play(WaveFile wave, double volume) { }

	public void StopAll() { }
}
