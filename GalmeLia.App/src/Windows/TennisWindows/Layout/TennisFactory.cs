/*
 * Builds the docking layout for a tennis window on the Dock library's MVVM factory and ties every
 * panel it creates to one shared window view model. CreateLayout nests a horizontal main row of
 * bot tools, a vertical centre column and ladder tools, with leaf panels from CreatePanel wrapped
 * by Tools. The Create* overrides return Docks* types, which CreateLayout, Tools and Row cast back
 * to reach their setters, so those overrides and casts must change together. InitDockable passes
 * the owner view model to each tennis panel it receives.
 */
using Dock.Model.Controls;
using Dock.Model.Core;
using Dock.Model.Mvvm;
using GalmeLia.App.Docks.Layout;
using GalmeLia.App.Windows.TennisWindows.Panels;

namespace GalmeLia.App.Windows.TennisWindows.Layout
{
    public sealed class TennisFactory : Factory
    {
        /// <summary>
        /// These ids double as panel titles and are the keys CreatePanel switches on.
        /// </summary>
        public const string LadderId = "Ladder";
        public const string ScoreId = "Score";
        public const string ChartId = "Chart";
        public const string OrdersId = "Orders";
        public const string TradesId = "Trades";
        public const string PointsId = "Points";
        public const string ActionsId = "Actions";
        public const string BotId = "Bot";

        /// <summary>
        /// This single view model instance becomes the Model of every tennis panel, so all panels
        /// share its state.
        /// </summary>
        private readonly TennisWindowViewModel _owner;

        public TennisFactory(TennisWindowViewModel owner)
        {
            _owner = owner;
        }

        public override void InitDockable(IDockable dockable, IDockable owner)
        {
            // The base initialisation runs first; docks, splitters and any dockable matching no
            // case below are left without a Model.
            base.InitDockable(dockable, owner);

            switch (dockable)
            {
                case TennisLadderPanel ladder: ladder.Model = _owner; break;
                case TennisScorePanel score: score.Model = _owner; break;
                case TennisChartPanel chart: chart.Model = _owner; break;
                case TennisOrdersPanel orders: orders.Model = _owner; break;
                case TennisTradesPanel trades: trades.Model = _owner; break;
                case TennisPointsPanel points: points.Model = _owner; break;
                case TennisActionsPanel actions: actions.Model = _owner; break;
                case TennisBotPanel bot: bot.Model = _owner; break;
            }
        }

        public override IRootDock CreateRootDock()
        {
            // Each pinned side gets its own list from CreateList instead of staying unset.
            return new DocksRootDock()
            {
                LeftPinnedDockables = CreateList<IDockable>(),
                RightPinnedDockables = CreateList<IDockable>(),
                TopPinnedDockables = CreateList<IDockable>(),
                BottomPinnedDockables = CreateList<IDockable>()
            };
        }

        public override IProportionalDock CreateProportionalDock() => new DocksProportionalDock();

        public override IProportionalDockSplitter CreateProportionalDockSplitter() => new DocksSplitter();

        public override IToolDock CreateToolDock() => new DocksToolDock();

        public override IDocumentDock CreateDocumentDock() => new DocksDocumentDock();

        public override IDockWindow CreateDockWindow() => new DocksDockWindow();

