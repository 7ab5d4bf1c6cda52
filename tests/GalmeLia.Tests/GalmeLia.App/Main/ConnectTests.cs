/*
 * Drives each venue's login card in the connection window through its text boxes and view model. A
 * bad key or password must set the card's error flag and open no main window; good credentials
 * must open it. Card calls Ui.Leave, then selects a venue's tab and returns its card, and Type
 * fills a named box. Betfair without a subscription stops at a licence card, where sending a code
 * is refused. The last test stores a key in the system secret store, has a fresh card log in with
 * it, and then forgets it.
 */
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Microsoft.Extensions.DependencyInjection;
using GalmeLia.App.Secrets;
using GalmeLia.App.Windows.MainWindows.MarketsViews;
using GalmeLia.App.Windows.MainWindows.MarketsViews.BetSxMarkets;
using GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews;
using GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews.BetfairLicense;
using Xunit;
using AppHost = GalmeLia.App.App;

namespace GalmeLia.Tests.Main;

/// <summary>Logging in to each venue from its card in the connection window, against the stand-ins.</summary>
[Collection(nameof(MainCollection))]
public class ConnectTests
{
    // Any well-formed key is an account on the Polymarket stand-in.
    internal const string PolymarketKey = "0x4c0883a69102937d6231471b5dbb6204fe5129617082792ae468d01a3f362318";
    // The SX stand-in's account: its API key and the private key of its owner wallet.
    internal const string SxApiKey = "sx-standin-key";
    internal const string SxPrivateKey = "0xa96c63994b28db34f2a83f2685318bef97bf9bc0a8089260553b72727189361a";

    /// <summary>Shows the venue's tab and returns its card.</summary>
    internal static T Card<T>(string tab) where T : Control
    {
        // Checking the tab's RadioButton, found by Name, selects the venue before its card control
        // is looked up by type.
        Ui.Leave();
        var window = Ui.Connection();
        window.Find<RadioButton>(r => r.Name == tab).IsChecked = true;
        return window.Find<T>();
    }

    /// <summary>
    /// Sets the named box's Text inside the card, as typing would.
    /// </summary>
    private static void Type(Control card, string box, string text) => card.Find<TextBox>(t => t.Name == box).Text = text;

    [AvaloniaFact]
    public async Task Polymarket_refuses_a_malformed_key_and_logs_in_with_a_good_one()
    {
        var card = Card<PolymarketView>("PolymarketTab");
        var vm = Assert.IsType<PolymarketViewModel>(card.DataContext);
        // The key box is the only one found by its password mask: a PasswordChar other than the
        // default.
        var key = card.Find<TextBox>(t => t.PasswordChar != default);

        // A truncated key must be refused once a login is tried: KeyBad rises and no main window
        // opens.
        key.Text = PolymarketKey[..40];
        vm.LoginCommand.Execute(null);
        await Ui.Until(() => vm.KeyBad);
        Assert.Null(Ui.Main);

        key.Text = PolymarketKey;
        // The full key is verified as soon as it is entered, before any login. The balance text
        // must then start with digits, a point or comma, two decimals and a space.
        await Ui.Until(() => vm.Verified);
        Assert.Matches(@"^\d+[.,]\d\d ", vm.BalanceText);
        await vm.LoginCommand.ExecuteAsync(null);
        await Ui.Until(() => Ui.Main is not null);
        Ui.NoBindingErrors();
        Ui.Leave();
    }

    [AvaloniaFact]
    public async Task BetDex_refuses_a_wrong_api_key_and_logs_in_with_the_right_one()
    {
        var card = Card<BetDexView>("BetDexTab");
        var vm = Assert.IsType<BetDexViewModel>(card.DataContext);
        Type(card, "AppIdBox", "standin-app");
        Type(card, "WalletIdBox", "w-standin");

        Type(card, "ApiKeyBox", "not-the-key");
        // The login is awaited, so KeyBad can be checked at once without polling.
        await vm.LoginCommand.ExecuteAsync(null);
        Assert.True(vm.KeyBad);
        Assert.Null(Ui.Main);

        Type(card, "ApiKeyBox", "standin-api-key");
        await vm.LoginCommand.ExecuteAsync(null);
        await Ui.Until(() => Ui.Main is not null);
        Ui.NoBindingErrors();
        Ui.Leave();
    }

