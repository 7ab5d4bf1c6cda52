// Stands in for the PropertyModels library that ships with Avalonia.PropertyGrid (not served by any registry
// here): the base object and the localization contracts the program's grid adapter implements.
using System.ComponentModel;
using System.Globalization;

namespace PropertyModels.ComponentModel
{
    /// <summary>A small INotifyPropertyChanged base.</summary>
    public class MiniReactiveObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;
    }
}

namespace PropertyModels.Localization
{
    /// <summary>One language the grid can show.</summary>
    public interface ICultureData
    {
        CultureInfo Culture { get; }
    }

    /// <summary>Translates the grid's texts (categories, display names); a key it cannot translate comes back unchanged.</summary>
    public interface ILocalizationService
    {
        event EventHandler? OnCultureChanged;

        ICultureData CultureData { get; }

        string this[string key] { get; }

        ILocalizationService[] GetExtraServices();

        void AddExtraService(ILocalizationService service);

        void RemoveExtraService(ILocalizationService service);

        ICultureData[] GetCultures();

        void SelectCulture(string cultureName);
    }
}

namespace PropertyModels.Extensions
{
    // The program imports this namespace; nothing in it is called.
    internal static class ExtensionsNamespace;
}
