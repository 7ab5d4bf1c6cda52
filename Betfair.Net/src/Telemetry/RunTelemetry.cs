using System.Text.Json.Serialization;

namespace Betfair.Net.Telemetry;

/// <summary>
/// Stages are listed in run order; SignInRejected is a branch off SignInAttempted rather than a
/// step after it.
/// </summary>
public enum RunStage
{
    Started,
    SignInAttempted,
    SignInRejected,
    Identified,
    SubscriptionChecked,
    EmailEntered,
    CodeSent,
    CodeConfirmed,
    TokenIssued,
    TokenActivated,
    Ready,
    // The steps BetfairStock reports, each with its outcome as the reason.
    Connect,
    Subscription,
    Account,
    RequestCode,
    EnterCode,
    ConfirmCode,
    Issue,
    Activate
}

/// <summary>
/// Kinds are ordered from least to most serious: a reported error, a session crash, then a
/// whole-process crash.
/// </summary>
public enum RunFaultKind
{
    /// <summary>A BetfairAuthenticationException or BetfairApiException surfaced from auth/identity.</summary>
    Error,
    /// <summary>An unhandled exception bubbled to AppDomain.UnhandledException (non-terminating session crash).</summary>
    Unhandled,
    /// <summary>The whole process crashed (FatalExit / ProcessExit).</summary>
    Crash,
    /// <summary>A step of a session (stream, balance or score loop) failed and went on.</summary>
    Step
}
