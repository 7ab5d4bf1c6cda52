using System.Runtime.InteropServices;
using NLog;

namespace GalmeLia.App.Audio;

/// <summary>
/// Picks the sound engine of the platform — <see cref="WinMmSoundPlayer"/> on Windows,
/// <see cref="SilentSoundPlayer"/> everywhere else.
/// </summary>
public static class SoundPlayer
{
	/// <summary>
	/// Checked on each call. Outside Windows the app gets silence instead of an error.
	/// </summary>
	public static ISoundPlayer Create(ILogger logger) =>
			RuntimeInformation.IsOSPlatform(OSPlatform.Windows)
					 ? new WinMmSoundPlayer(logger)
					 : new SilentSoundPlayer();
}
