using Avalonia;
using Avalonia.Controls;

namespace GalmeLia.App.Views.GameViews;

/// <summary>Shows a <see cref="GameBoardModel"/>; <see cref="HeaderExtra"/> adds the host's controls beside the period.</summary>
public partial class GameBoardView : UserControl
{
    public static readonly StyledProperty<object?> HeaderExtraProperty =
        AvaloniaProperty.Register<GameBoardView, object?>(nameof(HeaderExtra));

    public GameBoardView()
    {
        InitializeComponent();
    }

    public object? HeaderExtra
    {
        get => GetValue(HeaderExtraProperty);
        set => SetValue(HeaderExtraProperty, value);
    }
}
