using System.Text.Json.Serialization;
using Dock.Model.Mvvm.Controls;

namespace GalmeLia.App.Windows.TennisWindows.Panels;

/// <summary>dock listing pane for the tennis trades of the event; the view
/// model is not serialized with the layout</summary>
public sealed class TennisTradesPanel : Tool
{
    /// <summary>
    /// TennisTradesView binds Model.Trades, so a null Model shows an empty list.
    /// </summary>
    [JsonIgnore]
    public TennisWindowViewModel? Model { get; set; }
}
