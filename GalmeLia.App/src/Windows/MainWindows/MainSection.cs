/*
 * Lists the sections of the main window: markets, orders and favourites.
 */
namespace GalmeLia.App.Windows.MainWindows;

public enum MainSection { Markets, Orders, Favourites }
