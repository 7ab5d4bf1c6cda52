using System.Collections.ObjectModel;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GalmeLia.App.Diagnostics;
using GalmeLia.App.Logging;

namespace GalmeLia.App.Windows.DiagnosticsWindows;

public partial class ExceptionsViewModel : ObservableObject
{
    public ObservableCollection<ExceptionEntry> Exceptions { get; } = new();
    public ObservableCollection<LogLine> Log { get; } = new();

    [ObservableProperty] private ExceptionEntry? _selected;

    [ObservableProperty] private int _tab;

    /// <summary>
    /// Starts at -1, not 0, so the first Refresh always rebuilds, even when a feed is empty and
    /// reports 0.
    /// </summary>
    private long _exceptionsShown = -1;
    private long _logShown = -1;

    /// <summary>
    /// Catch up both lists with their feeds. A list is only rebuilt when its feed has changed,
    /// with the newest entry at the top. The selection is kept if the selected entry is still
    /// in the exceptions list, otherwise the newest entry is selected.
    /// </summary>
    public void Refresh()
    {
        RefreshExceptions();
        RefreshLog();
        ExceptionFeed.Instance.MarkSeen();
    }

    private void RefreshExceptions()
    {
        var snapshot = ExceptionFeed.Instance.Snapshot();
        long latest = snapshot.Count > 0 ? snapshot[^1].Sequence : 0;
        // The count is checked too, so removals that leave the newest sequence unchanged still
        // rebuild the list.
        if (latest == _exceptionsShown && snapshot.Count == Exceptions.Count)
        {
            return; // nothing new, don't churn the list
        }
        _exceptionsShown = latest;

        // Taken before clearing so it can be restored afterwards.
        var previous = Selected;
        Exceptions.Clear();
        foreach (var entry in snapshot.Reverse())
        {
            Exceptions.Add(entry); // newest first
        }

        // Contains uses ExceptionEntry equality to decide whether the old selection survived.
        if (previous != null && Exceptions.Contains(previous))
        {
            Selected = previous;
        }
        else if (Exceptions.Count > 0)
        {
            Selected = Exceptions[0];
        }
        else
        {
            Selected = null;
        }
    }

    private void RefreshLog()
    {
        var snapshot = LogFeed.Instance.Snapshot();
        long latest = snapshot.Count > 0 ? snapshot[^1].Sequence : 0;
        if (latest == _logShown)
        {
            return; // nothing new, don't churn the list
        }
        _logShown = latest;

        Log.Clear();
        foreach (var line in snapshot.Reverse())
        {
            Log.Add(line);
        }
    }

    [RelayCommand]
    private void ClearExceptions()
    {
        ExceptionFeed.Instance.Clear();
        // After clearing, the count differs, so the list empties and the selection becomes null.
        Refresh();
    }
}
