/*
 * Checks that the ladder window's figure text boxes are wide enough to show their values. It opens
 * the three-runner market, turns one-click off on the o-blues column, and clicks its Back cell at
 * 3.5, so a draft card appears alongside the stake boxes. It then measures every visible box with
 * the figure class.
 */
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.VisualTree;
using GalmeLia.App.Windows.LadderWindows;
using GalmeLia.App.Windows.LadderWindows.LadderViews.ViewModels;
using Xunit;
using static GalmeLia.Tests.Markets.MarketKit;

namespace GalmeLia.Tests.Markets;

/// <summary>The figure boxes of the ladder window on the BetDEX stand-in's three-runner "Reds v Blues" (mk-soccer-1).</summary>
[Collection("Markets")]
public sealed class LadderFieldsTests
{
    [AvaloniaFact]
    public async Task Stake_and_draft_boxes_have_room_for_their_figures()
    {
        var window = new LadderWindow(await MarketAsync(await BetDexAsync(), "mk-soccer-1"));
        window.Show();
        var ladder = (EventLadderViewModel)window.DataContext!;
        try
        {
            // The columns arrive from the stream, so the test waits for all three before picking
            // one.
            await Until(() => ladder.Selected?.Columns.Count == 3, "the three runner columns");
            var blues = ladder.Selected!.Columns.Single(c => c.RunnerId == "o-blues");
            // With one-click off, the click stages a draft instead of sending an order, and the
            // draft's boxes are the ones measured.
            blues.OneClick = false;
            Click(window, await PointAsync(window, () => Cell(window, blues, 3.5m, "Back")));
            Assert.Single(blues.Drafts);
            // Hidden boxes are skipped, since their bounds do not reflect a laid-out width.
            Assert.All(window.GetVisualDescendants().OfType<TextBox>().Where(t => t.Classes.Contains("figure") && t.IsEffectivelyVisible),
                t => Assert.True(t.Bounds.Width >= 24, $"'{t.Text}' in a box {t.Bounds.Width} wide"));
        }
        finally
        {
            window.Close();
        }
    }
}
