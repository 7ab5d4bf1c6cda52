// Stands in for Avalonia.PropertyGrid's localization service (not served by any registry here). It has no
// translation files of its own: a key goes to the extra services added to it, and comes back unchanged
// when none of them translates it.
using System.Globalization;
using PropertyModels.Localization;

namespace Avalonia.PropertyGrid.Localization
{
    public sealed class CultureData(CultureInfo culture) : ICultureData
    {
        public CultureInfo Culture { get; } = culture;
    }

    public class AssemblyJsonAssetLocalizationService : ILocalizationService
    {
        private readonly List<ILocalizationService> _extra = [];

        public event EventHandler? OnCultureChanged;

        public ICultureData CultureData { get; private set; } = new CultureData(CultureInfo.CurrentUICulture);

        public string this[string key]
        {
            get
            {
                foreach (var service in _extra)
                {
                    var value = service[key];
                    if (value != key)
                        return value;
                }

                return key;
            }
        }

        public ILocalizationService[] GetExtraServices() => [.. _extra];

        public void AddExtraService(ILocalizationService service)
        {
            if (!_extra.Contains(service))
                _extra.Add(service);
        }

        public void RemoveExtraService(ILocalizationService service) => _extra.Remove(service);

        public ICultureData[] GetCultures() => [CultureData];

        public void SelectCulture(string cultureName)
        {
            CultureData = new CultureData(CultureInfo.GetCultureInfo(cultureName));
            Refresh();
        }

        /// <summary>Tells the grids that texts changed, so they show them again.</summary>
        public void Refresh() => OnCultureChanged?.Invoke(this, EventArgs.Empty);
    }
}

namespace Avalonia.PropertyGrid.Services
{
    public static class LocalizationService
    {
        public static ILocalizationService Default { get; } = new Avalonia.PropertyGrid.Localization.AssemblyJsonAssetLocalizationService();
    }
}
