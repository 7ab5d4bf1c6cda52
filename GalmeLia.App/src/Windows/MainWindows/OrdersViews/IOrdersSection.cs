/*
 * Lets the orders section show or hide its search and reload its contents.
 */
namespace GalmeLia.App.Windows.MainWindows.OrdersViews;

public interface IOrdersSection
{
	bool ShowSearch { get; set; }
	void Reload();
}
