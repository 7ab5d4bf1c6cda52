/*
 * Splits currency types into crypto and fiat, numbered 0 and 1.
 */
namespace SyvoBex.Net.Api;

public enum CurrencyType
{
    Crypto = 0,
    Fiat = 1,
}
