using System.Collections.Concurrent;

using Avalonia.Platform;

using GalmeLia.App.Managers;
using GalmeLia.App.Settings;

namespace GalmeLia.App.Audio;

public interface ISoundService
{
    /// <summary>Hooks the app's central sound triggers to an application's balance feed.</summary>
    void Attach(IBalanceService balances);
    void Detach(IBalanceService balances);

    /// <summary>Play one of the app's sounds, subject to the sound setting and its toggle.</summary>
    void Play(AppSound sound);

    /// <summary>Play unconditionally - for the Sounds page's preview buttons.</summary>
    void Preview(AppSound sound, int volume);
}

/// <summary>
/// The single place the app makes noise. The balance trigger lives here, once, rather than
/// being duplicated into each application, and every trigger honours the same two gates:
/// the master <see cref="SoundSettings.Enabled"/> switch, and the event's own switch.
/// </summary>
public sealed class SoundService : ISoundService
{
    private readonly ISettingManager _settings;
    private readonly ISoundPlayer _player;
    private readonly NLog.ILogger _logger;
    /// <summary>
    /// Null results are cached too, so a wav that fails to load is opened and logged once, not on
    /// every play. Two first calls racing on one sound may each run the loader, but only one result
    /// is kept.
    /// </summary>
    private readonly ConcurrentDictionary<AppSound, WaveFile?> _cache = new();

    public SoundService(ISettingManager settings, NLog.ILogger logger)
    {
        _settings = settings;
        _logger = logger;
        _player = SoundPlayer.Create(logger);
    }

    /// <summary>
    /// Attaching the same feed twice subscribes twice, and each gain then plays twice. Pair every
    /// Attach with exactly one Detach.
    /// </summary>
    public void Attach(IBalanceService balances)
    {
        balances.Changed += OnBalanceChanged;
    }

    public void Detach(IBalanceService balances)
    {
        balances.Changed -= OnBalanceChanged;
    }

    private void OnBalanceChanged(object? sender, BalanceChangedEventArgs e)
    {
        // First sighting is not funds arriving; nor is anything that did not gain.
        if (e.IsFirst || !e.Gained)
            return;

        Play(AppSound.FundsIn);
    }

    public void Play(AppSound sound)
    {
        // Settings are read on every play, so a changed toggle or volume applies to the next sound
        // without re-attaching.
        SoundSettings options = _settings.Settings.Sounds;

        if (!options.Enabled)
            return;

        SoundOption option = options.For(sound);

        if (!option.Enabled)
            return;

        Emit(sound, option.Volume);
    }

    public void Preview(AppSound sound, int volume)
    {
        // Skips both gates, so a preview plays even with the master switch or the event's switch
        // off.
        Emit(sound, volume);
    }

    private void Emit(AppSound sound, int volume)
    {
        WaveFile? wave = Load(sound);

        if (wave is null)
            return;

        // Volumes are 0 to 100 and are clamped first. For example, 40 becomes 0.4, 150 becomes 1.0
        // and -5 becomes 0, which the player then ignores.
        _player.Play(wave, Math.Clamp(volume, 0, 100) / 100.0);
    }

    private WaveFile? Load(AppSound sound)
    {
        return _cache.GetOrAdd(sound, key =>
        {
            try
            {
                using Stream stream = AssetLoader.Open(new Uri(AppSounds.Asset(key)));
                return WaveFile.Parse(stream);
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, "Failed to load sound {0}", AppSounds.Of(key).File);
                return null;
            }
        });
    }
}
