namespace GalmeLia.Net.Sockets.Models;

/// <summary>
/// Result of a socket query operation: whether it succeeded, with an optional message.
/// </summary>
public record FastWebQueryResult(bool Success, string? Message = null)
{
    /// <summary>
    /// Failures carry a message; Ok always leaves Message null.
    /// </summary>
    public static FastWebQueryResult Error(string message) => new(false, message);
    public static FastWebQueryResult Ok() => new(true);
}
