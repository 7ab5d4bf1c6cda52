/*
 * Reports one run to a telemetry client without making callers wait. The constructor starts a
 * background loop that first asks StartAsync for a run id, at most twice, until it gets a nonzero
 * one. It then sends each queued step or fault in order, with that id. Step and Fault only add a
 * closure to the queue, so they return at once and never see a send fail. If no id was obtained,
 * queued items are read and dropped. CompleteAsync closes the queue and returns the loop, which
 * ends once the queue is drained.
 */
using System.Collections.Concurrent;
using System.Threading.Channels;
using System.Text.RegularExpressions;
using Betfair.Net.Telemetry;
using Microsoft.Extensions.Logging;

namespace Betfair.Stock.Telemetry
{
    public sealed partial class BetfairRun
    {
        private const int MaxReason = 256;
        private const int MaxFaults = 50;
        private const int StartAttempts = 2;

        private readonly BetfairTelemetryClient _client;
        private readonly ILogger _logger;
        private readonly Task _loop;
        private string? _vendorId;

        /// <summary>
        /// Unbounded, so TryWrite in Enqueue fails only after CompleteAsync has closed the writer;
        /// items written after that are silently lost.
        /// </summary>
        private readonly Channel<Func<long, Task>> _queue = Channel.CreateUnbounded<Func<long, Task>>(
            new UnboundedChannelOptions { SingleReader = true });
        /// <summary>
        /// Used as a set of type-plus-stack keys; the byte value means nothing.
        /// </summary>
        private readonly ConcurrentDictionary<string, byte> _faults = new();

        public BetfairRun(BetfairTelemetryClient client, RunStart start, ILogger logger)
        {
            _client = client;
            _logger = logger;
            _loop = Task.Run(() => LoopAsync(start));
        }

        public void Step(RunStage stage, string? reason = null, string? vendorId = null)
        {
            // the vendor id may only turn up after the first step; once there, every later step
            // carries it
            if (!string.IsNullOrEmpty(vendorId)) _vendorId = vendorId;

            // Captured now, so the step carries the vendor id known when it was taken, not when
            // the loop sends it.
            var vendor = _vendorId;
            var clean = Clean(reason);
            Enqueue(id => _client.StepAsync(new RunStep { RunId = id, Stage = stage, Reason = clean, VendorId = vendor }));
        }

        public void Fault(RunFaultKind kind, Exception ex)
        {
            if (ex is OperationCanceledException) return;

            var type = ex.GetType().FullName ?? ex.GetType().Name;
            var stack = ex.StackTrace;
            // The same exception type from the same stack is sent only once, and after MaxFaults
            // distinct keys further faults are ignored.
            if (_faults.Count >= MaxFaults || !_faults.TryAdd(type + "\n" + stack, 0)) return;

            var message = Scrub(ex.Message);
            // The stack is only stripped of address-like text, not of Secret matches.
            var trace = stack is null ? null : Email().Replace(stack, "***");
            Enqueue(id => _client.FaultAsync(new RunFault
            {
                RunId = id,
                Kind = kind,
                Type = type,
                Message = message,
                Stack = trace,
            }));
        }

        public Task CompleteAsync()
        {
            _queue.Writer.TryComplete();
            return _loop;
        }

        private void Enqueue(Func<long, Task> send) => _queue.Writer.TryWrite(send);

        private async Task LoopAsync(RunStart start)
        {
            long id = 0;
            // Stops as soon as id is nonzero; e.g. the first call throws, the second returns 42,
            // so the run uses 42.
            for (var attempt = 0; attempt < StartAttempts && id == 0; attempt++)
            {
                try
                {
                    id = await _client.StartAsync(start);
                }
                catch (Exception e)
                {
                    _logger.LogWarning("TELEMETRY run/start failed: {Error}", e.Message);
                }
            }

            if (id != 0) _logger.LogInformation("TELEMETRY Betfair run {RunId} started", id);
            if (id == 0) _logger.LogInformation("TELEMETRY Betfair run not started; its steps are dropped");

            await foreach (var send in _queue.Reader.ReadAllAsync())
            {
                // Reading continues even without an id so the loop still ends when the queue is
                // completed.
                if (id == 0) continue;
                try { await send(id); }
                catch (Exception e) { _logger.LogWarning("TELEMETRY Betfair step failed: {Error}", e.Message); }
            }
        }

        public static string? Clean(string? reason)
        {
            if (string.IsNullOrWhiteSpace(reason)) return null;
            var clean = Scrub(reason.Trim());
            // Trimmed and scrubbed first, then cut; a 300-character reason keeps its first 256
            // characters.
            return clean.Length > MaxReason ? clean[..MaxReason] : clean;
        }

        // an address first, and only then anything that still looks like a secret
        private static string Scrub(string text) => Secret().Replace(Email().Replace(text, "***"), "***");

        /// <summary>
        /// Secret below replaces only runs of 24 or more that hold a digit and a lowercase letter,
        /// so a long all-capitals word is kept.
        /// </summary>
        [GeneratedRegex(@"[^\s@]+@[^\s@]+\.[^\s@]+")]
        private static partial Regex Email();
        // a real key is one run of twenty-four or more letters and digits, not something broken up by spaces
        [GeneratedRegex(@"(?=[A-Za-z0-9+/=_\-]*[0-9])(?=[A-Za-z0-9+/=_\-]*[a-z])[A-Za-z0-9+/=_\-]{24,}")]
        private static partial Regex Secret();
    }
}
