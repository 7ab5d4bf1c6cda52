namespace GalmeLia.App.Managers.Logs;

/// <summary>One log event, captured in the UI. Richer than NLog's log lines: it keeps the instant.</summary>
public sealed record LogLine(long Sequence, DateTime Time, string Level, string Source, string Message);
