/*
 * Button clicks in the history view are passed to the HistoryViewModel's commands, using the value
 * stored in the clicked control's Tag, and one handler opens a button's context menu. Each handler
 * returns without doing anything when the data context, sender or Tag is not the expected type.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Threading;
using GalmeLia.App.Notifications;
using GalmeLia.App.ViewModels;
using GalmeLia.Engine.Core;
using GalmeLia.Stock;

namespace GalmeLia.App.Windows.MainWindows.OrdersViews;

public partial class HistoryView : UserControl, INotificationShow, IOrdersSection
{
    #region Init

    /// <summary>
    /// Shows the button's context flyout at the button itself, so an ordinary click opens it;
    /// flyouts that are not a MenuFlyout are ignored.
    /// </summary>
    private void Button_Click(object? sender, RoutedEventArgs e)
    {
        if (sender is not Button bt)
            return;

        if (bt.ContextFlyout is not MenuFlyout ctm)
            return;

        ctm.ShowAt(bt);
    }  

    private void ButtonControlProduct_Clicked(object? sender, RoutedEventArgs e)
    {
        if (this.DataContext is not HistoryViewModel vm)
            return;

        if (sender is not Control control)
            return;

        // A null Tag fails this pattern match, but an empty string passes and reaches the command
        // unchanged.
        if (control.Tag is not string tag)
            return;

        vm.ControlProductCommand.Execute(tag);
    }   

    private void ButtonOpenItemFlyout_Clicked(object? sender, RoutedEventArgs e)
    {
        if (this.DataContext is not HistoryViewModel vm)
            return;

        if (sender is not Control control)
            return;

        if (control.Tag is not InternalOrder item)
            return;

        vm.OpenItemFlyoutCommand.Execute(item);
    }   

    private void ButtonOpenItemIten_Clicked(object? sender, RoutedEventArgs e)
    {
        if(this.DataContext is not HistoryViewModel vm)
            return;

        if (sender is not Control control)
            return;

        // This handler needs an InternalOrderIten in Tag, while the handler above needs an
        // InternalOrder, so each button must have the matching object bound.
        if (control.Tag is not InternalOrderIten item)
            return;

        vm.OpenItemItenCommand.Execute(item);
    }    


    #endregion

}
