/*
 * Declares the enums for sort order, date filter, scope and category icon; none sets explicit
 * values, so each counts up from zero and its first member is the default.
 */
using Polymarket.Net.Enums;
using GalmeLia.Stock;

#pragma warning disable 1591

namespace Polymarket.Stock;

/// <summary>
/// Volume24Hr is 0 and the default; Competitive is 5.
/// </summary>
public enum PolySort
{
    Volume24Hr,
    Volume,
    Liquidity,
    Newest,
    EndingSoon,
    Competitive
}

public enum PolyDates
{
    All,
    Live,
    Today,
    Tomorrow,
    After,
}

public enum PolyScope
{
    All,
    Matches,
    Futures,
}

public enum TypeIcon
{
    /// <summary>
    /// Other is 0, the default; the numbered comments stay true only while this member order is
    /// kept.
    /// </summary>
    Other,
    Politics,        // 1
    Elections,       // 2
    Geopolitics,     // 3
    World,           // 4
    Economy,         // 5
    Finance,         // 6
    Crypto,          // 7
    Tech,            // 8
    Culture,         // 9
    News,            // 10
    Sports,          // 11
    Soccer,          // 12
    Basketball,      // 13
    Baseball,        // 14
    AmericanFootball,// 15
    IceHockey,       // 16
    Tennis,          // 17
    Combat,          // 18
    Golf,            // 19
    Cricket,         // 20
    Racing,          // 21
    Esports          // 22
}
