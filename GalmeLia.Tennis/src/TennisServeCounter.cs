using System;

namespace GalmeLia.Tennis;

/// <summary>
/// What a match has shown about each side's serve: the points each side
/// served and held, blended with a starting strength.
///
/// <para>Every point is won either by the server or by the receiver, so the
/// points served and held on each side give that side's serve rate.</para>
/// </summary>
public sealed class TennisServeCounter
{
    // Bounds on a blended serve strength.
    private const double Lowest = 0.30;
    private const double Highest = 0.90;

    private readonly TennisStrength _start;
    private readonly double _weight;

    private int _homeServed;
    private int _homeHeld;
    private int _awayServed;
    private int _awayHeld;

    /// <summary>
    /// The weight counts as that many points already seen at the start strength, so early points
    /// move the blend little.
    /// </summary>
    public TennisServeCounter(TennisStrength start, double weight)
    {
        _start = start;
        _weight = weight;
    }

    /// <summary>The points seen so far, served between the two sides.</summary>
    public int Points => _homeServed + _awayServed;

    /// <summary>The serves in force — the start blended with what the match has shown of each.</summary>
    public TennisStrength Strength => new(
        Blend(_start.HomeServe, _homeHeld, _homeServed),
        Blend(_start.AwayServe, _awayHeld, _awayServed));

    /// <summary>
    /// Counts may cover several points at once. A side's served total takes both the server's and
    /// the receiver's wins.
    /// </summary>
    public void Add(bool homeServed, int serverWon, int receiverWon)
    {
        // every point is won by the server or by the receiver
        if (homeServed)
        {
            _homeServed += serverWon + receiverWon;
            _homeHeld += serverWon;
        }
        else
        {
            _awayServed += serverWon + receiverWon;
            _awayHeld += serverWon;
        }
    }

    /// <summary>
    /// With start 0.65, weight 20 and 30 held of 40 served, this gives (13 + 30) / 60 ≈ 0.717. With
    /// nothing served the start comes back, clamped.
    /// </summary>
    private double Blend(double start, int held, int served) =>
        Math.Clamp((start * _weight + held) / (_weight + served), Lowest, Highest);
}
