/*
 * Shows a modal yes/no dialog over an owner window and returns the user's choice as a Task<bool>:
 * true for Yes, false for No.
 */
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Interactivity;

namespace GalmeLia.App.Windows.Dialogs;

public partial class ConfirmWindow : Window
{
    public ConfirmWindow()
    {
        this.InitializeComponent();
    }

    public static async Task<bool> Show(Window owner, string title, string message)
    {
        var dialog = new ConfirmWindow();
        dialog.Title = title;
        dialog.MessageText.Text = message;

        dialog.YesButton.Click += (_, _) => dialog.Close(true);
        dialog.NoButton.Click += (_, _) => dialog.Close(false);

        // Each button closes the dialog with its bool as the result.
        return await dialog.ShowDialog<bool>(owner);
    }
}
