/*
 * Main window sections with implicit values 0 to 2, so an unset section reads as Markets.
 */
namespace GalmeLia.App.Windows.MainWindows;

public enum MainSection
{
    Markets,
    Orders,
    Favourites
}
