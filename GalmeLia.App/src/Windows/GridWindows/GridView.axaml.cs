/*
 * Code-behind for a user control whose constructor only loads the layout declared in its markup.
 */
using Avalonia.Controls;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace GalmeLia.App.Windows.GridWindows;

public partial class GridView : UserControl
{
    public GridView()
    {
        InitializeComponent();
    }
}
