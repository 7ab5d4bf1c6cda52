/*
 * Builds in code the control tree for one row of an event list and exposes it through a static
 * data template. Every element binds by property name to the row's data context, and boolean flags
 * from that context decide which icon, dot, clock or start time shows. Left-docked parts are added
 * first, then the right-docked matched and score columns, and the name last so it fills the
 * remaining width. Font sizes and brushes come from resource observables, so they follow resource
 * changes instead of being fixed at build time.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Layout;
using Avalonia.Media;
using Lucide.Avalonia;
using GalmeLia.App.Localization;
using GalmeLia.App.Notifications;
using SvgImage = Avalonia.Svg.Skia.Svg;


namespace GalmeLia.App.Windows.MainWindows.MarketsViews.BetfairMarkets;

using Dock = Avalonia.Controls.Dock;

public partial class BetfairMarketsView : UserControl, INotificationShow
{
    /// <summary>
    /// Relative SVG paths from the SvgIcon and FlagPath bindings resolve against this base, as
    /// avares resources of the app assembly.
    /// </summary>
    private static readonly Uri SvgBaseUri = new("avares://GalmeLia.App/");

    /// <summary>
    /// The factory ignores the item and its parent because every value arrives through bindings.
    /// Passing true allows rows to be recycled for other items, which works because nothing is tied
    /// to one item when the row is built.
    /// </summary>
    public static FuncDataTemplate<object> EventRowTemplate { get; } =
        new((_, _) => BuildEventRow(), true);

    private static Control BuildEventRow()
    {
        // LastChildFill gives the last added child, the name, all leftover width, so the name must
        // stay the final child added.
        var row = new DockPanel { LastChildFill = true };

        var sportIcon = new SvgImage(SvgBaseUri)
        {
            Width = 16,
            Height = 16,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(0, 0, 5, 0)
        };
        // DockPanel places left-docked children left to right in the order they are added.
        DockPanel.SetDock(sportIcon, Dock.Left);
        sportIcon.Bind(SvgImage.PathProperty, new Binding("SvgIcon"));
        // The SVG icon and the Lucide icon share one slot, and HasSvgIcon and HasIconKind choose
        // between them. If both are true, both take space.
        sportIcon.Bind(Visual.IsVisibleProperty, new Binding("HasSvgIcon"));
        row.Children.Add(sportIcon);

        var lucideIcon = new LucideIcon
        {
            Size = 15,
            StrokeWidth = 2,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(0, 0, 5, 0)
        };
        DockPanel.SetDock(lucideIcon, Dock.Left);
        lucideIcon.Bind(LucideIcon.KindProperty, new Binding("IconKind"));
        lucideIcon.Bind(Visual.IsVisibleProperty, new Binding("HasIconKind"));
        row.Children.Add(lucideIcon);

        var flag = new SvgImage(SvgBaseUri)
        {
            Width = 18,
            Height = 13,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(0, 0, 5, 0)
        };
        DockPanel.SetDock(flag, Dock.Left);
        flag.Bind(SvgImage.PathProperty, new Binding("FlagPath"));
        // The flag is shown whenever FlagPath is non-null, so no separate visibility flag is
        // needed.
        flag.Bind(Visual.IsVisibleProperty, new Binding("FlagPath") { Converter = ObjectConverters.IsNotNull });
        row.Children.Add(flag);

        var inPlayPanel = new Panel
        {
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(2, 0, 7, 0)
        };
        DockPanel.SetDock(inPlayPanel, Dock.Left);
        // Both dots sit stacked in one Panel cell. ShowInPlayDot hides the whole indicator, while
        // IsInPlay picks between the two dots.
        inPlayPanel.Bind(Visual.IsVisibleProperty, new Binding("ShowInPlayDot"));

        var liveDot = new Ellipse { Width = 7, Height = 7 };
        // GetResourceObservable pushes a new brush whenever the resource changes, for example on a
        // theme switch.
        liveDot.Bind(Shape.FillProperty, liveDot.GetResourceObservable("Ladder.GreenPos"));
        liveDot.Bind(Visual.IsVisibleProperty, new Binding("IsInPlay"));
        inPlayPanel.Children.Add(liveDot);

        var idleDot = new Ellipse { Width = 7, Height = 7, StrokeThickness = 1 };
        idleDot.Bind(Shape.StrokeProperty, idleDot.GetResourceObservable("SemiColorText3"));
        // The "!" prefix negates IsInPlay, so exactly one of the two dots is visible at a time.
        idleDot.Bind(Visual.IsVisibleProperty, new Binding("!IsInPlay"));
        inPlayPanel.Children.Add(idleDot);

        row.Children.Add(inPlayPanel);

        var clock = new TextBlock
        {
            FontWeight = FontWeight.Bold,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(0, 0, 6, 0)
        };
        DockPanel.SetDock(clock, Dock.Left);
        clock.Bind(TextBlock.TextProperty, new Binding("ClockText"));
        clock.Bind(Visual.IsVisibleProperty, new Binding("HasClock"));
        clock.Classes.Add("clock");
        // The fixed "clock" class always applies, and "stopped" is added only while IsClockStopped
        // is true.
        clock.BindClass("stopped", new Binding("IsClockStopped"), null);
        clock.Bind(TextBlock.FontSizeProperty, clock.GetResourceObservable("FontSizeSmall"));
        row.Children.Add(clock);

        var startTime = new TextBlock
        {
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(0, 0, 6, 0)
        };
        DockPanel.SetDock(startTime, Dock.Left);
        startTime.Bind(TextBlock.TextProperty, new Binding("StartTimeText"));
        startTime.Bind(Visual.IsVisibleProperty, new Binding("ShowStartTime"));
        startTime.Classes.Add("Secondary");
        startTime.BindClass("live", new Binding("IsInPlay"), null);
        startTime.Bind(TextBlock.FontSizeProperty, startTime.GetResourceObservable("FontSizeSmall"));
        row.Children.Add(startTime);

        var matched = new TextBlock
        {
            Width = 44,
            TextAlignment = TextAlignment.Right,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(6, 0, 4, 0)
        };
        // Right-docked children fill inward from the right edge in the order they are added, so
        // matched sits outermost and score sits to its left.
        DockPanel.SetDock(matched, Dock.Right);
        matched.Bind(TextBlock.TextProperty, new Binding("MatchedText"));
        // Source overrides the data context, so this indexer binding reads the localized text for
        // this key from Loc.Instance.
        matched.Bind(ToolTip.TipProperty, new Binding("[" + L.Markets_Matched + "]") { Source = Loc.Instance });
        matched.Classes.Add("Secondary");
        matched.Bind(TextBlock.FontSizeProperty, matched.GetResourceObservable("FontSizeMini"));
        row.Children.Add(matched);

        var score = new TextBlock
        {
            FontWeight = FontWeight.Bold,
            Width = 48,
            TextAlignment = TextAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(6, 0, 2, 0)
        };
        DockPanel.SetDock(score, Dock.Right);
        score.Bind(TextBlock.TextProperty, new Binding("ScoreText"));
        score.Bind(Visual.IsVisibleProperty, new Binding("HasScore"));
        score.Classes.Add("score");
        score.Bind(TextBlock.FontSizeProperty, score.GetResourceObservable("FontSizeSmall"));
        row.Children.Add(score);

        var name = new TextBlock
        {
            TextWrapping = TextWrapping.NoWrap,
            TextTrimming = TextTrimming.CharacterEllipsis,
            HorizontalAlignment = HorizontalAlignment.Left,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(2, 0, 2, 0)
        };
        // The name has no dock set and is added last, so it fills the remaining width. Long names
        // are trimmed with an ellipsis, and the tooltip shows the full text.
        name.Bind(TextBlock.TextProperty, new Binding("Name"));
        name.Bind(ToolTip.TipProperty, new Binding("Name"));
        name.BindClass("live", new Binding("IsInPlay"), null);
        // The "live" and "loading" classes are toggled independently and can both apply at once.
        name.BindClass("loading", new Binding("IsLoading"), null);
        name.Bind(TextBlock.FontSizeProperty, name.GetResourceObservable("FontSizeSmall"));
        row.Children.Add(name);

        return row;
    }
}
