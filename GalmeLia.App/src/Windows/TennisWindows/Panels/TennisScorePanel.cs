using System.Text.Json.Serialization;
using Dock.Model.Mvvm.Controls;

namespace GalmeLia.App.Windows.TennisWindows.Panels;

/// <summary>
/// dock tool panel for the per-event tennis match status; the view model is
/// not serialized with the layout
/// </summary>
public sealed class TennisScorePanel : Tool
{
    /// <summary>
    /// Null after a layout load; the score pane stays blank until it is reassigned.
    /// </summary>
    [JsonIgnore]
    public TennisWindowViewModel? Model { get; set; }
}
