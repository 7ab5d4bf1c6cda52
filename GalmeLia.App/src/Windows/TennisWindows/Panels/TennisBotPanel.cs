using System.Text.Json.Serialization;
using Dock.Model.Mvvm.Controls;

namespace GalmeLia.App.Windows.TennisWindows.Panels;

/// <summary>
/// dock tool panel for the per-event tennis strategy editor; the view model
/// is not serialized with the layout
/// </summary>
public sealed class TennisBotPanel : Tool
{
    /// <summary>
    /// Null after a layout load, so the strategy editor binds nothing until reassigned.
    /// </summary>
    [JsonIgnore]
    public TennisWindowViewModel? Model { get; set; }
}
