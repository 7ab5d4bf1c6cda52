/*
 * Dock tool panel carrying an event ladder view model.
 */
using System.Text.Json.Serialization;
using Dock.Model.Mvvm.Controls;
using GalmeLia.App.Windows.LadderWindows.LadderViews.ViewModels;

namespace GalmeLia.App.Windows.LadderWindows.Panels;

public sealed class LadderBoardPanel : Tool
{
    /// <summary>
    /// Skipped by System.Text.Json, so null after deserialization.
    /// </summary>
    [JsonIgnore]
    public EventLadderViewModel? Model { get; set; }
}
