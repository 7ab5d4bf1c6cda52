namespace Betfair.Stock.Discovery;

/// <summary>Surfaces Betfair API faults as exceptions.</summary>
internal static class BetfairErrors
{
  /// <summary>Throws an <see cref="InvalidOperationException"/> built from <paramref name="error"/> when the call did not succeed.</summary>
  public static void Throw(bool ok, string? error)
  {
    // A null error still throws with a generic message; success ignores any error text.
    if (!ok) throw new InvalidOperationException(error ?? "Betfair request failed");
  }
}
