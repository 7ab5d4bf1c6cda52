/*
 * Code-behind for a user control that only loads the layout declared in its markup.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Avalonia.Controls;

namespace GalmeLia.App.Windows.GridWindows;

public partial class CellView : UserControl
{
    public CellView()
    {
        InitializeComponent();
    }
}
