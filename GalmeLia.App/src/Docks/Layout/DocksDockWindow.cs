/*
 * Sealed floating-window type that this factory's CreateDockWindow returns.
 */
using Dock.Model.Mvvm.Core;

namespace GalmeLia.App.Docks.Layout;

public sealed class DocksDockWindow : DockWindow
{
}
