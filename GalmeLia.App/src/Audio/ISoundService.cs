using GalmeLia.App.Services.Balances;

namespace GalmeLia.App.Audio;

/// <summary>
/// Plays the themed notification sounds — the language/theme/scheme-aware
/// counterpart to the system alert sound those used to be.
/// </summary>
public interface ISoundService
{
    /// <summary>Plays a notification event's sound, if sounds are enabled. State-change
    /// notifications fire at most once per the state's lifetime; repeats are suppressed.</summary>
    void Play(AppSound sound);

    /// <summary>Plays a specific sound over the system output device at the chosen
    /// 0–10 volume, regardless of the in-app enable toggle and without consuming
    /// any one-shot latch — this is what the Settings preview buttons call.</summary>
    void Preview(AppSound sound, int volume);

    /// <summary>Subscribes to a balance service's transitions, playing the matching
    /// sound for every balance key independently. Attaching twice is a no-op.</summary>
    void Attach(IBalanceService balances);

    /// <summary>Unsubscribes from a balance service. Safe without a prior attach.</summary>
    void Detach(IBalanceService balances);
}
