/*
 * Pairs an outcome Id with its Title, and ToString returns only the Title.
 */
namespace GalmeLia.App.Windows.MarketWindows
{
    public sealed class OutcomeOption
    {
        public required string Id { get; init; }
        public required string Title { get; init; }

        public override string ToString() => Title;
    }
}
