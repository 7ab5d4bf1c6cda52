/*
 * Gates the session on terms acceptance. Gate loads the current terms and returns true at once
 * when the stored accepted revision matches them. Otherwise, or when loading fails, AskAsync shows
 * a modal TermsWindow. That window's view model loads its content once the window opens and
 * reports the user's choice through a task.
 */
using Avalonia.Controls;
using GalmeLia.App.Legal;
using GalmeLia.App.Localization;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Windows.TermsWindows.TermsViews;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace GalmeLia.App.Windows.TermsWindows
{
    public partial class TermsWindow : Window
    {
        private readonly TermsViewModel _model;
        /// <summary>
        /// Builds a view model with no services. AskAsync uses the three-argument constructor
        /// instead.
        /// </summary>
        public TermsWindow()
        {
            InitializeComponent();
            _model = new TermsViewModel();
            DataContext = _model;
        }
        public TermsWindow(ITermsService terms, ISettingManager settings, TermsInfo? loaded)
        {
            InitializeComponent();
            _model = new TermsViewModel(terms, settings, loaded);
            DataContext = _model;
        }
        /// <summary>
        /// Start-of-session terms gate: passes straight through when the
        /// accepted revision matches the current terms, otherwise asks the
        /// user to accept them.
        /// </summary>
        public static async Task<bool> Gate(ITermsService terms, ISettingManager settings, Window owner)
        {
            TermsInfo? loaded = null;
            try
            {
                loaded = await terms.LoadAsync(CancellationToken.None);

                if (settings.Settings.Terms.AcceptedRevision == loaded.Revision)
                    return true;
            }
            catch (Exception loadError)
            {
                NLog.LogManager.GetCurrentClassLogger().Warn(loadError, "[TRW][Load] Terms could not be loaded");
                // This also discards terms that did load if the revision check after them throws,
                // so the window receives null after any failure in this block.
                loaded = null;
            }

            return await AskAsync(terms, settings, loaded, owner);
        }
        private static Task<bool> AskAsync(ITermsService terms, ISettingManager settings, TermsInfo? loaded, Window owner)
        {
            var window = new TermsWindow(terms, settings, loaded);
            var answer = new TaskCompletionSource<bool>();
            // Finished and Closed both complete the same source, and TrySetResult lets only the
            // first one win. Closing the window here after an accept therefore does not overwrite
            // true with false.
            window._model.Finished += accepted =>
            {
                answer.TrySetResult(accepted);
                window.Close();
            };
            // Covers the window being closed without an answer, which counts as a refusal.
            window.Closed += (_, _) => answer.TrySetResult(false);
            // Terms content is loaded only once the window is shown, not in the constructor.
            window.Opened += async (_, _) => await window._model.LoadAsync();
            // ShowDialog is not awaited here. The caller awaits answer.Task, which completes from
            // Finished or Closed.
            window.ShowDialog(owner);
            return answer.Task;
        }
    }
}
