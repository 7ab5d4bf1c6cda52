/*
 * Builds the Dock control styles in code and appends them to the given Styles collection, one
 * CreateStyle call per style. Local helpers build the shared pieces: setter lists, a transparent
 * brush, dynamic resource lookups and selectors for tool chrome and pin items. Colours come only
 * through resource keys, so they follow whatever resources are in scope when a control resolves
 * them. Base styles come before their ":active", ":pinned", ":pointerover" or ":selected"
 * variants, so the later variant wins wherever both match the same control.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Shapes;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Avalonia.Styling;
using Dock.Avalonia.Controls;
using DockSide = Avalonia.Controls.Dock;

namespace CompiledAvaloniaXaml
{
    public partial class AccentTheme
    {
        public static void Populate(IServiceProvider serviceProvider, Styles styles)
        {
            // Adds the setters in the order given; with no setters the style carries only its
            // selector.
            static Style CreateStyle(Selector selector, params SetterBase[] setters)
            {
                var style = new Style { Selector = selector };
                foreach (var setter in setters)
                {
                    style.Add(setter);
                }
                return style;
            }

            // ARGB value with a zero alpha byte, so the brush is fully transparent. Each call
            // makes a new brush instance. Unlike a null background, a transparent one still takes
            // part in hit testing.
            static IBrush Transparent() => new ImmutableSolidColorBrush(0x00FFFFFFu);

            // A DynamicResourceExtension used as a setter value is looked up at runtime by key,
            // and it updates when the resource under that key changes.
            static object Resource(string key) => new DynamicResourceExtension(key);

            // A null previous selector means any ToolChromeControl matches, wherever it sits in
            // the tree.
            static Selector Chrome() => Selectors.OfType(null, typeof(ToolChromeControl));

            static Selector ActiveChrome() => Selectors.Class(Chrome(), ":active");

            static Selector PinItem() => Selectors.OfType(null, typeof(ToolPinItemControl));

            // Makes the splitter 6 units thick with an invisible background, so the whole strip
            // still accepts the pointer.
            styles.Add(CreateStyle(
                Selectors.OfType(null, typeof(Dock.Controls.ProportionalStackPanel.ProportionalStackPanelSplitter)),
                new Setter(Dock.Controls.ProportionalStackPanel.ProportionalStackPanelSplitter.ThicknessProperty, 6d),
                new Setter(TemplatedControl.BackgroundProperty, Transparent())));

            styles.Add(CreateStyle(
                Chrome(),
                new Setter(TemplatedControl.BorderThicknessProperty, new Thickness(0d, 0d, 0d, 0d)),
                new Setter(TemplatedControl.BorderBrushProperty, Resource("SemiColorFill2"))));

            // Template() reaches into the chrome's control template. Top-only rounding and a zero
            // bottom border let the header join the content, whose bottom-only rounding is set a
            // few styles below.
            styles.Add(CreateStyle(
                Selectors.Name(Selectors.OfType(Selectors.Template(Chrome()), typeof(Border)), "PART_Border"),
                new Setter(Border.CornerRadiusProperty, new CornerRadius(4d, 4d, 0d, 0d)),
                new Setter(Border.BorderThicknessProperty, new Thickness(1d, 1d, 1d, 0d)),
                new Setter(Border.BackgroundProperty, Resource("Docks.HeaderBackground"))));

            styles.Add(CreateStyle(
                Selectors.Name(Selectors.OfType(Selectors.Template(Chrome()), typeof(Grid)), "PART_Grip"),
                new Setter(Panel.BackgroundProperty, Transparent())));

            // Repeats the transparent grip for active chrome, which keeps it transparent in that
            // state as well.
            styles.Add(CreateStyle(
                Selectors.Name(Selectors.OfType(Selectors.Template(ActiveChrome()), typeof(Grid)), "PART_Grip"),
                new Setter(Panel.BackgroundProperty, Transparent())));

            styles.Add(CreateStyle(
                Selectors.Name(Selectors.OfType(Selectors.Template(Chrome()), typeof(Dock.Controls.DeferredContentControl.DeferredContentPresenter)), "PART_ContentPresenter"),
                new Setter(ContentPresenter.CornerRadiusProperty, new CornerRadius(0d, 0d, 4d, 4d))));

            // A fixed 18 by 18 size minus 4 padding per side leaves a 10 by 10 area for the icon.
            // The zero minimums stop a larger theme minimum from overriding the fixed size.
            styles.Add(CreateStyle(
                Selectors.OfType(Selectors.Template(Chrome()), typeof(Button)),
                new Setter(Layoutable.MinHeightProperty, 0d),
                new Setter(Layoutable.MinWidthProperty, 0d),
                new Setter(Layoutable.WidthProperty, 18d),
                new Setter(Layoutable.HeightProperty, 18d),
                new Setter(TemplatedControl.PaddingProperty, new Thickness(4d, 4d, 4d, 4d)),
                new Setter(TemplatedControl.CornerRadiusProperty, new CornerRadius(3d, 3d, 3d, 3d))));

            // Chrome icons are drawn as outlines only: no fill, a 1-unit stroke, scaled uniformly
            // to fit the button.
            styles.Add(CreateStyle(
                Selectors.OfType(Selectors.Template(Chrome()), typeof(Path)),
                new Setter(Shape.StretchProperty, Stretch.Uniform),
                new Setter(Shape.FillProperty, null),
                new Setter(Shape.StrokeProperty, Resource("SemiColorText2")),
                new Setter(Shape.StrokeThicknessProperty, 1d)));

            // For active chrome only the stroke colour changes; thickness and stretch carry over
            // from the base path style.
            styles.Add(CreateStyle(
                Selectors.OfType(Selectors.Template(ActiveChrome()), typeof(Path)),
                new Setter(Shape.FillProperty, null),
                new Setter(Shape.StrokeProperty, Resource("SemiColorText0"))));

            // Clearing the flyout, hiding the menu button and nulling the three context menus
            // below removes those menus from tools, tabs and pin items.
            styles.Add(CreateStyle(
                Chrome(),
                new Setter(ToolChromeControl.ToolFlyoutProperty, null)));

            styles.Add(CreateStyle(
                Selectors.Name(Selectors.OfType(Selectors.Template(Chrome()), typeof(Button)), "PART_MenuButton"),
                new Setter(Visual.IsVisibleProperty, false)));

            styles.Add(CreateStyle(
                Selectors.OfType(null, typeof(ToolTabStripItem)),
                new Setter(ToolTabStripItem.TabContextMenuProperty, null)));

            styles.Add(CreateStyle(
                Selectors.OfType(null, typeof(DocumentTabStripItem)),
                new Setter(DocumentTabStripItem.DocumentContextMenuProperty, null)));

            styles.Add(CreateStyle(
                PinItem(),
                new Setter(ToolPinItemControl.PinContextMenuProperty, null)));

            // Same button as the 18 by 18 style, which still sets its height. 22 minus 6+6 gives a
            // 10-wide area, and 18 minus 5+5 gives 8 high.
            styles.Add(CreateStyle(
                Selectors.Name(Selectors.OfType(Selectors.Template(Chrome()), typeof(Button)), "PART_PinButton"),
                new Setter(Layoutable.WidthProperty, 22d),
                new Setter(TemplatedControl.PaddingProperty, new Thickness(6d, 5d, 6d, 5d))));

            // The pin icon is filled as well as stroked; this style comes after the general path
            // style, so its fill wins.
            styles.Add(CreateStyle(
                Selectors.Name(Selectors.OfType(Selectors.Template(Chrome()), typeof(Path)), "PART_PinPath"),
                new Setter(Shape.FillProperty, Resource("SemiColorText2")),
                new Setter(Shape.StrokeThicknessProperty, 0.75d)));

            styles.Add(CreateStyle(
                Selectors.Name(Selectors.OfType(Selectors.Template(ActiveChrome()), typeof(Path)), "PART_PinPath"),
                new Setter(Shape.FillProperty, Resource("SemiColorText0"))));

            // Added after the active fill, so a chrome that is both active and pinned shows the
            // pin icon unfilled.
            styles.Add(CreateStyle(
                Selectors.Name(Selectors.OfType(Selectors.Template(Selectors.Class(Chrome(), ":pinned")), typeof(Path)), "PART_PinPath"),
                new Setter(Shape.FillProperty, null)));

            styles.Add(CreateStyle(
                ActiveChrome(),
                new Setter(TemplatedControl.BorderBrushProperty, Resource("Accent.Ramp4"))));

            // All four sides are bordered, but the top-left corner is square so the selected tab
            // can meet it. The -1 top margin pulls the border up by one unit so it overlaps the
            // tab strip's bottom line.
            styles.Add(CreateStyle(
                Selectors.Name(Selectors.OfType(Selectors.Template(Selectors.OfType(null, typeof(DocumentControl))), typeof(Border)), "PART_Border"),
                new Setter(Border.BorderBrushProperty, Resource("SemiColorFill2")),
                new Setter(Border.BorderThicknessProperty, new Thickness(1d, 1d, 1d, 1d)),
                new Setter(Border.CornerRadiusProperty, new CornerRadius(0d, 4d, 4d, 4d)),
                new Setter(Layoutable.MarginProperty, new Thickness(0d, -1d, 0d, 0d)),
                new Setter(Border.BackgroundProperty, Resource("WindowDefaultBackground"))));

            styles.Add(CreateStyle(
                Selectors.Name(Selectors.OfType(Selectors.Template(Selectors.Class(Selectors.OfType(null, typeof(DocumentControl)), ":active")), typeof(Border)), "PART_Border"),
                new Setter(Border.BorderBrushProperty, Resource("Accent.Ramp4"))));

            // A ZIndex of 1 draws the tab strip above the overlapping document border, so the
            // selected tab covers that shared line.
            styles.Add(CreateStyle(
                Selectors.Name(Selectors.OfType(Selectors.Template(Selectors.OfType(null, typeof(DocumentControl))), typeof(DocumentTabStrip)), "PART_TabStrip"),
                new Setter(Visual.ZIndexProperty, 1),
                new Setter(TemplatedControl.BackgroundProperty, Transparent())));

            // Tool content gets side borders only; the top is left to the chrome header above it.
            styles.Add(CreateStyle(
                Selectors.Name(Selectors.OfType(Selectors.Template(Selectors.OfType(null, typeof(ToolControl))), typeof(Border)), "PART_Border"),
                new Setter(Border.BackgroundProperty, Resource("WindowDefaultBackground")),
                new Setter(Border.BorderBrushProperty, Resource("SemiColorFill2")),
                new Setter(Border.BorderThicknessProperty, new Thickness(1d, 0d, 1d, 0d))));

            // Descendant(ActiveChrome()) matches a ToolControl anywhere inside an active chrome,
            // so the accent border follows the focused tool.
            styles.Add(CreateStyle(
                Selectors.Name(Selectors.OfType(Selectors.Template(Selectors.OfType(Selectors.Descendant(ActiveChrome()), typeof(ToolControl))), typeof(Border)), "PART_Border"),
                new Setter(Border.BorderBrushProperty, Resource("Accent.Ramp4"))));

            // The left and right fill borders of the tool tab strip take the neutral colour, and
            // the accent inside active chrome.
            styles.Add(CreateStyle(
                Selectors.Name(Selectors.OfType(Selectors.Template(Selectors.OfType(null, typeof(ToolTabStrip))), typeof(Border)), "PART_BorderLeftFill"),
                new Setter(Border.BorderBrushProperty, Resource("SemiColorFill2"))));

            styles.Add(CreateStyle(
                Selectors.Name(Selectors.OfType(Selectors.Template(Selectors.OfType(Selectors.Descendant(ActiveChrome()), typeof(ToolTabStrip))), typeof(Border)), "PART_BorderLeftFill"),
                new Setter(Border.BorderBrushProperty, Resource("Accent.Ramp4"))));

            styles.Add(CreateStyle(
                Selectors.Name(Selectors.OfType(Selectors.Template(Selectors.OfType(null, typeof(ToolTabStrip))), typeof(Border)), "PART_BorderRightFill"),
                new Setter(Border.BorderBrushProperty, Resource("SemiColorFill2"))));

            styles.Add(CreateStyle(
                Selectors.Name(Selectors.OfType(Selectors.Template(Selectors.OfType(Selectors.Descendant(ActiveChrome()), typeof(ToolTabStrip))), typeof(Border)), "PART_BorderRightFill"),
                new Setter(Border.BorderBrushProperty, Resource("Accent.Ramp4"))));

            // A selected tool tab has no top border and rounded bottom corners, so it opens upward
            // into the content above it.
            styles.Add(CreateStyle(
                Selectors.Class(Selectors.OfType(null, typeof(ToolTabStripItem)), ":selected"),
                new Setter(TemplatedControl.BackgroundProperty, Resource("WindowDefaultBackground")),
                new Setter(TemplatedControl.BorderBrushProperty, Resource("SemiColorFill2")),
                new Setter(TemplatedControl.BorderThicknessProperty, new Thickness(1d, 0d, 1d, 1d)),
                new Setter(TemplatedControl.CornerRadiusProperty, new CornerRadius(0d, 0d, 4d, 4d))));

            styles.Add(CreateStyle(
                Selectors.Class(Selectors.OfType(Selectors.Descendant(ActiveChrome()), typeof(ToolTabStripItem)), ":selected"),
                new Setter(TemplatedControl.BorderBrushProperty, Resource("Accent.Ramp4"))));

            // Unselected document tabs keep a 1-unit transparent border, so selecting one changes
            // only the colour and not the layout. The right margin leaves a 2-unit gap between
            // tabs.
            styles.Add(CreateStyle(
                Selectors.OfType(null, typeof(DocumentTabStripItem)),
                new Setter(TemplatedControl.CornerRadiusProperty, new CornerRadius(4d, 4d, 0d, 0d)),
                new Setter(TemplatedControl.BorderThicknessProperty, new Thickness(1d, 1d, 1d, 0d)),
                new Setter(TemplatedControl.BorderBrushProperty, Transparent()),
                new Setter(Layoutable.MarginProperty, new Thickness(0d, 0d, 2d, 0d))));

            // Any button nested inside a document tab may shrink below the theme's minimum size.
            styles.Add(CreateStyle(
                Selectors.OfType(Selectors.Descendant(Selectors.OfType(null, typeof(DocumentTabStripItem))), typeof(Button)),
                new Setter(Layoutable.MinHeightProperty, 0d),
                new Setter(Layoutable.MinWidthProperty, 0d)));

            styles.Add(CreateStyle(
                Selectors.Class(Selectors.OfType(null, typeof(DocumentTabStripItem)), ":selected"),
                new Setter(TemplatedControl.BackgroundProperty, Resource("Docks.HeaderBackground")),
                new Setter(TemplatedControl.BorderBrushProperty, Resource("SemiColorFill2")),
                new Setter(TemplatedControl.ForegroundProperty, Resource("SemiColorText1"))));

            // Both classes must be present: a selected tab in the active document gets the accent
            // border and the strongest text colour, while a selected tab elsewhere keeps the
            // neutral look above.
            styles.Add(CreateStyle(
                Selectors.Class(Selectors.Class(Selectors.OfType(null, typeof(DocumentTabStripItem)), ":active"), ":selected"),
                new Setter(TemplatedControl.BackgroundProperty, Resource("Docks.HeaderBackground")),
                new Setter(TemplatedControl.BorderBrushProperty, Resource("Accent.Ramp4")),
                new Setter(TemplatedControl.ForegroundProperty, Resource("SemiColorText0"))));

            // Pin items show a 3-unit stripe on top and keep 10 units of space on the right.
            styles.Add(CreateStyle(
                Selectors.OfType(Selectors.Template(PinItem()), typeof(Border)),
                new Setter(Layoutable.MarginProperty, new Thickness(0d, 0d, 10d, 0d)),
                new Setter(Border.BorderThicknessProperty, new Thickness(0d, 3d, 0d, 0d)),
                new Setter(Border.BorderBrushProperty, Resource("SemiColorText3"))));

            // PropertyEquals matches a ToolPinnedControl whose DockPanel.Dock is Bottom; pin items
            // inside it move the stripe to the bottom edge. The cast picks the AvaloniaProperty
            // overload.
            styles.Add(CreateStyle(
                Selectors.OfType(Selectors.Template(Selectors.OfType(Selectors.Descendant(Selectors.PropertyEquals(Selectors.OfType(null, typeof(ToolPinnedControl)), (AvaloniaProperty)DockPanel.DockProperty, DockSide.Bottom)), typeof(ToolPinItemControl))), typeof(Border)),
                new Setter(Border.BorderThicknessProperty, new Thickness(0d, 0d, 0d, 3d))));

            styles.Add(CreateStyle(
                Selectors.OfType(Selectors.Template(Selectors.Class(PinItem(), ":pointerover")), typeof(Border)),
                new Setter(Border.BorderBrushProperty, Resource("SemiColorText1"))));

            // A single transform instance is shared by every matching control. Its angle is stored
            // at Template priority.
            var rotation = new RotateTransform();
            rotation.SetValue(RotateTransform.AngleProperty, 90d, BindingPriority.Template);
            // Pin items docked on the right are turned 90 degrees. Because the transform is
            // applied during layout, the turned item also takes vertical space instead of just
            // being drawn rotated.
            styles.Add(CreateStyle(
                Selectors.Name(Selectors.OfType(Selectors.Template(Selectors.OfType(Selectors.Descendant(Selectors.PropertyEquals(Selectors.OfType(null, typeof(ToolPinnedControl)), (AvaloniaProperty)DockPanel.DockProperty, DockSide.Right)), typeof(ToolPinItemControl))), typeof(LayoutTransformControl)), "PART_LayoutTransformControl"),
                new Setter(LayoutTransformControl.LayoutTransformProperty, rotation)));

            // 2 units left and right, 3 on top and 2 at the bottom; the zero minimums let the
            // button shrink to its content.
            styles.Add(CreateStyle(
                Selectors.OfType(Selectors.Template(PinItem()), typeof(Button)),
                new Setter(Layoutable.MinHeightProperty, 0d),
                new Setter(Layoutable.MinWidthProperty, 0d),
                new Setter(TemplatedControl.PaddingProperty, new Thickness(2d, 3d, 2d, 2d))));

            // Nested Template() selectors go into the button's own template inside the pin item's
            // template. Keeping the presenter transparent on hover and press removes the usual
            // button highlight.
            styles.Add(CreateStyle(
                Selectors.OfType(Selectors.Template(Selectors.Class(Selectors.OfType(Selectors.Template(PinItem()), typeof(Button)), ":pointerover")), typeof(ContentPresenter)),
                new Setter(ContentPresenter.BackgroundProperty, Transparent())));

            styles.Add(CreateStyle(
                Selectors.OfType(Selectors.Template(Selectors.Class(Selectors.OfType(Selectors.Template(PinItem()), typeof(Button)), ":pressed")), typeof(ContentPresenter)),
                new Setter(ContentPresenter.BackgroundProperty, Transparent())));

            // Pin labels use normal weight and a muted colour.
            styles.Add(CreateStyle(
                Selectors.OfType(Selectors.Template(PinItem()), typeof(TextBlock)),
                new Setter(TextBlock.FontWeightProperty, FontWeight.Normal),
                new Setter(TextBlock.ForegroundProperty, Resource("SemiColorText2"))));

            // Hovering a pin item switches its label to the strongest text colour.
            styles.Add(CreateStyle(
                Selectors.OfType(Selectors.Template(Selectors.Class(PinItem(), ":pointerover")), typeof(TextBlock)),
                new Setter(TextBlock.ForegroundProperty, Resource("SemiColorText0"))));
        }
    }
}
