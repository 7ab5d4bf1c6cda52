/*
 * Groups filter options and shows the icon and short name of the option whose Type equals the
 * chosen value. Fill loads the options and links each back to this group. Set then updates the
 * selection flags and the displayed values.
 */
using System.Collections.ObjectModel;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;

namespace GalmeLia.App.Windows.MainWindows.MarketsViews.Filters;

public partial class FilterItems : ObservableObject
{
    public FilterItems(ObservableCollection<FilterItem> items, int selected)
    {
        Items = items;
        Fill(items, selected);
    }

    public ObservableCollection<FilterItem> Items { get; }

    [ObservableProperty] private string _icon = string.Empty;

    public void Fill(IReadOnlyList<FilterItem> items, int selected)
    {
        // When given the group's own collection, as the constructor does, the copy is skipped;
        // otherwise Clear would empty the source before it is read.
        if (Items != items)
        {
            Items.Clear();
            foreach (var item in items)
            {
                Items.Add(item);
            }
        }

        foreach (var child in Items)
        {
            child.Parent = this;
        }

        Set(selected);
    }

    [ObservableProperty] private string _name = String.Empty;

    public int Selected { get; private set; }

    public void Set(int value)
    {
        var item = Items.FirstOrDefault(x => x.Type == value);
        // An unmatched value is still stored, but Icon and Name are blanked and each option's
        // IsSelected flag is left unchanged.
        if (item == null)
        {
            Selected = value;
            Icon = string.Empty;
            Name = string.Empty;
            return;
        }

        Selected = value;
        foreach (var child in Items)
        {
            child.IsSelected = child.Type == value;
        }

        Icon = item.Icon;
        Name = item.Short;
    }
}
