/*
 * Turns app events into sounds. Balance changes reach Play through OnBalanceChanged, and Play
 * applies the global audio switch and the per-event option before Emit. Preview goes straight to
 * Emit with a volume the caller supplies. Emit takes the parsed wave from a per-sound cache,
 * filled from the app's assets, and hands it to the player built in the constructor.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using NLog;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Services.Balances;
using GalmeLia.App.Settings.Audio;

namespace GalmeLia.App.Audio;

/// <summary>
/// Plays the app's sound events on the background player. A balance change
/// that adds funds (after the first refresh) plays the FundsIn event.
/// </summary>
public sealed class SoundService : ISoundService
{
    private readonly ISettingManager _settings;
    private readonly ISoundPlayer _player;
    private readonly ILogger _logger;
    /// <summary>
    /// Stores null for a sound whose asset failed to load, so the failure is logged once and later
    /// plays skip it without rereading.
    /// </summary>
    private readonly ConcurrentDictionary<AppSound, WaveFile?> _cache = new();

    public SoundService(ISettingManager settings, ILogger logger)
    {
        _settings = settings;
        _logger = logger;
        _player = SoundPlayer.Create(logger);
    }

    /// <summary>
    /// Starts listening to balance changes.
    /// </summary>
    public void Attach(IBalanceService balances)
    {
        // Each call adds another subscription, so attaching the same service twice plays the sound
        // twice for each gain.
        balances.Changed += OnBalanceChanged;
    }

    public void Detach(IBalanceService balances)
    {
        balances.Changed -= OnBalanceChanged;
    }

    private void OnBalanceChanged(object? sender, BalanceChangedEventArgs e)
    {
        // First refresh is the baseline, not funds arriving.
        if (e.IsFirst || !e.Gained)
        {
            return;
        }

        Play(AppSound.FundsIn);
    }

    public void Play(AppSound sound)
    {
        AudioSetting audio = _settings.Settings.Audio;
        if (!audio.Enabled)
        {
            return;
        }
        // A sound that is missing from the settings map counts as disabled.
        if (!audio.Events.TryGetValue(sound, out SoundOption? option) || !option.Enabled)
        {
            return;
        }

        Emit(sound, option.Volume);
    }

    public void Preview(AppSound sound, int volume)
    {
        Emit(sound, volume);
    }

    private void Emit(AppSound sound, int volume)
    {
        WaveFile? wave = Load(sound);
        if (wave == null)
        {
            return;
        }

        // Volume is a percentage: 40 becomes 0.4, and 150 is clamped to 100 and becomes 1.0.
        _player.Play(wave, Math.Clamp(volume, 0, 100) / 100.0);
    }

    private WaveFile? Load(AppSound sound)
    {
        // The static lambda gets this as state, so it creates no closure. Under a race the factory
        // may run more than once, but only one result is stored.
        return _cache.GetOrAdd(
            sound,
            static (key, state) =>
            {
                try
                {
                    using Stream stream = Avalonia.Platform.AssetLoader.Open(new Uri(AppSounds.Asset(key)));
                    return WaveFile.Parse(stream);
                }
                catch (Exception ex)
                {
                    state._logger.Warn(ex, "[SDS][Load] Failed to load sound " + AppSounds.Of(key).File);
                    return null;
                }
            },
            this);
    }
}
