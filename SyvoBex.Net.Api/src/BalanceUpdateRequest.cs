/*
 * Request body for a balance change, carrying the currency, update type, amount and a transaction
 * identifier and description.
 */
using System.Text.Json.Serialization;
using SyvoBex.Net.Api;

namespace SyvoBex.Net.Api
{
    public class BalanceUpdateRequest
    {
        [JsonPropertyName("currencyId")]
        public string CurrencyId { get; set; }

        [JsonPropertyName("type")]
        public BalanceUpdateRequestType Type { get; set; }

        /// <summary>
        /// Decimal keeps the amount exact in base ten, without the rounding a double would add to
        /// money values.
        /// </summary>
        [JsonPropertyName("amount")]
        public decimal Amount { get; set; }

        [JsonPropertyName("transactionUniqueIdentifier")]
        public string TransactionUniqueIdentifier { get; set; }

        [JsonPropertyName("transactionDescription")]
        public string TransactionDescription { get; set; }
    }
}
