/*
 * Interprets an Avalonia tap by walking from its source visual up through its ancestors: OnChrome
 * reports whether the tap landed inside a Button, and TappedNode returns the data bound to the
 * enclosing TreeViewItem, or null.
 */
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.VisualTree;

namespace GalmeLia.App.Extensions
{
    public static class TapExtensions
    {
        public static bool OnChrome(this TappedEventArgs e) => e.Source is Visual visual && visual.GetSelfAndVisualAncestors().Any(v => v is Button);

        public static T TappedNode<T>(this TappedEventArgs e) where T : class
        {
            Visual visual = e.Source as Visual;

            if (visual == null)
                return null;

            TreeViewItem item = visual.GetSelfAndVisualAncestors().OfType<TreeViewItem>().FirstOrDefault();

            return item?.DataContext as T;
        }
    }
}
