namespace GalmeLia.Replay.Writing;

/// <summary>One line queued for a record stream, with the instant that picks its file.</summary>
internal readonly record struct RecordLine(RecordStream Stream, DateTime At, string Text);
