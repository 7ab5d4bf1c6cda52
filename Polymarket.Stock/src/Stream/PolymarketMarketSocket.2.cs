using System.Text.Json;
using Microsoft.Extensions.Logging.Abstractions;
using GalmeLia.Net.Sockets;
using GalmeLia.Net.Sockets.Models;

namespace Polymarket.Stock.Stream;

/// <summary>
/// Polymarket market websocket. Held assets are sent in an init frame on connect,
/// and a literal PING keepalive goes out while connected.
/// </summary>
public sealed class PolymarketMarketSocket(FastWebOptions option, FastWebStats stats) : FastWebCoreSocket(option, stats)
{
    private readonly object _lock = new();
    private readonly List<string> _assets = [];

    /// <summary>Adds assets to the subscription; before or after connect.</summary>
    public void AddAssets(IReadOnlyCollection<string> assetIds)
    {
        var fresh = new List<string>();

        lock (_lock)
        {
            foreach (var asset in assetIds)
            {
                // Duplicates are skipped, so only assets not yet held are sent; a list lookup
                // makes each check linear in the held count.
                if (!_assets.Contains(asset))
                {
                    _assets.Add(asset);
                    fresh.Add(asset);
                }
            }
        }

        // The held count here is read outside the lock and may already include other callers'
        // additions.
        Logger?.Info($"RAW WS → subscribe assets fresh={fresh.Count} held={_assets.Count} " +
                     $"status={Status} [{string.Join(',', fresh)}]");

        // Assets added while disconnected go out with the init frame on connect.
        if (fresh.Count > 0 && Status == FastWebStatus.Connected)
        {
            SendMessage(JsonSerializer.SerializeToUtf8Bytes(new PolyMarketSubscribeFrame { AssetsIds = fresh }, PolymarketStreamJsonContext.Default.PolyMarketSubscribeFrame));
        }
    }

    public override void AfterConnected(CancellationToken token)
    {
        string[] assets;

        lock (_lock)
        {
            // The list is copied under the lock so that the init frame and later additions do not
            // race over it.
            assets = [.. _assets];
        }

        Logger?.Info($"RAW WS → init assets={assets.Length} [{string.Join(',', assets)}]");

        if (assets.Length > 0)
        {
            SendMessage(JsonSerializer.SerializeToUtf8Bytes(new PolyMarketInitFrame { AssetsIds = assets }, PolymarketStreamJsonContext.Default.PolyMarketInitFrame));
        }

        // One ping loop is started per connection and ends when that connection's token is
        // cancelled.
        _ = PingLoopAsync(token);
    }

    // Keepalive literal sent every 10 seconds while connected.
    private static readonly byte[] Ping = "PING"u8.ToArray();

    private async Task PingLoopAsync(CancellationToken token)
    {
        try
        {
            while (!token.IsCancellationRequested)
            {
                // The delay comes before the first ping, so no ping is sent until 10 seconds after
                // connecting.
                await Task.Delay(TimeSpan.FromSeconds(10), token).ConfigureAwait(false);

                if (Status == FastWebStatus.Connected)
                {
                    SendMessage(Ping);
                }
            }
        }
        catch (OperationCanceledException)
        {
        }
    }

    protected override void ProcessRawBuffer(ReadOnlySpan<byte> span)
    {
        // The server answers PING with a PONG literal, which is not a frame.
        if (span.Length <= 4 && span.SequenceEqual("PONG"u8))
        {
            return;
        }

        OnMessageEvent(span);
    }
}
