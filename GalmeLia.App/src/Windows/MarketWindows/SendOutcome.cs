/*
 * Lists the three outcomes of a send: placed, rejected or unconfirmed, so callers can treat an
 * unconfirmed send apart from the other two.
 */
using Avalonia.Controls.Notifications;
using Avalonia.Threading;
using GalmeLia.App.Managers.Windows;
using GalmeLia.App.Notifications;
using GalmeLia.App.Services.Markets;
using GalmeLia.App.Services.Portfolio;
using GalmeLia.App.Settings;
using GalmeLia.App.Windows.MainWindows;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Prices;

namespace GalmeLia.App.Windows.MarketWindows;

public enum SendOutcome { Placed, Rejected, Unconfirmed }
