/*
 * Carries one portfolio part's load state, whether a user asked for it, and any read failure.
 */
namespace GalmeLia.App.Services.Portfolio
{
    public sealed class PortfolioChangedEventArgs : EventArgs
    {
        public required PortfolioPart Part { get; init; }

        public required bool IsLoading { get; init; }

        public required bool Manual { get; init; }

        public Exception? Error { get; init; }
    }
}
