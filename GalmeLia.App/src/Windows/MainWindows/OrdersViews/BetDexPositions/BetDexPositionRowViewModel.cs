/*
 * Keeps a position row's sport artwork and exposure list current: SetSport takes picture and icon
 * from BetDexSportIcon, and SetExposures derives Win and Lose, then replaces shown exposures only
 * when titles or amounts differ.
 */
using SyvoBex.Stock.Account;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;

namespace GalmeLia.App.Windows.MainWindows.OrdersViews.BetDexPositions
{
    public sealed partial class BetDexPositionRowViewModel : PositionRowViewModel
    {
        /// <summary>
        /// Setting this also notifies HasSportPicture, which tests it for null.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(HasSportPicture))]
        private string? _sportPicture;

        [ObservableProperty]
        private string _sportIcon = "CircleDot";

        public bool HasSportPicture => SportPicture is not null;

        public ObservableCollection<BetDexExposureRow> Exposures { get; } = [];

        public void SetSport(string? sportId, string? sportName)
        {
            var (picture, icon) = BetDexSportIcon.Resolve(sportId, sportName);
            SportPicture = picture;
            SportIcon = icon;
        }

        public void SetExposures(System.Collections.Generic.IReadOnlyList<BetDexExposure> exposures)
        {
            var materialised = exposures
                .Select(e => new BetDexExposureRow { Title = e.Title, Amount = e.Amount })
                .ToList();

            // The row's own outcome is what it wins; the worst of the others is what it loses.
            Win = exposures.Where(e => e.RunnerId == RunnerId).Sum(e => e.Amount);
            // DefaultIfEmpty gives Min one default value when no other runners exist; for others
            // at -5 and -12, Lose is -12.
            Lose = exposures.Where(e => e.RunnerId != RunnerId).Select(e => e.Amount).DefaultIfEmpty().Min();

            // The order-sensitive comparison skips the rebuild when nothing changed, so the
            // collection raises no Clear and Add notifications.
            if (materialised
                .Select(r => (r.Title, r.Amount))
                .SequenceEqual(Exposures.Select(r => (r.Title, r.Amount))))
                return;

            Exposures.Clear();
            foreach (var row in materialised)
                Exposures.Add(row);
        }
    }
}
