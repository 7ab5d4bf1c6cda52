/*
 * Defines a telemetry sink that can be switched on or off for start, login and exit events, error
 * reports and wallet identity, with a time-limited asynchronous flush and persistence.
 */
using System;
using System.Threading.Tasks;

namespace GalmeLia.App.Telemetry
{
    public enum TelemetryKind { Start, Login, Exit }

    public interface ITelemetry
    {
        bool Enabled { get; set; }

        string Install { get; }

        void Track(TelemetryKind kind);

        void Identify(string wallet);

        void Report(Exception exception, string origin);

        Task FlushAsync(TimeSpan timeout);

        void Persist();
    }
}
