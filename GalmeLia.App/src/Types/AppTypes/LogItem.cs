/*
 * Holds one serializable log entry (date, type and text) that can print as a single line and copy
 * itself.
 */
using System;

namespace GalmeLia.App.Types.AppTypes;

[Serializable]
public class LogItem : ICloneable
{
    public DateTime Date;
    public LogTypeEnum Type;
    public string Text = string.Empty;

    public override string ToString()
    {
        return $"Date:{Date};Type:{Type}; Text:{Text}";
    }

    /// <summary>
    /// Returns a shallow, field-by-field copy.
    /// </summary>
    public object Clone()
        => MemberwiseClone();
}
