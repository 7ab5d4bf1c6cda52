namespace GalmeLia.App.Audio;

/// <summary>One playable event: its sound, how the Sounds page names it, and its wav file.</summary>
public sealed class SoundEvent
{
    public required AppSound Sound { get; init; }
    public required string Title { get; init; }
    public required string Description { get; init; }
    /// <summary>
    /// File name only; AppSounds.Asset prefixes the Assets/Media folder to it.
    /// </summary>
    public required string File { get; init; }
}
