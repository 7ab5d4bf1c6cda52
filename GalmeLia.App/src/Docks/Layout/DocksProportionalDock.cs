using Dock.Model.Mvvm.Controls;

namespace GalmeLia.App.Docks.Layout;

/// <summary>
/// DocksFactory casts CreateProportionalDock() to this type, so both must match.
/// </summary>
public sealed class DocksProportionalDock : ProportionalDock
{
}
