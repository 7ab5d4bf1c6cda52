/*
 * Window preferences: both stay-on-top flags and the ladder chart start off, and the ladder
 * defaults to 460 wide by 640 high.
 */
using System;

namespace GalmeLia.App.Settings.Windows;

public sealed class WindowSetting : SettingBase
{
    public bool StayTopMain { get; set; }
    public bool StayTopTrade { get; set; }
    public bool LadderChart { get; set; }

    public double LadderWidth { get; set; } = 460;
    public double LadderHeight { get; set; } = 640;

    // Board (ladder matrix) shown by default.
    public bool LadderBoard { get; set; } = true;

    public override AppSettingType Type => AppSettingType.Window;
}
