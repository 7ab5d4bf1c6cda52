namespace GalmeLia.App.Windows.LadderWindows.LadderViews.Views;

using Avalonia.Controls;
using Avalonia.Interactivity;
using ViewModels;

/// <summary>
///     View for the title strip of a runner column
/// </summary>
public partial class RunnerTitleView : UserControl
{
    #region Constructors

    /// <summary>
    /// Host inside an ItemsControl whose DataContext is LadderViewModel, or the pause and
    /// bring-back buttons lose their commands.
    /// </summary>
    public RunnerTitleView()
    {
        InitializeComponent();
    }

    #endregion
}
