/*
 * Opens, raises and closes the program's windows: the connection and main windows, market ladders
 * and tennis views, the docks and diagnostics windows, and the settings and update dialogs.
 */
using Avalonia.Controls;
using GalmeLia.App.Notifications;
using GalmeLia.App.Updates;
using GalmeLia.App.Windows;
using GalmeLia.App.Windows.ConnectionWindows;
using GalmeLia.App.Windows.LadderWindows;
using GalmeLia.App.Windows.MainWindows;
using GalmeLia.App.Windows.MarketWindows;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Prices;

namespace GalmeLia.App.Managers.Windows;

public interface IWindowManager
{
	ConnectionWindow OpenConnection();
	void ShowMain();
	void CloseTradingWindows();
	void ReturnToConnection();
	void CloseAll();
	void OpenLadder(StockMarket market, StockLadder? ladder = null);
	void OpenTennis(StockMarket market);
	void OpenDocks();
	void OpenApiStats();
	void OpenExceptions();

	/// <summary>
	/// In WindowManager this returns the pick of the most recently activated ladder, else of any
	/// open ladder, and null when none is open.
	/// </summary>
	LadderPick LadderPick();
	/// <summary>
	/// In WindowManager this is the main window when it is visible, otherwise the connection
	/// window, which is opened if needed.
	/// </summary>
	Window DialogOwner();
	Task OpenSettings();
	Task<bool> ShowUpdate(UpdateInfo info);

	event EventHandler? ExitRequested;
}
