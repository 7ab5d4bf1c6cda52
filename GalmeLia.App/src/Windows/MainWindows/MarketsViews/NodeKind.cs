/*
 * Lists the node kinds in the markets view: type, event, group and market.
 */
namespace GalmeLia.App.Windows.MainWindows.MarketsViews;

public enum NodeKind { Type, Event, Group, Market }
