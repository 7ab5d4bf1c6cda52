/*
 * Holds one selectable filter option. Its Set command parses the parameter as an integer, has the
 * parent group mark the matching option selected, then runs the apply callback and then the reload
 * callback.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace GalmeLia.App.Windows.MainWindows.MarketsViews.Filters;

public partial class FilterItem(Action<int> apply, Action reload, int type, string name, string icon, string shortName = null) : ObservableObject
{
    private readonly Action<int> _apply = apply;
    private readonly Action _reload = reload;

    public FilterItems Parent { get; set; }

    [ObservableProperty] private int _type = type;

    [ObservableProperty] private string _name = name;
    /// <summary>
    /// Falls back to the full name when no short name is given; for example, a null shortName with
    /// name "Price" gives Short "Price".
    /// </summary>
    public string Short { get; } = string.IsNullOrEmpty(shortName) ? name : shortName;
    [ObservableProperty] private string _icon = icon;

    [ObservableProperty] private bool _isSelected;

    [RelayCommand]
    public void Set(object parameter)
    {
        if (!int.TryParse(parameter.ToString(), out var value)) return;
        Parent?.Set(value);
        _apply.Invoke(value);
        _reload.Invoke();
    }
}
