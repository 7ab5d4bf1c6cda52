using System.Text.Json.Serialization;
using Dock.Model.Mvvm.Controls;

namespace GalmeLia.App.Windows.TennisWindows.Panels;

/// <summary>per-window action log (engine actions of this event); the view
/// model is not serialized with the layout</summary>
public sealed class TennisActionsPanel : Tool
{
    /// <summary>
    /// A layout restored from JSON brings this back null; set it again before showing.
    /// </summary>
    [JsonIgnore]
    public TennisWindowViewModel? Model { get; set; }
}
