/*
 * Lets several XAML elements bind to one license-step value, each element reacting only to the
 * step its converter picks out.
 */
using Avalonia.Data.Converters;

namespace GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews.BetfairLicense;

/// <summary>
/// Equality-match converters producing booleans for XAML bindings, one per
/// <see cref="BetfairLicenseStep"/> value.
/// </summary>
public static class BetfairLicenseStepIs
{
    /// <summary>
    /// Each converter compares the bound value with one fixed step, so a value of Active gives true
    /// only from Active and false from the other three; only a forward function is supplied.
    /// </summary>
    public static readonly IValueConverter Pending = new FuncValueConverter<BetfairLicenseStep, bool>(s => s == BetfairLicenseStep.Pending);
    public static readonly IValueConverter Active  = new FuncValueConverter<BetfairLicenseStep, bool>(s => s == BetfairLicenseStep.Active);
    public static readonly IValueConverter Done    = new FuncValueConverter<BetfairLicenseStep, bool>(s => s == BetfairLicenseStep.Done);
    public static readonly IValueConverter Failed  = new FuncValueConverter<BetfairLicenseStep, bool>(s => s == BetfairLicenseStep.Failed);
}
