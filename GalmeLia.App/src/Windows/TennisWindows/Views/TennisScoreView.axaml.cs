/*
 * Forwards two UI events to the Betfair member of a TennisWindowViewModel data context: opening
 * awaits its LoadAsync, and the clear event calls its Clear.
 */
using System;
using Avalonia.Controls;
using GalmeLia.App.Cloud;
using GalmeLia.App.Localization;

namespace GalmeLia.App.Windows.TennisWindows.Views;

public partial class TennisScoreView : UserControl
{
	public TennisScoreView()
	{
		InitializeComponent();
	}

	async void OnBetfairOpened(object sender, EventArgs e)
	{
		TennisWindowViewModel vm = DataContext as TennisWindowViewModel;
		// A missing or differently typed data context makes the as-cast null, so the event does
		// nothing.
		if (vm != null)
			await vm.Betfair.LoadAsync();
	}

	void OnClearBetfair(object sender, Avalonia.Interactivity.RoutedEventArgs e)
	{
		TennisWindowViewModel vm = DataContext as TennisWindowViewModel;
		if (vm != null)
			vm.Betfair.Clear();
	}
}
