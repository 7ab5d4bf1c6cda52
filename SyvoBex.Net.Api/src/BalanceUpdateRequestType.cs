/*
 * Two-member enum whose names separate a credit from a debit, numbered 0 and 1.
 */
namespace SyvoBex.Net.Api;

public enum BalanceUpdateRequestType
{
    Credit = 0,
    Debit = 1,
}
