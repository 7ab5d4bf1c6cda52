namespace GalmeLia.App.Cloud;

/// <summary>One live tennis match with its current score.</summary>
public sealed record CloudTennisMatch(string EventId, string Home, string Away, string Competition, CloudTennisScore Score);
