/*
 * Backs a terms-acceptance window by exposing the terms text, revision, loading and error state,
 * and scroll state for binding. The terms come from the TermsInfo passed to the constructor, or
 * otherwise from the terms service through LoadAsync. CanTick is true only when not Busy and
 * ReachedEnd is set, and this class only ever resets ReachedEnd. Accepting stores the loaded
 * revision and the current UTC time in the terms settings, saves them, then raises Finished with
 * true; declining raises Finished with false.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GalmeLia.App.Legal;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GalmeLia.App.Localization;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Settings;

namespace GalmeLia.App.Windows.TermsWindows.TermsViews;

public partial class TermsViewModel : ObservableObject
{
    private readonly ITermsService _terms;
    private readonly ISettingManager _settings;
    /// <summary>
    /// Set only by Apply; while null, LoadAsync fetches and Accept returns without doing anything.
    /// </summary>
    private TermsInfo _loaded;

    [ObservableProperty]
    public partial string Text { get; set; } = "";

    [ObservableProperty]
    public partial string Revision { get; set; } = "";

    [ObservableProperty]
    public partial string Error { get; set; }

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanTick))]
    public partial bool Busy { get; set; }

    [ObservableProperty]
    public partial bool Accepted { get; set; }

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanTick))]
    public partial bool ReachedEnd { get; set; }

    [ObservableProperty]
    public partial bool Scrollable { get; set; }

    [ObservableProperty]
    public partial double ScrollProgress { get; set; }

    public bool CanTick => !Busy && ReachedEnd;

    public event Action<bool> Finished;

    public TermsViewModel() { }

    public TermsViewModel(ITermsService terms, ISettingManager settings, TermsInfo loaded)
    {
        _terms = terms;
        _settings = settings;

        if (loaded != null)
            Apply(loaded);
    }

    public async Task LoadAsync()
    {
        // Terms that are already loaded, including ones given to the constructor, are never
        // fetched again, so Retry after a success does nothing.
        if (_loaded != null)
            return;

        Busy = true;
        Error = null;
        Accepted = false;
        ReachedEnd = false;
        ScrollProgress = 0;

        try
        {
            Apply(await _terms.LoadAsync(CancellationToken.None));
        }
        catch (Exception ex)
        {
            Program.Logger.Warn(ex, $"[TVM][{nameof(LoadAsync)}] {Loc.T("Terms_LoadFailed_Title")}");
            // After a failure _loaded stays null, so Accept is ignored until a Retry succeeds.
            Error = Loc.T("Terms_LoadFailed_Body");
        }
        finally
        {
            Busy = false;
        }
    }

    private void Apply(TermsInfo terms)
    {
        _loaded = terms;
        Text = terms.Text;

        // Only the display text gets the prefix; Accept stores the raw terms.Revision.
        Revision = "Last updated: " + terms.Revision;
    }

    [RelayCommand]
    private async Task Retry()
    {
        await LoadAsync();
    }

    [RelayCommand]
    private void Accept()
    {
        if (_loaded is null)
            return;

        _settings.Settings.Terms.AcceptedRevision = _loaded.Revision;
        _settings.Settings.Terms.AcceptedAt = DateTime.UtcNow;
        _settings.Save(AppSettingType.Terms);
        Finished?.Invoke(true);
    }

    [RelayCommand]
    private void Decline()
    {
        Finished?.Invoke(false);
    }
}
