/*
 * Holds an identity call's reply; IsSuccess needs Status equal to SUCCESS ignoring case (so
 * "success" passes) and Error null or empty.
 */
using System;

namespace Betfair.Net.Api;

/// <summary>Response from a Betfair identity API call.</summary>
public sealed class IdentityResponse
{
    public string? Token { get; set; }

    public string? Product { get; set; }

    public string? Status { get; set; }

    public string? Error { get; set; }

    public bool IsSuccess => string.Equals(Status, "SUCCESS", StringComparison.OrdinalIgnoreCase) && string.IsNullOrEmpty(Error);
}
