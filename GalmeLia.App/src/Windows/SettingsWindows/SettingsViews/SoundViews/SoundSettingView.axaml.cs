/*
 * Backs the sound settings page: SoundViewModel builds one SoundItemViewModel for each entry in
 * AppSounds.All, each bound to the SoundOption that the settings return for that sound. Every
 * toggle or volume change is written straight into that settings object and saved at once, so
 * there is no separate apply step.
 */
using System.Collections.ObjectModel;
using Avalonia.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GalmeLia.App.Audio;
using GalmeLia.App.Settings;

namespace GalmeLia.App.Windows.SettingsWindows.SettingsViews.SoundViews
{
	public partial class SoundItemViewModel(SoundEvent definition,
									SoundOption option,
									ISoundService sounds,
									ISettingManager settings)
		: ObservableObject
	{
		private readonly ISoundService _sounds = sounds;
		private readonly SoundOption _option = option;
		private readonly ISettingManager _settings = settings;

		public SoundEvent Definition { get; } = definition;
		public string Title => Definition.Title;
		public string Description => Definition.Description;
		public string File => Definition.File;

		[ObservableProperty]
		private bool _isEnabled = option.Enabled;

		[ObservableProperty]
		private int _volume = option.Volume;

		partial void OnIsEnabledChanged(bool value)
		{
			// The option is the object held by the loaded settings, so changing it here and then
			// calling Save persists the new value.
			_option.Enabled = value;
			_settings.Save();
		}

		partial void OnVolumeChanged(int value)
		{
			_option.Volume = value;
			_settings.Save();
		}

		/// <summary>
		/// The preview plays at the current Volume, which is also the value that was last saved.
		/// </summary>
		[RelayCommand]
		private void Preview() => _sounds.Preview(Definition.Sound, Volume);
	}

	public partial class SoundViewModel : ObservableObject
	{
		private readonly ISettingManager _settings;

		[ObservableProperty]
		private bool _soundsEnabled;

		public ObservableCollection<SoundItemViewModel> Items { get; } = [];

		public SoundViewModel() {}

		public SoundViewModel(ISettingManager settings, ISoundService sounds)
		{
			_settings = settings;

			var app = settings.Settings;
			// Assigns the backing field rather than the property, so OnSoundsEnabledChanged does
			// not run and no save happens while the view model is being built.
			_soundsEnabled = app.Sounds.Enabled;

			foreach (var definition in AppSounds.All)
			{
				Items.Add(new SoundItemViewModel(definition, app.Sounds.For(definition.Sound), sounds, settings));
			}
		}

		partial void OnSoundsEnabledChanged(bool value)
		{
			_settings.Settings.Sounds.Enabled = value;
			_settings.Save();
		}
	}
}
