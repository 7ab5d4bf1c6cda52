/*
 * Holds the accepted terms revision and time, both null until set.
 */
using System;

namespace GalmeLia.App.Settings.Legal;

public sealed class TermsSetting : SettingBase
{
    public string? AcceptedRevision { get; set; }
    public DateTime? AcceptedAt { get; set; }

    public override AppSettingType Type => AppSettingType.Terms;
}
