namespace GalmeLia.App.Audio;

/// <summary>
/// Everything the app can play: the wav file each <see cref="AppSound"/> uses, and the
/// wording shown on the Sounds page. Adding an event is a new entry here plus its wav
/// under Assets/Media.
/// </summary>
public static class AppSounds
{
    /// <summary>
    /// Order matters. Of looks entries up by position, so each entry must sit at the index equal to
    /// its AppSound's numeric value. Reordering entries, or adding an enum value without adding its
    /// entry here, breaks that lookup.
    /// </summary>
    public static readonly SoundEvent[] All =
    [
        new()
        {
            Sound = AppSound.FundsIn,
            Title = "Funds arrived",
            Description = "Money arrived — a deposit or a trade closed in profit",
            File = "funds.wav"
        },
        new()
        {
            Sound = AppSound.OrderPlaced,
            Title = "Order placed",
            Description = "An order rests in the book",
            File = "unmatched.wav"
        },
        new()
        {
            Sound = AppSound.OrderMatched,
            Title = "Order matched",
            Description = "An order filled, in full or in part",
            File = "taken.wav"
        },
        new()
        {
            Sound = AppSound.OrderCancelled,
            Title = "Order cancelled",
            Description = "An order left the book",
            File = "delete.wav"
        },
        new()
        {
            Sound = AppSound.OrderFailed,
            Title = "Order rejected",
            Description = "The venue refused an order",
            File = "error.wav"
        },
        new()
        {
            Sound = AppSound.Disconnected,
            Title = "Connection lost",
            Description = "The venue feed dropped",
            File = "suspended.wav"
        },
        new()
        {
            Sound = AppSound.ScorePoint,
            Title = "Point or game",
            Description = "The score of a watched tennis match moved: a point or a game",
            File = "news.wav"
        },
        new()
        {
            Sound = AppSound.ScoreSet,
            Title = "Set",
            Description = "A set of a watched tennis match was won",
            File = "ding.wav"
        },
    ];

    /// <summary>
    /// There is no search here. A value past the end throws IndexOutOfRangeException, and a
    /// misplaced entry quietly returns another event's file and wording.
    /// </summary>
    public static SoundEvent Of(AppSound sound) => All[(int)sound];

    /// <summary>The avares:// address the loader opens.</summary>
    public static string Asset(AppSound sound) => "avares://GalmeLia.App/Assets/Media/" + Of(sound).File;
}
