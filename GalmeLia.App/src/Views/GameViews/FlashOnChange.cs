namespace GalmeLia.App.Views.GameViews;

using System;
using Avalonia;
using Avalonia.Animation;
using Avalonia.Controls;
using Avalonia.Media;
using Avalonia.Styling;

/// <summary>
/// Attached behavior that pulses a TextBlock's background when its <see cref="TextBlock.Text"/> changes.
/// Apply with <c>local:FlashOnChange.Enabled="True"</c>. Driven by the <see cref="TextBlock.TextProperty"/>
/// change event, so each block reacts to the text updates it really receives. A clear field, a first
/// fill or a reset to <c>0</c> are left still — only a transition to another non-empty value flashes.
/// </summary>
public sealed class FlashOnChange : AvaloniaObject
{
    /// <summary>
    /// Defaults to false and attaches only to TextBlock, so unmarked blocks never flash.
    /// </summary>
    public static readonly AttachedProperty<bool> EnabledProperty =
        AvaloniaProperty.RegisterAttached<FlashOnChange, TextBlock, bool>("Enabled");

    /// <summary>"0" placeholder value — never flashed, so a reset shows still.</summary>
    private const string Zero = "0";

    /// <summary>Total flash duration: one highlight, decaying to transparent.</summary>
    private static readonly TimeSpan Fade = TimeSpan.FromSeconds(15);

    private static readonly Color Lit = Color.Parse("#99E3B341");

    static FlashOnChange()
    {
        // The static constructor runs once, on first use of this class, so one handler serves
        // every TextBlock in the app rather than one per block.
        TextBlock.TextProperty.Changed.AddClassHandler<TextBlock>(OnTextChanged);
    }

    public static bool GetEnabled(TextBlock element) => element.GetValue(EnabledProperty);

    public static void SetEnabled(TextBlock element, bool value) => element.SetValue(EnabledProperty, value);

    private static void OnTextChanged(TextBlock block, AvaloniaPropertyChangedEventArgs e)
    {
        // Because the handler sees every TextBlock's text changes, this opt-in check is what
        // confines flashing to blocks that set Enabled.
        if (!GetEnabled(block)) return;

        // Flash only on a transition between two non-empty values, skipping a change to "0".
        // First-fill (empty → value) and clear (value → empty) return here and stay still.
        if (e.OldValue is not string old || e.NewValue is not string text || string.IsNullOrEmpty(old) || string.IsNullOrEmpty(text) || text == Zero)
            return;

        // One highlight that starts at full strength and decays to transparent at the end.
        // FillMode.Forward keeps the final (transparent) keyframe after the run, so the block settles
        // back to its at-rest appearance instead of snapping to the animation's first-keyframe start.
        var animation = new Animation
        {
            Duration = Fade,
            FillMode = FillMode.Forward,
            Children =
            {
                new KeyFrame { Cue = new Cue(0.0), Setters = { new Setter(TextBlock.BackgroundProperty, new SolidColorBrush(Lit)) } },
                new KeyFrame { Cue = new Cue(1.0), Setters = { new Setter(TextBlock.BackgroundProperty, new SolidColorBrush(Colors.Transparent)) } }
            }
        };
        // The task is not awaited, so the handler returns at once while the fade runs for its full
        // duration.
        animation.RunAsync(block);
    }
}
