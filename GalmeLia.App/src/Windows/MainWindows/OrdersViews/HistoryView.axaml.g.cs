#pragma warning disable CS0105
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Runtime.CompilerServices;
using System.Windows.Markup;
using Avalonia;
using Avalonia.Data;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Documents;
using Avalonia.Controls.Templates;
using Avalonia.Input;
using Avalonia.Input.TextInput;
using Avalonia.Interactivity;
using Avalonia.Automation;
using Avalonia.Animation;
using Avalonia.Animation.Easings;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Media.Transformation;
using Avalonia.Media.Immutable;
using Avalonia.Styling;
using Avalonia.Layout;
using Avalonia.Metadata;
using Avalonia.Platform;
using GalmeLia.App.Notifications;
using GalmeLia.App.Windows.MainWindows;
using Avalonia.Markup.Xaml;
namespace GalmeLia.App.Windows.MainWindows.OrdersViews;
partial class HistoryView : 
    global::Avalonia.Controls.UserControl, 
    global::GalmeLia.App.Notifications.INotificationShow, 
    global::GalmeLia.App.Windows.MainWindows.OrdersViews.IOrdersSection
{
    private partial class XamlClosure_23
    {
        public static unsafe object Build_5(global::System.IServiceProvider sp)
        {
            return new Border
            {
                Classes = { "openOrder" },
                Child = new StackPanel
                {
                    Children =
                    {
                        new Border
                        {
                            Classes = { "openOrderHead" },
                            Child = new Grid
                            {
                                ColumnDefinitions = new ColumnDefinitions("*,Auto"),
                                Children =
                                {
                                    new TextBlock
                                    {
                                        [Grid.ColumnProperty] = 0,
                                        Classes = { "openOrderTitle" },
                                        [!TextBlock.TextProperty] = new Binding("MarketLabel"),
                                        [!ToolTip.TipProperty] = new Binding("Title"),
                                    },
                                    new TextBlock
                                    {
                                        [Grid.ColumnProperty] = 1,
                                        Classes = { "openOrderStamp" },
                                        [!TextBlock.TextProperty] = new Binding("TimestampLabel"),
                                    },
                                },
                            },
                        },
                        new ItemsControl
                        {
                            [!ItemsControl.ItemsSourceProperty] = new Binding("Runners"),
                            ItemTemplate = new FuncDataTemplate<HistoryRunnerViewModel>((_, _) => (Control)Build_6(sp)),
                        },
                    },
                },
            };
        }
    }
}
