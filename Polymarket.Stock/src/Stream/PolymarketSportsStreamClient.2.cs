/*
 * Reads the sports feed through its own socket and forwards frames for watched games through
 * GameReceived. Each payload is logged and parsed, and split when it is an array. Each object is
 * deserialized and given a game id from either id field. It is then checked against the watch set,
 * counted and raised. Watch and the receive path share the watch set under one lock, and the set
 * only grows.
 */
using System.Text;
using System.Text.Json;
using Microsoft.Extensions.Logging.Abstractions;
using Polymarket.Net.Api;
using GalmeLia.Net.Diagnostics;
using GalmeLia.Net.Sockets;
using GalmeLia.Net.Sockets.Models;

namespace Polymarket.Stock.Stream;

/// <summary>
/// Polymarket sports feed. No server filter exists, so frames are parsed here
/// and only watched ids pass, whichever of the two game id fields they carry.
/// </summary>
public sealed class PolymarketSportsStreamClient : FastWebCoreClient
{
    private const string MeterName = "Polymarket sports";

    private readonly FastWebLogger _log;
    private readonly HashSet<string> _wanted = new(StringComparer.Ordinal);
    private readonly object _gate = new();

    /// <summary>One sports frame for a watched game.</summary>
    public event Action<PolySportsMessage>? GameReceived;

    public event Action<FastWebStatus>? StatusChanged;

    /// <summary>
    /// Builds its socket with a stats meter named for the sports feed, then passes it to the
    /// private constructor.
    /// </summary>
    public PolymarketSportsStreamClient(FastWebOptions option)
        : this(new PolymarketSportsSocket(option, new FastWebStats(option.Logger, MeterName)), option)
    {
    }

    private PolymarketSportsStreamClient(PolymarketSportsSocket socket, FastWebOptions option)
        : base(socket, option) => _log = option.Logger!;

    /// <summary>Only games the client is watching pass; empty means everything.</summary>
    public void Watch(IEnumerable<string> gameIds)
    {
        lock (_gate)
        {
            foreach (var gameId in gameIds)
            {
                // Null and empty ids are ignored, and duplicates collapse in the set.
                if (gameId?.Length > 0)
                {
                    _wanted.Add(gameId);
                }
            }
        }
    }

    private bool Wanted(string gameId)
    {
        lock (_gate)
        {
            // Every game passes until Watch adds an id; after that, only the added ids pass.
            return _wanted.Count == 0 || _wanted.Contains(gameId);
        }
    }

    protected override void SocketStatusEvent(FastWebStatus status) => StatusChanged?.Invoke(status);

    protected override void SocketMessageEvent(ReadOnlySpan<byte> payload)
    {
        _log?.Info("RAW WS ← " + Encoding.UTF8.GetString(payload));

        try
        {
            // The span is copied to an array because JsonDocument.Parse takes memory, not a span.
            using var document = JsonDocument.Parse(payload.ToArray());

            // Envelope arrays carry several frames together; each parses on its own.
            if (document.RootElement.ValueKind == JsonValueKind.Array)
            {
                foreach (var element in document.RootElement.EnumerateArray())
                {
                    Route(element);
                }
            }
            else
            {
                Route(document.RootElement);
            }
        }
        catch (Exception ex)
        {
            // An exception here drops the remaining elements of the same array as well.
            _log?.Error("RAW WS sports frame unparsed: " + ex.Message);
        }
    }

    private void Route(JsonElement element)
    {
        // Array items that are not objects, such as strings or numbers, are ignored.
        if (element.ValueKind != JsonValueKind.Object)
        {
            return;
        }

        var message = JsonSerializer.Deserialize(element, PolymarketStreamJsonContext.Default.PolySportsMessage);

        // Wire frames spell the same game id in two fields.
        var gameId = message?.GameId?.Length > 0 ? message.GameId : message?.MetadataGameId;

        // GameId wins when it is non-empty; otherwise MetadataGameId is used.
        if (message == null || gameId is not { Length: > 0 })
        {
            _log?.Info("RAW WS route sports frame with no id of either kind");
            return;
        }

        if (!Wanted(gameId))
        {
            return;
        }

        _log?.Info($"RAW WS route sports {gameId} {message.HomeTeam} {message.Score} {message.AwayTeam} {message.Period} {message.Elapsed} live={message.Live} ended={message.Ended} status={message.Status}");
        // Counted after the watch filter, so only forwarded frames reach the meter.
        ApiMeter.RecordSocketEvent("Polymarket", "sports", "sport_result");
        GameReceived?.Invoke(message);
    }
}
