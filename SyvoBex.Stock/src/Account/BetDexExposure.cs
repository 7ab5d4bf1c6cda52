/*
 * Immutable value record pairing a runner's id and title with a decimal amount.
 */
namespace SyvoBex.Stock.Account;

public sealed record BetDexExposure(string RunnerId, string Title, decimal Amount);
