/*
 * Event payload carrying one CloudTennisMatch, fixed at construction and exposed read-only.
 */
using System;
using GalmeLia.App.Cloud;

namespace GalmeLia.App.Services.Tennis;

public sealed class TennisScoreEventArgs : EventArgs
{
    public TennisScoreEventArgs(CloudTennisMatch match)
    {
        Match = match;
    }

    public CloudTennisMatch Match { get; }
}
