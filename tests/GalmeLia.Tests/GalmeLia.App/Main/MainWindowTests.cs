/*
 * Exercises the main window after a Polymarket login in one test. It checks that the balance hide
 * toggle flips the blur effect each way, that the pin sets Topmost, and that a close asks first
 * and stays open when answered No. It also checks that Lock returns to the connection window.
 */
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using GalmeLia.App.Themes.Controls.StayTopViews;
using Avalonia.Headless.XUnit;
using Avalonia.Interactivity;
using Avalonia.Threading;
using GalmeLia.App.Windows.Dialogs;
using GalmeLia.App.Windows.MainWindows;
using Xunit;

namespace GalmeLia.Tests.Main;

/// <summary>The main window after a login: the balance, stay on top, the close prompt and the lock back to the connection window.</summary>
[Collection(nameof(MainCollection))]
public class MainWindowTests
{
    [AvaloniaFact]
    public async Task Balance_hides_and_shows_the_pin_keeps_it_on_top_close_asks_first_and_lock_returns_to_the_connection_window()
    {
        var main = await Ui.PolymarketMain();
        var vm = Assert.IsType<MainViewModel>(main.Find<MainView>().DataContext);
        // The balance is taken as loaded once its text contains a digit.
        await Ui.Until(() => vm.Available.Any(char.IsDigit));
        var values = main.Find<StackPanel>(p => p.Name == "BalanceValues");
        Assert.Contains(values.Texts(), t => t == vm.Available);

        // The starting state is read first, so the test holds whichever way the balance begins; an
        // Effect on the panel marks it as hidden.
        var hidden = vm.BalanceHidden;
        var toggle = main.Find<Button>(b => b.Command == vm.ToggleBalanceCommand);
        toggle.Command!.Execute(null);
        Assert.Equal(!hidden, values.Effect is not null);
        toggle.Command!.Execute(null);
        Assert.Equal(hidden, values.Effect is not null);

        var pin = main.Find<StayTopView>().Find<ToggleButton>();
        // Each flip of the pin must show in Topmost.
        pin.IsChecked = !pin.IsChecked;
        Assert.Equal(pin.IsChecked, main.Topmost);
        pin.IsChecked = !pin.IsChecked;
        Assert.Equal(pin.IsChecked, main.Topmost);

        main.Close();
        // RunJobs runs the queued UI work, so the close prompt is open before it is looked for.
        Dispatcher.UIThread.RunJobs();
        var confirm = Assert.IsType<ConfirmWindow>(Assert.Single(main.OwnedWindows));
        // Clicking No must close the prompt and keep the same main window.
        confirm.Find<Button>(b => b.Name == "NoButton").RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        await Ui.Until(() => main.OwnedWindows.Count == 0);
        Assert.Same(main, Ui.Main);

        var lockButton = main.Find<Button>(b => b.Command == vm.LockCommand);
        // Lock must close the main window and show the connection window again.
        lockButton.Command!.Execute(null);
        await Ui.Until(() => Ui.Main is null);
        Assert.True(Ui.Connection().IsVisible);
        Ui.NoBindingErrors();
    }
}
