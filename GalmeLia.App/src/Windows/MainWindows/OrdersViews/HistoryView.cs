/*
 * Builds in code the visual tree for one runner entry of the order history: a separator, a header
 * row with an expand toggle, names, a count, win and lose pills and an open button, then a
 * collapsible trade table with back, lay and overall totals. Every changing value comes through
 * compiled bindings whose property descriptors are supplied by XamlIlHelpers. Most bindings read
 * the item's data context, labels and tooltips read Loc.Instance, and the two buttons reach the
 * enclosing UserControl's HistoryViewModel for their commands. The single descriptor vhf drives
 * the toggle's "expanded" class, which arrow is shown and whether the table is visible, so one
 * value switches the whole entry between collapsed and expanded. Build_7 produces each trade row.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Data.Core;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings;
using Avalonia.Media;
using CompiledAvaloniaXaml;
using GalmeLia.App.Localization;
using GalmeLia.App.Notifications;

namespace GalmeLia.App.Windows.MainWindows.OrdersViews;

public partial class HistoryView : UserControl, INotificationShow, IOrdersSection
{
    private partial class XamlClosure_23
    {
        /// <summary>
        /// Every call creates new controls and new binding objects and returns a new root
        /// StackPanel, so no control is shared between two built entries.
        /// </summary>
        public static object Build_6(IServiceProvider serviceProvider)
        {
            // The owning HistoryView is needed only to attach its instance handler for double-taps
            // on the runner row; all other wiring goes through bindings.
            HistoryView view = CreateContext(serviceProvider).RootObject;
            var root = new StackPanel();

            // Separator between runners
            var separator = new Border { Classes = { "historySeparator" } };
            // BindNot negates the value, so the separator shows only when vhc is false.
            separator.Bind(Visual.IsVisibleProperty, BindNot(XamlIlHelpers.vhc()));
            root.Children.Add(separator);

            // Runner header row
            var runner = new Grid
            {
                Classes = { "historyRunner" },
                ColumnDefinitions = new ColumnDefinitions("Auto,*,Auto,Auto,Auto,Auto")
            };
            // Registering for both Direct and Bubble makes the handler run when the grid itself is
            // the source and also when the event bubbles up from its children, such as the names,
            // pills or count.
            runner.AddHandler(InputElement.DoubleTappedEvent, view.OnRunnerDoubleTapped, RoutingStrategies.Direct | RoutingStrategies.Bubble);
            root.Children.Add(runner);

            var toggle = new Button { Classes = { "openOrderOpen", "historyToggle" } };
            Grid.SetColumn(toggle, 0);
            toggle.BindClass("expanded", Bind(XamlIlHelpers.vhf()), null);
            // The toggle and the open button take their commands from the parent view model, not
            // from the item, and pass the item along as the parameter.
            toggle.Bind(Button.CommandProperty, BindCommand(XamlIlHelpers.vhh()));
            // BindSelf has an empty path, so the parameter is the button's own data context, which
            // is the runner item.
            toggle.Bind(Button.CommandParameterProperty, BindSelf());
            var toggleIcons = new Panel();
            // The two chevrons share one Panel and bind to opposite values of vhf, so only one is
            // visible at a time.
            var collapsedIcon = Arrow("M3.5,1.5 L7,5 L3.5,8.5");
            collapsedIcon.Bind(Visual.IsVisibleProperty, BindNot(XamlIlHelpers.vhf()));
            toggleIcons.Children.Add(collapsedIcon);
            var expandedIcon = Arrow("M1.5,3.5 L5,7 L8.5,3.5");
            expandedIcon.Bind(Visual.IsVisibleProperty, Bind(XamlIlHelpers.vhf()));
            toggleIcons.Children.Add(expandedIcon);
            toggle.Content = toggleIcons;
            runner.Children.Add(toggle);

            var names = new StackPanel { Classes = { "historyNames" } };
            Grid.SetColumn(names, 1);
            var runnerTitle = new TextBlock { Classes = { "historyRunnerTitle" } };
            runnerTitle.Bind(TextBlock.TextProperty, Bind(XamlIlHelpers.vhk()));
            runnerTitle.Bind(ToolTip.TipProperty, Bind(XamlIlHelpers.vhk()));
            names.Children.Add(runnerTitle);
            var marketTitle = new TextBlock { Classes = { "historyMarketTitle" } };
            marketTitle.Bind(TextBlock.TextProperty, Bind(XamlIlHelpers.vhn()));
            var marketVisible = Bind(XamlIlHelpers.vhn());
            // IsNotNullOrEmpty hides the market line when its text is null or empty, leaving only
            // the runner title in the names column.
            marketVisible.Converter = StringConverters.IsNotNullOrEmpty;
            marketTitle.Bind(Visual.IsVisibleProperty, marketVisible);
            names.Children.Add(marketTitle);
            runner.Children.Add(names);

            var count = new Border { Classes = { "historyCount" } };
            Grid.SetColumn(count, 2);
            // The count tooltip is localized text from Loc.Instance, while the number inside it
            // comes from the item through vhr.
            count.Bind(ToolTip.TipProperty, BindLoc(XamlIlHelpers.vhp()));
            var countText = new TextBlock();
            countText.Bind(TextBlock.TextProperty, Bind(XamlIlHelpers.vhr()));
            count.Child = countText;
            runner.Children.Add(count);

            var win = new Border { Classes = { "historyPill", "win" } };
            Grid.SetColumn(win, 3);
            win.Bind(ToolTip.TipProperty, BindLoc(XamlIlHelpers.vht()));
            var winText = new TextBlock { Classes = { "value" } };
            // "up" and "down" follow vhw and its negation, so each change of vhw moves the text
            // from one style class to the other.
            winText.BindClass("up", Bind(XamlIlHelpers.vhw()), null);
            winText.BindClass("down", BindNot(XamlIlHelpers.vhw()), null);
            winText.Bind(TextBlock.TextProperty, Bind(XamlIlHelpers.vhz()));
            win.Child = winText;
            runner.Children.Add(win);

            var lose = new Border { Classes = { "historyPill", "lose" } };
            Grid.SetColumn(lose, 4);
            lose.Bind(ToolTip.TipProperty, BindLoc(XamlIlHelpers.vib()));
            var loseText = new TextBlock { Classes = { "value" } };
            // The lose pill repeats the win pill's scheme with its own descriptors vie and vih.
            loseText.BindClass("up", Bind(XamlIlHelpers.vie()), null);
            loseText.BindClass("down", BindNot(XamlIlHelpers.vie()), null);
            loseText.Bind(TextBlock.TextProperty, Bind(XamlIlHelpers.vih()));
            lose.Child = loseText;
            runner.Children.Add(lose);

            var open = new Button { Classes = { "openOrderOpen" } };
            Grid.SetColumn(open, 5);
            // The open button can be disabled per item through vik while its command still comes
            // from the view model.
            open.Bind(InputElement.IsEnabledProperty, Bind(XamlIlHelpers.vik()));
            open.Bind(Button.CommandProperty, BindCommand(XamlIlHelpers.vim()));
            open.Bind(Button.CommandParameterProperty, BindSelf());
            open.Content = Arrow("M1,5 L9,5 M5.5,1.5 L9,5 L5.5,8.5");
            runner.Children.Add(open);

            // Expanded trade table
            var table = new Border { Classes = { "historyTable" } };
            table.Bind(Visual.IsVisibleProperty, Bind(XamlIlHelpers.vhf()));
            root.Children.Add(table);
            var tableContent = new StackPanel();
            table.Child = tableContent;

            var header = new Grid
            {
                Classes = { "historyHeader" },
                ColumnDefinitions = new ColumnDefinitions("*,*,*,*,*")
            };
            // All five header columns have equal star width. The second argument is an optional
            // style class: none for the first cell, "center" or "right" for the others.
            header.Children.Add(LocCell(0, null, XamlIlHelpers.vio()));
            header.Children.Add(LocCell(1, "center", XamlIlHelpers.viq()));
            header.Children.Add(LocCell(2, "right", XamlIlHelpers.vis()));
            header.Children.Add(LocCell(3, "center", XamlIlHelpers.viu()));
            header.Children.Add(LocCell(4, "right", XamlIlHelpers.viw()));
            tableContent.Children.Add(header);

            var trades = new ItemsControl();
            trades.Bind(ItemsControl.ItemsSourceProperty, Bind(XamlIlHelpers.viz()));
            // Both template arguments are ignored and Build_7 is called with the captured
            // serviceProvider for every trade. The trade reaches the built row as its data context
            // through the ItemsControl.
            trades.ItemTemplate = new FuncDataTemplate<HistoryTradeViewModel>((_, _) => (Control)Build_7(serviceProvider));
            tableContent.Children.Add(trades);

            var totals = new Border { Classes = { "historyTotals" } };
            var totalsContent = new StackPanel();
            totals.Child = totalsContent;
            tableContent.Children.Add(totals);

            // Back summary
            var backRow = new Grid
            {
                Classes = { "historyRow" },
                ColumnDefinitions = new ColumnDefinitions("*,*,*,*,*")
            };
            // The back and lay summary rows each have their own visibility descriptor (vkd and
            // vkr), so either, both or neither can show above the overall total.
            backRow.Bind(Visual.IsVisibleProperty, Bind(XamlIlHelpers.vkd()));
            // Both summary rows use the same localized label, vkf. They fill columns 0, 1, 2 and 4
            // and leave column 3 empty.
            backRow.Children.Add(LocCell(0, "historyLabel", XamlIlHelpers.vkf()));
            var backChip = new Border { Classes = { "historyChip", "back" } };
            Grid.SetColumn(backChip, 1);
            var backChipText = new TextBlock();
            backChipText.Bind(TextBlock.TextProperty, Bind(XamlIlHelpers.vki()));
            backChip.Child = backChipText;
            backRow.Children.Add(backChip);
            var backMoney = new TextBlock { Classes = { "historyMoney", "bold" } };
            Grid.SetColumn(backMoney, 2);
            backMoney.Bind(TextBlock.TextProperty, Bind(XamlIlHelpers.vkl()));
            backRow.Children.Add(backMoney);
            var backFee = new TextBlock { Classes = { "historyFee" } };
            Grid.SetColumn(backFee, 4);
            backFee.Bind(TextBlock.TextProperty, Bind(XamlIlHelpers.vko()));
            backRow.Children.Add(backFee);
            totalsContent.Children.Add(backRow);

            // Lay summary
            var layRow = new Grid
            {
                Classes = { "historyRow" },
                ColumnDefinitions = new ColumnDefinitions("*,*,*,*,*")
            };
            layRow.Bind(Visual.IsVisibleProperty, Bind(XamlIlHelpers.vkr()));
            layRow.Children.Add(LocCell(0, "historyLabel", XamlIlHelpers.vkf()));
            var layChip = new Border { Classes = { "historyChip", "lay" } };
            Grid.SetColumn(layChip, 1);
            var layChipText = new TextBlock();
            layChipText.Bind(TextBlock.TextProperty, Bind(XamlIlHelpers.vku()));
            layChip.Child = layChipText;
            layRow.Children.Add(layChip);
            var layMoney = new TextBlock { Classes = { "historyMoney", "bold" } };
            Grid.SetColumn(layMoney, 2);
            layMoney.Bind(TextBlock.TextProperty, Bind(XamlIlHelpers.vkx()));
            layRow.Children.Add(layMoney);
            var layFee = new TextBlock { Classes = { "historyFee" } };
            Grid.SetColumn(layFee, 4);
            layFee.Bind(TextBlock.TextProperty, Bind(XamlIlHelpers.vla()));
            layRow.Children.Add(layFee);
            totalsContent.Children.Add(layRow);

            // Overall total
            var totalRow = new Grid
            {
                Classes = { "historyRow", "historyTotal" },
                ColumnDefinitions = new ColumnDefinitions("*,*,*,*,*")
            };
            var totalLabel = new TextBlock { Classes = { "historyLabel", "strong" } };
            Grid.SetColumn(totalLabel, 0);
            totalLabel.Bind(TextBlock.TextProperty, BindLoc(XamlIlHelpers.vlc()));
            totalRow.Children.Add(totalLabel);
            var totalChip = new Border { Classes = { "historyChip" } };
            Grid.SetColumn(totalChip, 1);
            // The chip's "locked", "back" and "lay" classes each follow their own property, so
            // styles receive whatever combination the item reports.
            totalChip.BindClass("locked", Bind(XamlIlHelpers.vlf()), null);
            totalChip.BindClass("back", Bind(XamlIlHelpers.vli()), null);
            totalChip.BindClass("lay", Bind(XamlIlHelpers.vlk()), null);
            var totalChipText = new TextBlock();
            totalChipText.Bind(TextBlock.TextProperty, Bind(XamlIlHelpers.vln()));
            totalChip.Child = totalChipText;
            totalRow.Children.Add(totalChip);
            var totalMoney = new TextBlock { Classes = { "historyMoney", "bold" } };
            Grid.SetColumn(totalMoney, 2);
            // "up" on the total amount reuses vlf, the same value that marks the chip "locked".
            // "loss" is set when vlq is false.
            totalMoney.BindClass("up", Bind(XamlIlHelpers.vlf()), null);
            totalMoney.BindClass("loss", BindNot(XamlIlHelpers.vlq()), null);
            totalMoney.Bind(TextBlock.TextProperty, Bind(XamlIlHelpers.vlt()));
            totalRow.Children.Add(totalMoney);
            var totalNet = new TextBlock { Classes = { "historyMoney", "bold" } };
            Grid.SetColumn(totalNet, 4);
            // The net figure takes column 4, which the back and lay rows use for their fees.
            totalNet.Bind(TextBlock.TextProperty, Bind(XamlIlHelpers.vlw()));
            totalRow.Children.Add(totalNet);
            totalsContent.Children.Add(totalRow);

            return root;

            // A one-step path with no Source, so it resolves against the data context. The
            // INotifyPropertyChanged accessor updates the target whenever the item raises
            // PropertyChanged for that property.
            static CompiledBindingExtension Bind(IPropertyInfo property) =>
                new CompiledBindingExtension(new CompiledBindingPathBuilder()
                    .Property(property, PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                    .Build());

            // Not() is placed before the property step, so the bound value is the boolean negation
            // of the property. This lets one property drive paired show and hide states.
            static CompiledBindingExtension BindNot(IPropertyInfo property) =>
                new CompiledBindingExtension(new CompiledBindingPathBuilder()
                    .Not()
                    .Property(property, PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                    .Build());

            static CompiledBindingExtension BindSelf() =>
                new CompiledBindingExtension(new CompiledBindingPathBuilder().Build());

            // Source is fixed to Loc.Instance, so the text comes from the localization object
            // whatever the data context is, and changes when Loc raises PropertyChanged.
            static CompiledBindingExtension BindLoc(IPropertyInfo property) =>
                new CompiledBindingExtension
                {
                    Source = Loc.Instance,
                    Path = new CompiledBindingPathBuilder()
                        .Property(property, PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                        .Build()
                };

            // Ancestor with level 0 takes the nearest UserControl above the control. Its
            // DataContext is read, cast to HistoryViewModel, and the command property is read from
            // it. This only yields a command when the template sits inside a UserControl whose
            // DataContext is a HistoryViewModel.
            static CompiledBindingExtension BindCommand(IPropertyInfo property) =>
                new CompiledBindingExtension(new CompiledBindingPathBuilder()
                    .Ancestor(typeof(UserControl), 0)
                    .Property(StyledElement.DataContextProperty, PropertyInfoAccessorFactory.CreateAvaloniaPropertyAccessor)
                    .TypeCast<HistoryViewModel>()
                    .Property(property, PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                    .Build());

            static TextBlock LocCell(int column, string? cssClass, IPropertyInfo property)
            {
                var cell = new TextBlock();
                // A null class adds nothing, so the cell keeps the default style.
                if (cssClass != null)
                    cell.Classes.Add(cssClass);
                Grid.SetColumn(cell, column);
                cell.Bind(TextBlock.TextProperty, BindLoc(property));
                return cell;
            }

            // The path coordinates fall inside a 10 by 10 box that matches Width and Height. No
            // Stroke brush is set here, so the line's colour is left to styles.
            static Path Arrow(string data) => new Path
            {
                Data = Geometry.Parse(data),
                Width = 10.0,
                Height = 10.0,
                StrokeThickness = 1.6,
                StrokeLineCap = PenLineCap.Round,
                StrokeJoin = PenLineJoin.Round
            };
        }
    }
}
