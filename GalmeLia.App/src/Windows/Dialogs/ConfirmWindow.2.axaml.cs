/*
 * Asks a yes/no question in a modal window owned by another; Show builds the dialog, makes Yes
 * close it with true and No with false, and returns that result.
 */
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Interactivity;

namespace GalmeLia.App.Windows.Dialogs;

public partial class ConfirmWindow : Window
{
    public ConfirmWindow()
    {
        InitializeComponent();
    }

    public static async Task<bool> Show(Window owner, string title, string message)
    {
        ConfirmWindow dialog = new()
        {
            Title = title,
            MessageText = { Text = message }
        };
        dialog.YesButton.Click += (_, _) => dialog.Close(true);
        dialog.NoButton.Click += (_, _) => dialog.Close(false);
        return await dialog.ShowDialog<bool>(owner);
    }
}
