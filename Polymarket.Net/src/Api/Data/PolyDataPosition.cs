using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Data;

/// <summary>
/// A single user position in the Polymarket data-api.
/// </summary>
public sealed record PolyDataPosition
{
    /// <summary>User's Safe proxy wallet that holds the position. Lowercase 0x hex.</summary>
    [JsonPropertyName("proxy_wallet")]
    public required string ProxyWallet { get; init; }

    /// <summary>ERC-1155 token id of the held outcome.</summary>
    [JsonPropertyName("token_id")]
    public required string TokenId { get; init; }

    /// <summary>Parent binary market condition id.</summary>
    [JsonPropertyName("condition_id")]
    public required string ConditionId { get; init; }

    /// <summary>Current remaining shares. 0 when closed.</summary>
    [JsonPropertyName("current_size")]
    public required decimal CurrentSize { get; init; }

    /// <summary>Volume-weighted average buy price including fees.</summary>
    [JsonPropertyName("avg_price")]
    public required decimal AvgPrice { get; init; }

    /// <summary>USDC outflow for this position before fees. Full amount invested.</summary>
    [JsonPropertyName("entry_cost_usdc")]
    public required decimal EntryCostUsdc { get; init; }

    /// <summary>Sum of fee_usdc across all fills for this position.</summary>
    [JsonPropertyName("entry_fees_usdc")]
    public required decimal EntryFeesUsdc { get; init; }

    /// <summary>Sum of outflows plus fees. The actual amount at risk.</summary>
    [JsonPropertyName("total_cost_usdc")]
    public required decimal TotalCostUsdc { get; init; }

    /// <summary>Mid price of the token at the last position snapshot.</summary>
    [JsonPropertyName("current_price")]
    public required decimal CurrentPrice { get; init; }

    /// <summary>current_size times current_price. Mark-to-market value of remaining shares.</summary>
    [JsonPropertyName("current_value")]
    public required decimal CurrentValue { get; init; }

    /// <summary>Total shares acquired minus total shares disposed across all fills.</summary>
    [JsonPropertyName("total_size")]
    public required decimal TotalSize { get; init; }

    /// <summary>USDC proceeds realized from closing fills.</summary>
    [JsonPropertyName("realized_pnl")]
    public required decimal RealizedPnl { get; init; }

    /// <summary>USDC gain if the position were closed at current_price today.</summary>
    [JsonPropertyName("unrealized_pnl")]
    public required decimal UnrealizedPnl { get; init; }

    /// <summary>realized_pnl plus unrealized_pnl.</summary>
    [JsonPropertyName("total_pnl")]
    public required decimal TotalPnl { get; init; }

    /// <summary>Unrealized PnL as a percentage of total_cost_usdc.</summary>
    [JsonPropertyName("percent_pnl")]
    public required decimal PercentPnl { get; init; }

    /// <summary>Realized PnL as a percentage of total_cost_usdc.</summary>
    [JsonPropertyName("percent_realized_pnl")]
    public required decimal PercentRealizedPnl { get; init; }

    /// <summary>Position status: open or closed.</summary>
    [JsonPropertyName("status")]
    public required string Status { get; init; }

    /// <summary>Whether the position can currently be redeemed on chain.</summary>
    [JsonPropertyName("redeemable")]
    public required bool Redeemable { get; init; }

    /// <summary>Whether the position can currently be merged with a matching short.</summary>
    [JsonPropertyName("mergeable")]
    public required bool Mergeable { get; init; }

    /// <summary>Whether the market uses the Neg Risk adapter for trading.</summary>
    [JsonPropertyName("negative_risk")]
    public required bool NegativeRisk { get; init; }

    /// <summary>Whether the market has been archived.</summary>
    [JsonPropertyName("archived")]
    public required bool Archived { get; init; }

    /// <summary>Market title as displayed by the UI.</summary>
    [JsonPropertyName("title")]
    public required string Title { get; init; }

    /// <summary>URL slug of the parent binary market.</summary>
    [JsonPropertyName("slug")]
    public required string Slug { get; init; }

    /// <summary>Market avatar image URL.</summary>
    [JsonPropertyName("icon")]
    public required string Icon { get; init; }

    /// <summary>Gamma id of the parent event. Empty when no event row is linked.</summary>
    [JsonPropertyName("event_id")]
    public required string EventId { get; init; }

    /// <summary>Gamma slug of the parent event. Empty when no event row is linked.</summary>
    [JsonPropertyName("event_slug")]
    public required string EventSlug { get; init; }

    /// <summary>Title of the parent event (for example "Indy Car Mid-Ohio Qualifying Winner"). Empty when no event row is linked.</summary>
    [JsonPropertyName("event_title")]
    public required string EventTitle { get; init; }

    /// <summary>In a multi-outcome event, the per-market group item title (for example a driver's name). Empty for binary markets.</summary>
    [JsonPropertyName("group_item_title")]
    public required string GroupItemTitle { get; init; }

    /// <summary>Human label for this side, for example "Yes", "No", or the outcome title in a grouped market.</summary>
    [JsonPropertyName("outcome")]
    public required string Outcome { get; init; }

    /// <summary>Outcome slot on the market: 0 for the first outcome, 1 for the second.</summary>
    [JsonPropertyName("outcome_index")]
    public required int OutcomeIndex { get; init; }

    /// <summary>Human label for the other side of the market.</summary>
    [JsonPropertyName("opposite_outcome")]
    public required string OppositeOutcome { get; init; }

    /// <summary>Token id of the opposite outcome in the same market.</summary>
    [JsonPropertyName("opposite_token_id")]
    public required string OppositeTokenId { get; init; }

    /// <summary>Market end date as an RFC3339 timestamp string, or empty when null.</summary>
    [JsonPropertyName("end_date")]
    public required string EndDate { get; init; }

    /// <summary>Unix seconds of the most recent fill that touched this position.</summary>
    [JsonPropertyName("last_event_at")]
    public required long LastEventAt { get; init; }

    /// <summary>Unix seconds of the earliest buy fill for this position.</summary>
    [JsonPropertyName("first_entry_at")]
    public required long FirstEntryAt { get; init; }

    /// <summary>User's username, or empty.</summary>
    [JsonPropertyName("name")]
    public required string Name { get; init; }

    /// <summary>User's profile image URL, or empty.</summary>
    [JsonPropertyName("profile_image")]
    public required string ProfileImage { get; init; }

    /// <summary>Whether the user is verified on Polymarket.</summary>
    [JsonPropertyName("verified")]
    public required bool Verified { get; init; }
}
