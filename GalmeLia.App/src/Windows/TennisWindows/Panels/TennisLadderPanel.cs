using System.Text.Json.Serialization;
using Dock.Model.Mvvm.Controls;

namespace GalmeLia.App.Windows.TennisWindows.Panels;

/// <summary>dock tool panel for the live market ladder of the per-event
/// tennis workspace; the view model is not serialized with the layout</summary>
public sealed class TennisLadderPanel : Tool
{
    /// <summary>
    /// Left null by layout deserialization; ladder bindings through it resolve to nothing until
    /// set.
    /// </summary>
    [JsonIgnore]
    public TennisWindowViewModel? Model { get; set; }
}
