using System.Text.Json.Serialization;
using Dock.Model.Mvvm.Controls;

namespace GalmeLia.App.Windows.TennisWindows.Panels;

/// <summary>
/// dock tool panel for the point-by-point log of the event; the view model
/// is not serialized with the layout
/// </summary>
public sealed class TennisPointsPanel : Tool
{
    /// <summary>
    /// Not restored from the layout JSON; the points log shows nothing until this is set.
    /// </summary>
    [JsonIgnore]
    public TennisWindowViewModel? Model { get; set; }
}
