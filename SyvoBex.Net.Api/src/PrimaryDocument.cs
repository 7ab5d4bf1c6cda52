/*
 * Twenty-nine document kinds numbered 0 to 28 without gaps, so the highest value equals the member
 * count minus one; Events comes before EventGroups, so the order is not strictly alphabetical.
 */
namespace SyvoBex.Net.Api;

public enum PrimaryDocument
{
    ApiKeys = 0,
    Apps = 1,
    Categories = 2,
    CommissionRates = 3,
    Currencies = 4,
    DepositAddresses = 5,
    DepositRequests = 6,
    Events = 7,
    EventGroups = 8,
    ExternalReferences = 9,
    ExternalReferenceSources = 10,
    Heartbeats = 11,
    Ids = 12,
    Markets = 13,
    MarketOutcomes = 14,
    MarketPositions = 15,
    MarketTypes = 16,
    Orders = 17,
    Participants = 18,
    Prices = 19,
    PriceLadders = 20,
    Sessions = 21,
    Statuses = 22,
    Subcategories = 23,
    Trades = 24,
    Transactions = 25,
    Wallets = 26,
    WalletMetrics = 27,
    WithdrawalRequests = 28,
}
