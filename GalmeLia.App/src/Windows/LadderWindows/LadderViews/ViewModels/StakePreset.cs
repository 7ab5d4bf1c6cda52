using CommunityToolkit.Mvvm.ComponentModel;

namespace GalmeLia.App.Windows.LadderWindows.LadderViews.ViewModels;

/// <summary>One stake preset button of a ladder column; lit while the column's stake equals it.</summary>
public sealed partial class StakePreset(decimal value) : ObservableObject
{
    public decimal Value { get; } = value;

    [ObservableProperty] private bool _isSelected;
}
