using System;

namespace GalmeLia.App.Managers;

/// <summary>What a portfolio read reported.</summary>
public sealed class PortfolioChangedEventArgs : EventArgs
{
    /// <summary>Which part answered.</summary>
    public required PortfolioPart Part { get; init; }

    /// <summary>The read started.</summary>
    public required bool IsLoading { get; init; }

    /// <summary>A failed read, when there was one.</summary>
    public Exception? Error { get; init; }

    /// <summary>Whether a person asked for this read.</summary>
    public required bool Manual { get; init; }
}
