/*
 * Builds in code the visuals for a row of column headers: a separator template, a horizontal panel
 * template for laying headers side by side, and a data template that makes one header cell per
 * item. Each cell binds to its item's Width, Title, LampBrush and IsLampVisible. Each cell also
 * carries a drag grip whose DragDelta events go to OnColumnDrag.
 */
#pragma warning disable CS1591

using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Shapes;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Interactivity;
using Avalonia.Layout;

namespace GalmeLia.App.Windows.TennisWindows.Views
{
    public partial class TennisActionsView
    {
        private static readonly IControlTemplate SeparatorTemplate = new FuncControlTemplate((_, _) =>
        {
            var border = new Border();
            // The border takes its background from the templated control, so the separator follows
            // whatever Background the host sets.
            border.Bind(Border.BackgroundProperty, new TemplateBinding(TemplatedControl.BackgroundProperty));

            var line = new Rectangle();
            line.SetValue(Layoutable.WidthProperty, 1d, BindingPriority.Template);
            line.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Right, BindingPriority.Template);
            // A resource observable keeps the fill in step if the SemiColorBorder resource
            // changes, for example on a theme switch.
            line.Bind(Shape.FillProperty, line.GetResourceObservable("SemiColorBorder"));
            border.Child = line;

            return border;
        });

        private static readonly ITemplate<Panel?> HeaderPanelTemplate = new FuncTemplate<Panel?>(() =>
        {
            var panel = new StackPanel();
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal, BindingPriority.Template);
            return panel;
        });

        private IDataTemplate CreateHeaderCellTemplate()
        {
            return new FuncDataTemplate<object>((_, _) => BuildHeaderCell());
        }

        private Control BuildHeaderCell()
        {
            var header = new Grid();
            header.Classes.Add("head");
            header.Bind(Layoutable.WidthProperty, new Binding("Width"));
            // The title and the lamp set no column, so both sit in the star column 0 and overlap
            // there. The grip alone takes the Auto column 1 at the right edge.
            header.ColumnDefinitions = new ColumnDefinitions("*,Auto");

            var title = new TextBlock();
            title.Bind(TextBlock.TextProperty, new Binding("Title"));
            header.Children.Add(title);

            var lamp = new Ellipse();
            lamp.Classes.Add("lamp");
            lamp.Bind(Shape.FillProperty, new Binding("LampBrush"));
            lamp.Bind(IsVisibleProperty, new Binding("IsLampVisible"));
            header.Children.Add(lamp);

            var grip = new Thumb();
            Grid.SetColumn(grip, 1);
            grip.Classes.Add("grip");
            // Bubble plus Direct lets the handler catch DragDelta whether the thumb raises it on
            // itself or it bubbles up from its template parts.
            grip.AddHandler(Thumb.DragDeltaEvent, OnColumnDrag, RoutingStrategies.Bubble | RoutingStrategies.Direct);
            header.Children.Add(grip);

            return header;
        }
    }
}
#pragma warning restore CS1591
