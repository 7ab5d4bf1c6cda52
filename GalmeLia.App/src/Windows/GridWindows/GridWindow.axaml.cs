/*
 * Window that hosts a grid view model for a stock market and shows in-window notifications, with
 * at most three visible at once. The market constructor builds the view model through the service
 * container and ties its lifetime to the window: it attaches when the window opens and closes when
 * the window closes. The parameterless constructor sets a data context only in design mode.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Avalonia.Controls;
using Avalonia.Controls.Notifications;
using Microsoft.Extensions.DependencyInjection;
using GalmeLia.App.Extensions;
using GalmeLia.App.Managers;
using GalmeLia.App.Windows.GridWindows.GridViews;
using GalmeLia.Stock.Markets;

namespace GalmeLia.App.Windows.GridWindows;

public partial class GridWindow : Window, INotificationShow
{
    private readonly WindowNotificationManager? _manager;
    private readonly GridViewModel _viewModel;

    public GridWindow()
    {
        _viewModel = new GridViewModel();
        
        InitializeComponent();
        
        _manager = new WindowNotificationManager(this)
        {
            MaxItems = 3
        };

        if (Design.IsDesignMode)
        {
            Design.SetDataContext(this, _viewModel);
        }
    }

    public GridWindow(StockMarket market)
    {
        InitializeComponent();
        
        this.UseThemedIcon();
        
        _manager = new WindowNotificationManager(this)
        {
            MaxItems = 3
        };

        // The container supplies the remaining constructor parameters, while the market and this
        // window are matched by type to the explicit arguments.
        _viewModel = ActivatorUtilities.CreateInstance<GridViewModel>(App.Services, market, this);
        
        DataContext = _viewModel;

        Opened += async (_, _) => await _viewModel.OnAttached();
        Closed += (_, _) => _viewModel.Close();
    }
    
    /// <summary>
    /// Shows a notification.
    /// </summary>
    public void Show(NotificationType type, string title, string message)
    {
        // Each notification expires after ten seconds and carries the Light style class.
        _manager?.Show(new Notification(title, message, expiration: TimeSpan.FromSeconds(10)), type, classes: ["Light"]);
    }
}
