using Dock.Model.Mvvm.Controls;

namespace GalmeLia.App.Docks.Layout;

/// <summary>
/// Root type returned by DocksFactory.CreateRootDock.
/// </summary>
public sealed class DocksRootDock : RootDock
{
}
