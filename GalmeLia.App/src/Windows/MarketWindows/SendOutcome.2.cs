namespace GalmeLia.App.Windows.MarketWindows;

/// <summary>
/// Outcome of a send attempt. Placed = confirmed success; Rejected =
/// server error result (submission definitely rejected); Unconfirmed =
/// anything else – closed, timeout, or a transport error – where the
/// server may still receive and execute the tiny submission.
/// </summary>
public enum SendOutcome
{
    /// <summary>
    /// Only Placed confirms success.
    /// </summary>
    Placed,
    Rejected,
    /// <summary>
    /// Resending after Unconfirmed may place the order twice.
    /// </summary>
    Unconfirmed
}
