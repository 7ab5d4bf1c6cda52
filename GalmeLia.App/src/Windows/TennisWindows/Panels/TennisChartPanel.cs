using System.Text.Json.Serialization;
using Dock.Model.Mvvm.Controls;

namespace GalmeLia.App.Windows.TennisWindows.Panels;

/// <summary>
/// dock document panel for the per-event tennis match chart; the view model
/// is not serialized with the layout
/// </summary>
public sealed class TennisChartPanel : Document
{
    /// <summary>
    /// Comes back null from a deserialized layout; the chart stays empty until this is set.
    /// </summary>
    [JsonIgnore]
    public TennisWindowViewModel? Model { get; set; }
}
