namespace GalmeLia.Replay.Writing;

/// <summary>The four record kinds.</summary>
internal enum RecordStream { Top, Trades, Score, Markets }
