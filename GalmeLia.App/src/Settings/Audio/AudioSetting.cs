using GalmeLia.App.Audio;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GalmeLia.App.Settings.Audio;

public sealed class SoundOption
{
    /// <summary>
    /// Each event starts enabled at volume 70.
    /// </summary>
    public bool Enabled { get; set; } = true;
    public int Volume { get; set; } = 70;
}

/// <summary>
/// All eight listed sounds get a default entry, so each has an option even when nothing was saved.
/// </summary>
public sealed class AudioSetting : SettingBase
{
    // Global mute kill-switch on top of the per-event flags.
    public bool Enabled { get; set; } = true;

    // Populate (not Replace) so each event's Enabled/Volume merge over the
    // defaults - toggling one event's settings can't drop another's.
    [JsonObjectCreationHandling(JsonObjectCreationHandling.Populate)]
    public Dictionary<AppSound, SoundOption> Events { get; set; } = new()
    {
        [AppSound.FundsIn] = new(),
        [AppSound.OrderPlaced] = new(),
        [AppSound.OrderMatched] = new(),
        [AppSound.OrderCancelled] = new(),
        [AppSound.OrderFailed] = new(),
        [AppSound.Disconnected] = new(),
        [AppSound.ScorePoint] = new(),
        [AppSound.ScoreSet] = new(),
    };

    public override AppSettingType Type => AppSettingType.Audio;
}
