/*
 * Numbered stages of a run, from Started at zero to Ready at ten.
 */
namespace Betfair.Net.Telemetry;

public enum RunStage
{
    Started = 0,
    SignInAttempted = 1,
    SignInRejected = 2,
    Identified = 3,
    SubscriptionChecked = 4,
    EmailEntered = 5,
    CodeSent = 6,
    CodeConfirmed = 7,
    TokenIssued = 8,
    TokenActivated = 9,
    Ready = 10,
}
