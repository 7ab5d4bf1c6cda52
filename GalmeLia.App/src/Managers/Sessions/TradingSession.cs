/*
 * Coordinates entering and leaving trading over the stock session's current connection. Enter
 * attaches sounds to balance changes, starts the balance and portfolio services, and starts
 * SmartManager when a current stock and market manager exist. It then shows the main window. Close
 * undoes these and ends by closing the stock session, which disposes the connections.
 */
using GalmeLia.App.Audio;
using GalmeLia.App.Managers.Orders;
using GalmeLia.App.Managers.Windows;
using GalmeLia.App.Services.Balances;
using GalmeLia.App.Services.Markets;
using GalmeLia.App.Services.Portfolio;

namespace GalmeLia.App.Managers.Sessions;

public sealed class TradingSession : ITradingSession
{
    private readonly IStockSession _stockSession;
    private readonly IBalanceService _balances;
    private readonly IPortfolioService _portfolio;
    private readonly IMarketCatalog _catalog;
    private readonly ISoundService _sounds;
    private readonly IWindowManager _windows;
    private readonly SmartManager _smartManager;

    public TradingSession(IStockSession stockSession, IBalanceService balances, IPortfolioService portfolio, IMarketCatalog catalog, ISoundService sounds, IWindowManager windows, SmartManager smartManager)
    {
        _stockSession = stockSession;
        _balances = balances;
        _portfolio = portfolio;
        _catalog = catalog;
        _sounds = sounds;
        _windows = windows;
        _smartManager = smartManager;
    }

    public void Enter()
    {
        _sounds.Attach(_balances);

        _balances.Start();
        _portfolio.Start();

        var stock = _stockSession.Current;
        var markets = _stockSession.Markets;

        // Before Activate has run both are null, so SmartManager stays stopped and its order calls
        // throw.
        if (stock is not null && markets is not null)
            _smartManager.Start(stock, markets);

        _windows.ShowMain();
    }

    public void ReturnToConnection()
    {
        // Services and trading windows are shut down before the connection window is shown.
        Close();
        _windows.ReturnToConnection();
    }

    public void Close()
    {
        _sounds.Detach(_balances);
        _balances.Stop();
        _portfolio.Stop();
        _catalog.Clear();

        _windows.CloseTradingWindows();

        // Stopped before the stock session closes, so its subscription is removed before the
        // stocks are disposed.
        _smartManager.Stop();

        _stockSession.Close();
    }
}