    [AvaloniaFact]
    public async Task SxBet_refuses_a_wrong_api_key_and_logs_in_with_the_key_pair()
    {
        var card = Card<BetSxView>("BetSxTab");
        var vm = Assert.IsType<BetSxViewModel>(card.DataContext);

        Type(card, "ApiKeyBox", "not-an-sx-key");
        // The SX card checks the API key as it is typed; no login command is needed for ApiKeyBad
        // to rise.
        await Ui.Until(() => vm.ApiKeyBad);
        Assert.Null(Ui.Main);

        Type(card, "ApiKeyBox", SxApiKey);
        Type(card, "PrivateKeyBox", SxPrivateKey);
        // Login waits until both keys are verified and the command can run.
        await Ui.Until(() => vm.Verified && vm.LoginCommand.CanExecute(null));
        await vm.LoginCommand.ExecuteAsync(null);
        await Ui.Until(() => Ui.Main is not null);
        // SX Bet's markets tree is drawn by the Markets tab itself.
        var markets = Assert.IsType<BetSxMarketsViewModel>(Ui.Main!.Find<MarketsView>().DataContext);
        // The test waits until loading ends and the filters exist before picking Tennis from them.
        await Ui.Until(() => !markets.IsLoading && markets.SportFilters is not null);
        var tennis = markets.SportFilters.Items.First(i => i.Name == "Tennis");
        // Executing the sport's SetCommand with its own Type selects Tennis; the test then waits
        // for markets to load.
        tennis.SetCommand.Execute(tennis.Type);
        await Ui.Until(() => !markets.IsLoading && markets.Markets.Count > 0);
        Ui.NoBindingErrors();
        Ui.Leave();
    }

    [AvaloniaFact]
    public async Task Betfair_without_a_subscription_stops_at_the_licence_card_which_the_server_refuses()
    {
        var card = Card<BetfairView>("BetfairTab");
        var vm = Assert.IsType<BetfairViewModel>(card.DataContext);
        Type(card, "UsernameBox", "alice");

        Type(card, "PasswordBox", "wrong-pass");
        await vm.LoginCommand.ExecuteAsync(null);
        // A wrong password sets KeyBad and opens no licence card.
        Assert.True(vm.KeyBad);
        Assert.Null(vm.License);

        Type(card, "PasswordBox", "alice-pass");
        await vm.LoginCommand.ExecuteAsync(null);
        // With the right password but no subscription, the card moves to the licence step rather
        // than the main window.
        await Ui.Until(() => vm.License is not null);
        var license = card.Find<BetfairLicenseView>();
        license.Find<TextBox>(t => t.Name == "EmailBox").Text = "alice@example.com";
        // Sending a code is refused: ErrorText fills, the code entry stays hidden and no main
        // window opens.
        await vm.License!.SendCodeCommand.ExecuteAsync(null);
        Assert.NotEmpty(vm.License.ErrorText);
        Assert.False(vm.License.ShowsCode);
        Assert.Null(Ui.Main);
        Ui.NoBindingErrors();
        // BackCommand clears License, leaving the licence step.
        vm.License.BackCommand.Execute(null);
        Assert.Null(vm.License);
    }

    [AvaloniaFact]
    public async Task A_remembered_key_is_read_back_by_the_next_card_and_forgetting_it_deletes_it()
    {
        var store = AppHost.Services.GetRequiredService<ISecretStore>();
        // Skips the test where the secret store reports it is not available.
        Assert.SkipUnless(store.IsAvailable, "no unlocked keyring (secret-tool) on this machine");
        var card = Card<PolymarketView>("PolymarketTab");
        var vm = Assert.IsType<PolymarketViewModel>(card.DataContext);
        // A key already stored is forgotten first, so the test starts from an unstored state.
        if (vm.IsStored) vm.ForgetCommand.Execute(null);
        var key = card.Find<TextBox>(t => t.PasswordChar != default);
        key.Text = PolymarketKey;
        await Ui.Until(() => vm.Verified);

        // Checking the box stores the key under "Polymarket-polymarket", and the box stops showing
        // the key itself.
        card.Find<CheckBox>().IsChecked = true;
        Assert.True(vm.IsStored);
        Assert.Equal(PolymarketKey, store.Load("Polymarket-polymarket"));
        Assert.NotEqual(PolymarketKey, key.Text);

        // The card of the next start finds the key and logs in with it.
        var next = Assert.IsType<PolymarketViewModel>(new PolymarketView().DataContext);
        // A new view builds its own view model, which finds the stored key.
        Assert.True(next.IsStored);
        await next.LoginCommand.ExecuteAsync(null);
        await Ui.Until(() => Ui.Main is not null);
        Ui.Leave();

        // The forget button is found by its bound command. Forgetting removes the store entry and
        // empties the key box.
        card.Find<Button>(b => b.Command == vm.ForgetCommand).Command!.Execute(null);
        Assert.False(vm.IsStored);
        Assert.Null(store.Load("Polymarket-polymarket"));
        Assert.Equal(string.Empty, key.Text);
        Ui.NoBindingErrors();
    }
}
