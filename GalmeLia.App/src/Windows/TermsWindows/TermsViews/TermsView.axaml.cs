using System;
using Avalonia.Controls;

namespace GalmeLia.App.Windows.TermsWindows.TermsViews;

// Writes scroll progress back to the bound view-model so the host
// window can enable agreeing once the text has been scrolled to the end.
public partial class TermsView : UserControl
{
    public TermsView()
    {
        InitializeComponent();
        TextScroll.ScrollChanged += OnScrollChanged;
        TextScroll.LayoutUpdated += OnLayoutUpdated;
    }

    private void OnScrollChanged(object? sender, ScrollChangedEventArgs e) => Track();

    // Content or viewport size changes also need a re-check,
    // so LayoutUpdated is hooked as well.
    private void OnLayoutUpdated(object? sender, EventArgs e) => Track();

    private void Track()
    {
        if (DataContext is not TermsViewModel vm) return;
        // Sizes are zero before first layout and would otherwise count as fitting.
        if (TextScroll.Viewport.Height <= 0) return;

        double range = TextScroll.Extent.Height - TextScroll.Viewport.Height;
        // Text that fits within a pixel has nothing to scroll and counts as read.
        if (range <= 1)
        {
            vm.Scrollable = false;
            vm.ScrollProgress = 100;
            vm.ReachedEnd = true;
            return;
        }

        vm.Scrollable = true;
        vm.ScrollProgress = Math.Clamp(TextScroll.Offset.Y / range * 100.0, 0, 100);
        // ReachedEnd is never reset here, so scrolling back up keeps agreeing enabled; one pixel
        // of slack absorbs fractional offsets.
        if (TextScroll.Offset.Y >= range - 1) vm.ReachedEnd = true;
    }
}
