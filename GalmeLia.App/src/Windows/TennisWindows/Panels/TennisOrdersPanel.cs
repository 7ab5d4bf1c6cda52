using System.Text.Json.Serialization;
using Dock.Model.Mvvm.Controls;

namespace GalmeLia.App.Windows.TennisWindows.Panels;

/// <summary>
/// dock tool panel listing the orders placed on this tennis event; the view
/// model is not serialized with the layout
/// </summary>
public sealed class TennisOrdersPanel : Tool
{
    /// <summary>
    /// Null after restoring a layout, so the orders list stays empty until this is reassigned.
    /// </summary>
    [JsonIgnore]
    public TennisWindowViewModel? Model { get; set; }
}
