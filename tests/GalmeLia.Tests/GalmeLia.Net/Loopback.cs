/*
 * Test helpers: Loopback serves HTTP and WebSocket handlers on a free local port, and ListLogger
 * captures formatted log output so tests can assert on it.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using Microsoft.Extensions.Logging;

namespace GalmeLia.Tests.Net;

/// <summary>An HttpListener on 127.0.0.1 at a free port, answering each request with the handler.</summary>
internal sealed class Loopback : IDisposable
{
    private readonly HttpListener _listener = new();

    public Loopback(Func<HttpListenerContext, Task> handler)
    {
        // Port 0 lets the OS pick a free port; the probe is stopped at once so HttpListener can
        // bind that same port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Url = $"http://127.0.0.1:{port}/";
        _listener.Prefixes.Add(Url);
        _listener.Start();
        _ = Task.Run(async () =>
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                // GetContextAsync throws once Dispose closes the listener, and that ends the
                // accept loop.
                try { context = await _listener.GetContextAsync(); }
                catch { return; }
                // Each request runs on its own task, so a slow handler such as a long-lived
                // WebSocket does not hold up later requests.
                _ = Task.Run(() => handler(context));
            }
        });
    }

    public string Url { get; }

    public void Dispose() => _listener.Close();
}

/// <summary>Keeps every formatted log line.</summary>
internal sealed class ListLogger : ILogger
{
    public ConcurrentQueue<string> Lines { get; } = new();
    public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;
    public bool IsEnabled(LogLevel logLevel) => true;
    public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
        => Lines.Enqueue(formatter(state, exception));
}
