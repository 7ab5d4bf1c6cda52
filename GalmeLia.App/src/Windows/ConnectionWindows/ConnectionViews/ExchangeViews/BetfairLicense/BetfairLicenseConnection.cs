/*
 * Defines the stages of the Betfair license connection flow and the status of each step.
 */
namespace GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews.BetfairLicense;

public enum BetfairLicenseStage { Checking, Email, Code, Working, Done, Failed }
public enum BetfairLicenseStep { Pending, Active, Done, Failed }
