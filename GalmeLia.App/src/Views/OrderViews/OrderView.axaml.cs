/*
 * Avalonia control whose click handlers pass one-step price and size changes to the bound
 * OrderModel, and do nothing when the DataContext is not an OrderModel.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;

namespace GalmeLia.App.Views.OrderViews
{
    public partial class OrderView : UserControl
    {
        public OrderView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read again on each click, so a replaced DataContext takes effect at once.
        /// </summary>
        private OrderModel? Model => DataContext as OrderModel;
        private void PriceUp(object? sender, RoutedEventArgs e) => Model?.Step(+1);
        private void PriceDown(object? sender, RoutedEventArgs e) => Model?.Step(-1);
        private void SizeUp(object? sender, RoutedEventArgs e) => Model?.StepSize(+1);
        private void SizeDown(object? sender, RoutedEventArgs e) => Model?.StepSize(-1);
    }
}
