namespace Betfair.Net.Jurisdictions
{
    public enum BetfairJurisdiction
    {
        /// <summary>
        /// Zero is the default, so an unset jurisdiction falls back to Global.
        /// </summary>
        Global = 0,
         // Australian regulatory jurisdiction.
        Australia = 1,
         // Italian regulatory jurisdiction.
        Italy = 2,
         // Spanish regulatory jurisdiction.
        Spain = 3,
         // Romanian regulatory jurisdiction.
        Romania = 4,
         // Swedish regulatory jurisdiction.
        Sweden = 5
    }
}
