using System.Threading.Tasks;

namespace GalmeLia.App.Telemetry
{
    /// <summary>
    /// What a client reports to the telemetry service.
    /// </summary>
    public interface ITelemetry
    {
        /// <summary>
        /// Whether this copy is allowed to report at all.
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// This install's anonymous id.
        /// </summary>
        string Install { get; }

        /// <summary>
        /// Counts one event of this kind.
        /// </summary>
        void Track(TelemetryKind kind);

        /// <summary>
        /// Names the session by the logged-in wallet.
        /// </summary>
        void Identify(string wallet);

        /// <summary>
        /// Sends one error report.
        /// </summary>
        /// <param name="exception">The exception to report.</param>
        /// <param name="origin">Where in the app it surfaced.</param>
        void Report(System.Exception exception, string origin);

        /// <summary>
        /// Sends what is queued and waits at most <paramref name="timeout"/>.
        /// </summary>
        /// <param name="timeout">How long to wait for the send.</param>
        Task FlushAsync(System.TimeSpan timeout);

        /// <summary>
        /// Saves the queue without sending it.
        /// </summary>
        void Persist();
    }
}
