/*
 * Observable row model for the grid: it holds a fixed runner id and title, plus a replaceable
 * collection of price cells whose property raises change notifications.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.ObjectModel;

namespace GalmeLia.App.Windows.GridWindows.GridViews;

public partial class GridRowViewModel : ObservableObject
{
    [ObservableProperty]
    private ObservableCollection<PriceCellViewModel> _cells = [];

    public GridRowViewModel(string runnerId, string title)
    {
        RunnerId = runnerId;
        Title = title;
    }

    public string RunnerId { get; }
    public string Title { get; }
}
