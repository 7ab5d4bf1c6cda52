/*
 * Exposes one converter per license step, so bindings can turn the current BetfairLicenseStep into
 * a true/false flag for one specific step.
 */
using Avalonia;
using Avalonia.Data.Converters;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NLog;
using GalmeLia.Api;
using GalmeLia.App.Managers;
using GalmeLia.App.Managers.Secrets;
using GalmeLia.App.Settings;
using GalmeLia.App.Windows.Common;
using GalmeLia.Net;
using GalmeLia.Stock;

namespace GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews;

/// <summary>
/// Converters that test whether a license step equals one given value.
/// </summary>
public static class BetfairLicenseStepIs
{
    /// <summary>
    /// Each converter returns true only for its own step, so at most one of the four is true for
    /// any given value.
    /// </summary>
    public static readonly IValueConverter Pending =
        new FuncValueConverter<BetfairLicenseStep, bool>(s => s == BetfairLicenseStep.Pending);

    public static readonly IValueConverter Active =
        new FuncValueConverter<BetfairLicenseStep, bool>(s => s == BetfairLicenseStep.Active);

    public static readonly IValueConverter Done =
        new FuncValueConverter<BetfairLicenseStep, bool>(s => s == BetfairLicenseStep.Done);

    public static readonly IValueConverter Failed =
        new FuncValueConverter<BetfairLicenseStep, bool>(s => s == BetfairLicenseStep.Failed);
}
