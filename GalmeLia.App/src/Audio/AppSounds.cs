namespace GalmeLia.App.Audio;

/// <summary>
/// Every sound the app makes — one row per <see cref="AppSound"/>, with a turn on its switch of
/// its own.
/// </summary>
public static class AppSounds
{
	/// <summary>
	/// Keep rows in AppSound order: Of indexes this array by the enum value, so row n must hold the
	/// sound numbered n. A moved row returns the wrong event.
	/// </summary>
	public static readonly SoundEvent[] All =
	[
		new()
		{
			Sound = AppSound.FundsIn,
			Title = "Funds arrived",
			Description = "Money arrived — a deposit or a trade closed in profit",
			File = "funds.wav",
		},
		new()
		{
			Sound = AppSound.OrderPlaced,
			Title = "Order placed",
			Description = "An order rests in the book",
			File = "unmatched.wav",
		},
		new()
		{
			Sound = AppSound.OrderMatched,
			Title = "Order matched",
			Description = "An order filled, in full or in part",
			File = "taken.wav",
		},
		new()
		{
			Sound = AppSound.OrderCancelled,
			Title = "Order cancelled",
			Description = "An order left the book",
			File = "delete.wav",
		},

		new()
		{
			Sound = AppSound.OrderFailed,
			Title = "Order rejected",
			Description = "The venue refused an order",
			File = "error.wav",
		},
		new()
		{
			Sound = AppSound.Disconnected,
			Title = "Connection lost",
			Description = "The venue feed dropped",
			File = "suspended.wav",
		},
		new()
		{
			Sound = AppSound.ScorePoint,
			Title = "Point or game",
			Description = "The score of a watched tennis match moved: a point or a game",
			File = "news.wav",
		},
		new()
		{
			Sound = AppSound.ScoreSet,
			Title = "Set",
			Description = "A set of a watched tennis match was won",
			File = "ding.wav",
		},
	];

	/// <summary>
	/// An integer cast to AppSound past the last row throws IndexOutOfRangeException.
	/// </summary>
	public static SoundEvent Of(AppSound sound) => All[(int)sound];

	/// <summary>Asset URI of an event's tone.</summary>
	public static string Asset(AppSound sound) => $"avares://GalmeLia.App/Assets/Media/{Of(sound).File}";
}

/// <summary>The app-level notification sounds.</summary>
public enum AppSound
{
	/// <summary>
	/// Values run from 0 without gaps because they index AppSounds.All. A new member needs its row
	/// at the same position.
	/// </summary>
	FundsIn = 0,
	OrderPlaced,
	OrderMatched,
	OrderCancelled,
	OrderFailed,
	Disconnected,
	ScorePoint,
	ScoreSet,
}

/// <summary>One notification sound of the app.</summary>
public sealed class SoundEvent
{
	public required AppSound Sound { get; init; }

	public required string Title { get; init; }

	public required string Description { get; init; }

	/// <summary>The tone's file under Assets/Media.</summary>
	public required string File { get; init; }
}
