using Dock.Model.Mvvm.Controls;

namespace GalmeLia.App.Docks.Layout;

/// <summary>
/// Splitter type returned by DocksFactory.CreateProportionalDockSplitter.
/// </summary>
public sealed class DocksSplitter : ProportionalDockSplitter
{
}
