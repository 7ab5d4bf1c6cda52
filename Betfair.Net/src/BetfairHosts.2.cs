/*
 * Holds the fixed endpoint values for the exchange: the REST API root, the stream host and its
 * port, and a mapping from jurisdiction to the root of its identity service.
 */
using System.Diagnostics.CodeAnalysis;
using Betfair.Net.Api;
using Betfair.Net.Jurisdictions;
using Microsoft.Extensions.Logging;
using GalmeLia.Net.Models;
using GalmeLia.Net.RestClients;
using System.Text.Json;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json.Serialization.Metadata;

namespace Betfair.Net;

public static class BetfairHosts
{
    public const string Api        = "https://api.betfair.com/exchange/";
    public const string Stream     = "stream-api.betfair.com";
    public const int    StreamPort = 443;

    /// <summary>
    /// Only the five listed jurisdictions get their own identity host; every other value, Global
    /// included, falls to the default arm, so a jurisdiction not listed here uses the default host.
    /// </summary>
    public static string Identity(BetfairJurisdiction jurisdiction) => jurisdiction switch
    {
        BetfairJurisdiction.Australia => "https://identitysso.betfair.com.au/api/",
        BetfairJurisdiction.Italy     => "https://identitysso.betfair.it/api/",
        BetfairJurisdiction.Spain     => "https://identitysso.betfair.es/api/",
        BetfairJurisdiction.Romania   => "https://identitysso.betfair.ro/api/",
        BetfairJurisdiction.Sweden    => "https://identitysso.betfair.se/api/",
        _                             => "https://identitysso.betfair.com/api/",
    };
}