        public override IRootDock CreateLayout()
        {
            // The centre column sums to 1.0: the document dock gets 1.0 - 0.10 - 0.30 = 0.60
            // between score and actions. The main row also sums to 1.0: bot 0.17 + centre 0.61 +
            // ladder 0.22.
            const double ladderProportion = 0.22;
            const double scoreProportion = 0.10;
            const double actionsProportion = 0.30;

            var bot = Tools("BotDock", 0.17, CreatePanel(BotId));
            var score = Tools("ScoreDock", scoreProportion, CreatePanel(ScoreId));
            var chart = CreatePanel(ChartId);
            var documents = (DocksDocumentDock)CreateDocumentDock();
            documents.Id = "Documents";
            documents.IsCollapsable = false;
            documents.Proportion = 1.0 - scoreProportion - actionsProportion;
            documents.VisibleDockables = CreateList(chart);
            documents.ActiveDockable = chart;
            var actions = Tools("ActionsDock", actionsProportion, CreatePanel(ActionsId));
            // Orders becomes a second tab beside Actions, while Actions stays the active one;
            // Tools has already set VisibleDockables, so the Add runs.
            actions.VisibleDockables?.Add(CreatePanel(OrdersId));

            // Splitters sit between each pair of children so neighbouring sections can be resized
            // against each other.
            var centre = (DocksProportionalDock)CreateProportionalDock();
            centre.Id = "Centre";
            centre.Orientation = Orientation.Vertical;
            centre.Proportion = 0.61;
            centre.VisibleDockables = CreateList<IDockable>(
                score,
                CreateProportionalDockSplitter(),
                documents,
                CreateProportionalDockSplitter(),
                actions);

            var ladder = Tools("LadderDock", ladderProportion, CreatePanel(LadderId));
            // Tools resets Alignment to Unset, so the ladder's Bottom alignment has to be set
            // after it returns.
            ladder.Alignment = Alignment.Bottom;

            var main = (DocksProportionalDock)CreateProportionalDock();
            main.Id = "Main";
            main.Orientation = Orientation.Horizontal;
            main.VisibleDockables = CreateList<IDockable>(
                bot,
                CreateProportionalDockSplitter(),
                centre,
                CreateProportionalDockSplitter(),
                ladder);

            // Going through the override makes the root a DocksRootDock with its pinned lists
            // already in place.
            var root = CreateRootDock();
            root.Id = "Root";
            root.VisibleDockables = CreateList<IDockable>(main);
            root.ActiveDockable = main;
            root.DefaultDockable = main;

            return root;
        }

        /// <summary>
        /// Every panel gets its id as its title. Any id not listed, for example "xyz", falls to the
        /// default arm and yields a chart panel whose Id and Title are ChartId rather than the id
        /// passed in.
        /// </summary>
        public IDockable CreatePanel(string id)
        {
            return id switch
            {
                LadderId => new TennisLadderPanel { Id = id, Title = id },
                ScoreId => new TennisScorePanel { Id = id, Title = id },
                OrdersId => new TennisOrdersPanel { Id = id, Title = id },
                TradesId => new TennisTradesPanel { Id = id, Title = id },
                PointsId => new TennisPointsPanel { Id = id, Title = id },
                ActionsId => new TennisActionsPanel { Id = id, Title = id },
                BotId => new TennisBotPanel { Id = id, Title = id },
                _ => new TennisChartPanel { Id = ChartId, Title = ChartId },
            };
        }

        /// <summary>
        /// Wraps one tool in its own tool dock, shows it as the active tab and gives the dock its
        /// share of the parent split.
        /// </summary>
        private DocksToolDock Tools(string id, double proportion, IDockable tool)
        {
            var dock = (DocksToolDock)CreateToolDock();
            dock.Id = id;
            dock.Proportion = proportion;
            dock.Alignment = Alignment.Unset;
            dock.VisibleDockables = CreateList(tool);
            dock.ActiveDockable = tool;
            return dock;
        }

        /// <summary>
        /// Builds a horizontal split of left, a splitter, then right, which uses the same
        /// child-splitter-child pattern as the main row.
        /// </summary>
        private DocksProportionalDock Row(string id, double proportion, IDockable left, IDockable right)
        {
            var dock = (DocksProportionalDock)CreateProportionalDock();
            dock.Id = id;
            dock.Orientation = Orientation.Horizontal;
            dock.Proportion = proportion;
            dock.VisibleDockables = CreateList(left, CreateProportionalDockSplitter(), right);
            return dock;
        }
    }
}
