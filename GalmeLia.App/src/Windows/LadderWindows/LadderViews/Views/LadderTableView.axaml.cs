/*
 * Code-behind for a ladder table view that ties the table's columns and cell clicks to a
 * RunnerLadderColumn data context. Attach re-subscribes to that context whenever the DataContext
 * changes, then sets column headers and shows or hides the traded column. On resize, a map control
 * is hooked once to the table's scroll viewer. Cell press and release handlers pair up to turn a
 * left click into a row command.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Markup.Xaml;
using Avalonia.VisualTree;
using GalmeLia.App.Windows.LadderWindows.LadderViews.Models;
using GalmeLia.App.Windows.LadderWindows.LadderViews.ViewModels;
using GalmeLia.App.Windows.LadderWindows.LadderViews.Views;

namespace GalmeLia.App.Windows.LadderWindows.LadderViews.Views;

    public partial class LadderTableView : UserControl
    {
        private const  int                      TradedColumn = 4;
        private        RunnerLadderColumn _column;
        /// <summary>
        /// Cached traded column, so it can still be re-added after it has been removed from
        /// Table.Columns.
        /// </summary>
        private        TableViewColumn          _traded;
        private        bool                     _bound;
        private object                 _pressed;


        /// <summary>
        /// Indices of the columns whose header is set to the RunnerLadderColumn itself.
        /// </summary>
        private static readonly int[] Headed = { 1, 3, TradedColumn };

        public LadderTableView()
        {
            InitializeComponent();

            DataContextChanged += (_, __) =>
            {
                Attach();
            };

            SizeChanged += (_, __) =>
            {
                BindMap();
            };

            Attach();
        }

        private void Attach()
        {
            if (_column != null)
            {
                // Unsubscribes from the previous context so it stops driving this view.
                _column.PropertyChanged -= OnColumnChanged;
            }

            _column = DataContext as RunnerLadderColumn;

            if (_column != null)
            {
                _column.PropertyChanged += OnColumnChanged;
            }

            FillHeaders();
            ShowTraded();
        }

        private void OnColumnChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(RunnerLadderColumn.ShowTraded))
            {
                ShowTraded();
            }
        }

        private void ShowTraded()
        {
            // Captured on the first call that finds more than four columns, so later calls keep
            // the same column object even after it has been removed.
            _traded ??= Table.Columns.Count > TradedColumn ? Table.Columns[TradedColumn] : null;

            TableViewColumn column = _traded;

            if (column == null)
            {
                return;
            }

            // A missing context or ShowTraded true both show the column; only an explicit false
            // hides it.
            bool show    = _column?.ShowTraded != false;
            bool present = Table.Columns.Contains(column);

            if (show && !present)
            {
                // Add appends at the end, so the headers are refilled in case the headed indices
                // now point at different columns.
                Table.Columns.Add(column);
                FillHeaders();
            }
            else if (!show && present)
            {
                Table.Columns.Remove(column);
            }
        }

        private void FillHeaders()
        {
            if (DataContext is not RunnerLadderColumn column)
            {
                return;
            }

            foreach (int i in Headed)
            {
                if (i < Table.Columns.Count)
                    Table.Columns[i].Header = column;
            }
        }

        private void BindMap()
        {
            // Binding happens at most once; later size changes return here.
            if (_bound)
            {
                return;
            }

            // A viewer with zero extent height has no laid-out content yet, so nothing is bound
            // and the next SizeChanged tries again.
            ScrollViewer viewer = Table.GetVisualDescendants()
                                    .OfType<ScrollViewer>()
                                    .FirstOrDefault(v => v.Extent.Height > 0);

            if (viewer == null)
            {
                return;
            }

            viewer.VerticalScrollBarVisibility = Avalonia.Controls.Primitives.ScrollBarVisibility.Hidden;
            Map.Follow(viewer);
            _bound = true;
        }

        private void OnCellPressed(object sender, PointerPressedEventArgs e)
        {
            // Only a left press records the cell; any other button clears it.
            _pressed = e.GetCurrentPoint(null).Properties.IsLeftButtonPressed ? sender : null;
        }

        private void OnCellReleased(object sender, PointerReleasedEventArgs e)
        {
            object pressed = _pressed;
            // Cleared before the checks, so every release ends the pending press.
            _pressed = null;

            // Counts as a click only when the left button is released on the same cell it pressed.
            if (e.InitialPressMouseButton != MouseButton.Left || pressed != sender)
            {
                return;
            }
            if (DataContext is not RunnerLadderColumn column)
            {
                return;
            }
            if (sender is not Control control || control.DataContext is not LadderPriceRow row)
            {
                return;
            }
            if (control.Tag is not string kind)
            {
                return;
            }

            // The cell's Tag picks the command; any other tag does nothing.
            switch (kind)
            {
                case "Back":
                    column.BackAtCommand.Execute(row);
                    break;
                case "Lay":
                    column.LayAtCommand.Execute(row);
                    break;
                case "Green":
                    column.GreenAtCommand.Execute(row);
                    break;
            }
        }
    }
