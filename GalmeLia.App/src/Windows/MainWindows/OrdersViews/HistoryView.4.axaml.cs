/*
 * Builds, in code, the row layout for the order history table and exposes the view itself through
 * the two section interfaces. The static template ignores both of its arguments and creates a
 * fresh row each time, so no controls are shared between rows. Every cell binds by property name
 * to the row's DataContext, which Avalonia sets to the item being shown.
 */
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using GalmeLia.App.Notifications;

namespace GalmeLia.App.Windows.MainWindows.OrdersViews;

public partial class HistoryView: UserControl, INotificationShow, IOrdersSection
{
    //--------------------------------------------------------
    // IOrdersSection
    //--------------------------------------------------------

    public Control Content => this;

    //--------------------------------------------------------
    // INotificationShow
    //--------------------------------------------------------

    public Control Control => this;

    //--------------------------------------------------------
    // Row template
    //--------------------------------------------------------

    /// <summary>One row of the history table: time, side, amount, order type and fee.</summary>
    private static readonly IDataTemplate HistoryRowTemplate = new FuncDataTemplate<object>((_, _) => BuildHistoryRow());

    private static Control BuildHistoryRow()
    {
        // Five star columns split the row width equally; a 500-pixel row gives each cell 100
        // pixels, matching the column indexes 0 to 4 below.
        var row = new Grid { ColumnDefinitions = new ColumnDefinitions("*,*,*,*,*") };
        row.Classes.Add("historyRow");

        // Time
        var time = new TextBlock();
        Grid.SetColumn(time, 0);
        time.Classes.Add("historyTime");
        time.Bind(TextBlock.TextProperty, new Binding("TimeText"));
        row.Children.Add(time);

        // Side chip (back / lay)
        var side = new Border();
        Grid.SetColumn(side, 1);
        side.Classes.Add("historyChip");
        // The "!" prefix negates the bound value, so while IsBack is a boolean the chip carries
        // exactly one of "back" or "lay" for styles to match.
        side.BindClass("back", new Binding("IsBack"), null);
        side.BindClass("lay", new Binding("!IsBack"), null);
        var sideText = new TextBlock();
        sideText.Bind(TextBlock.TextProperty, new Binding("SideText"));
        side.Child = sideText;
        row.Children.Add(side);

        // Amount
        var money = new TextBlock();
        Grid.SetColumn(money, 2);
        money.Classes.Add("historyMoney");
        money.Bind(TextBlock.TextProperty, new Binding("AmountText"));
        row.Children.Add(money);

        // Order type (maker / taker)
        var type = new Border();
        Grid.SetColumn(type, 3);
        type.Classes.Add("historyType");
        type.BindClass("maker", new Binding("IsMaker"), null);
        type.BindClass("taker", new Binding("!IsMaker"), null);
        // Hiding the chip when HasType is false leaves the column's one-fifth share empty rather
        // than shifting the fee cell left.
        type.Bind(IsVisibleProperty, new Binding("HasType"));
        var typeText = new TextBlock();
        typeText.Bind(TextBlock.TextProperty, new Binding("TypeText"));
        type.Child = typeText;
        row.Children.Add(type);

        // Fee
        var fee = new TextBlock();
        Grid.SetColumn(fee, 4);
        fee.Classes.Add("historyFee");
        // The fee text stays bound even without a fee; only the "none" class changes, leaving its
        // look to styles.
        fee.BindClass("none", new Binding("!HasFee"), null);
        fee.Bind(TextBlock.TextProperty, new Binding("FeeText"));
        row.Children.Add(fee);

        return row;
    }
}
