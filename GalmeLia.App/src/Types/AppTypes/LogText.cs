/*
 * Holds a log message tied to a script and market, time-stamped at creation.
 */
using System;

namespace GalmeLia.App.Types.AppTypes;

public class LogText
{
    public string Script { get; set; } = string.Empty;
    public string Market { get; set; } = string.Empty;
    public string Text { get; set; } = string.Empty;
    public LogText()
    {
        // Records local time, not UTC; the public setter can overwrite it.
        Time = DateTime.Now;
    }
    public DateTime Time { get; set; }
}
