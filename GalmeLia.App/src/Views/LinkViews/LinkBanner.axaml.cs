/*
 * Shows a banner while the link service resolved from the app's service container is not
 * connected, and can play a disconnect sound once per outage. Attaching resolves the service,
 * starts watching, subscribes to Changed and renders, while detaching unsubscribes. Render decides
 * both visibility and sound.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Lucide.Avalonia;
using Microsoft.Extensions.DependencyInjection;
using GalmeLia.App.Audio;
using GalmeLia.App.Localization;
using GalmeLia.App.Services.Links;
using GalmeLia.Stock.Stream;

namespace GalmeLia.App.Views.LinkViews;

public partial class LinkBanner : UserControl
{
    /// <summary>
    /// Defaults to false, so the disconnect sound is opt-in.
    /// </summary>
    public static readonly StyledProperty<bool> AlertsProperty =
        AvaloniaProperty.Register<LinkBanner, bool>(nameof(Alerts), false);

    private ILinkService? _link;
    private bool _sounded;

    public bool Alerts { get => GetValue(AlertsProperty); set => SetValue(AlertsProperty, value); }

    public LinkBanner()
    {
        InitializeComponent();
        AttachedToVisualTree += (_, _) => Attach();
        DetachedFromVisualTree += (_, _) => Detach();
    }

    private void Attach()
    {
        if (Design.IsDesignMode || App.Services == null) return;
        _link = App.Services.GetService<ILinkService>();
        if (_link != null)
        {
            _link.Watch();
            // Starting as already sounded when attached during an outage means no sound plays for
            // an outage that began earlier.
            _sounded = _link.State == StockLink.Disconnected;
            _link.Changed += OnChanged;
            Render();
        }
    }

    private void Detach()
    {
        if (_link != null) { _link.Changed -= OnChanged; _link = null; }
    }

    private void OnChanged(object? sender, EventArgs e) => Render();

    private void Render()
    {
        if (_link == null) return;
        var state = _link.State;

        // Alert on transition when enabled; reset when the link returns
        if (state == StockLink.Connected) _sounded = false;
        else if (Alerts && state == StockLink.Disconnected && !_sounded)
        {
            App.Services?.GetService<ISoundService>()?.Play(AppSound.Disconnected);
            _sounded = true;
        }

        // Hidden only while Connected; Connecting shows its own text, and any other state shows
        // the down text.
        Root.IsVisible = state != StockLink.Connected;
        Message.Text = state == StockLink.Connecting ? Loc.T("Link_Connecting") : Loc.T("Link_Down");
    }
}
