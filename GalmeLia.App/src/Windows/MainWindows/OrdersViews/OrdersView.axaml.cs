/*
 * Hosts a tabbed orders area that swaps one cached section control into Host, chosen by the Tag of
 * a checked radio button. Sections are built on first request and reused afterwards. The search
 * toggle and reload button act on whichever section is in Host, if it implements IOrdersSection.
 * While attached to the visual tree, the view listens to the portfolio service's Changed event and
 * refreshes one count badge per part.
 */
using System;
using System.Collections.Generic;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Interactivity;
using Avalonia.VisualTree;
using Microsoft.Extensions.DependencyInjection;
using GalmeLia.App.Services.Portfolio;

namespace GalmeLia.App.Windows.MainWindows.OrdersViews;

public partial class OrdersView : UserControl
{
  private readonly IPortfolioService _portfolio;
  /// <summary>
  /// Sections are cached by tag, so switching back to a tab reuses the same control and keeps its
  /// state.
  /// </summary>
  private readonly Dictionary<string, Control> _sections = new();

  public OrdersView()
  {
    InitializeComponent();
    // Runs before the design-mode return so the designer also shows a section; tag "0" falls to
    // the default arm, giving PositionsView.
    Host.Content = Section("0");
    if (Avalonia.Controls.Design.IsDesignMode)
      return;
    _portfolio = App.Services.GetRequiredService<IPortfolioService>();
  }

  protected override void OnAttachedToVisualTree(VisualTreeAttachmentEventArgs e)
  {
    base.OnAttachedToVisualTree(e);
    // In design mode no service is resolved, so badges stay untouched and nothing subscribes.
    if (_portfolio is null)
      return;
    // Matched by the unsubscribe on detach, so a re-attached view never holds the handler twice.
    _portfolio.Changed += OnPortfolioChanged;
    foreach (var part in new[]
             {
               PortfolioPart.Positions, PortfolioPart.OpenOrders, PortfolioPart.Trades
             })
      ShowCount(part);
  }

  protected override void OnDetachedFromVisualTree(VisualTreeAttachmentEventArgs e)
  {
    base.OnDetachedFromVisualTree(e);
    if (_portfolio is not null)
      _portfolio.Changed -= OnPortfolioChanged;
  }

  private void OnPortfolioChanged(object? sender, PortfolioChangedEventArgs e) => ShowCount(e.Part);

  private IOrdersSection? Active => Host?.Content as IOrdersSection;

  private void OnSectionChecked(object? sender, RoutedEventArgs e)
  {
    if (sender is not RadioButton { IsChecked: true, Tag: string tag } || Host is null)
      return;
    var section = Section(tag);
    // A newly shown section takes the current toggle state, because toggling only updates the
    // section that was active then.
    if (section is IOrdersSection orders)
      orders.ShowSearch = SearchToggle.IsChecked == true;
    Host.Content = section;
  }

  private void OnSearchToggled(object? sender, RoutedEventArgs e)
  {
    var active = Active;
    if (active is not null)
      active.ShowSearch = SearchToggle.IsChecked == true;
  }

  private void OnReload(object? sender, RoutedEventArgs e) => Active?.Reload();

  private Control Section(string tag)
  {
    if (_sections.TryGetValue(tag, out var existing))
      return existing;

    Control created = tag switch
    {
      "1" => new OpenOrdersView(),
      "2" => new HistoryView(),
      _ => new PositionsView()
    };
    _sections[tag] = created;
    return created;
  }

  private void ShowCount(PortfolioPart part)
  {
    var count = _portfolio?.Count(part) ?? 0;
    // A zero count hides the badge: 3 gives "3", 0 gives an empty string.
    var text = count > 0 ? count.ToString() : string.Empty;
    switch (part)
    {
      case PortfolioPart.OpenOrders:
        OpenCount.Text = text;
        break;
      case PortfolioPart.Trades:
        HistoryCount.Text = text;
        break;
      // Positions and any other part land here.
      default:
        PositionsCount.Text = text;
        break;
    }
  }
}
