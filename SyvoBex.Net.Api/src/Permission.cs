/*
 * Fifteen permissions, valued 0 to 14 in alphabetical order; a member inserted mid-list without
 * its own value would take its predecessor's value plus one and duplicate the next member.
 */
namespace SyvoBex.Net.Api;

public enum Permission
{
    APIKeyCanAdmin = 0,
    AppsCanAdmin = 1,
    CategoryCanAdmin = 2,
    EventCanAdmin = 3,
    EventGroupCanAdmin = 4,
    ExternalTransfersEnabled = 5,
    MarketCanAdmin = 6,
    MarketTypeCanAdmin = 7,
    OrderCanViewAll = 8,
    SubCategoryCanAdmin = 9,
    TradeCanViewAll = 10,
    WalletAPIKeyCanAdmin = 11,
    WalletCanAdjustBalance = 12,
    WalletCanUpdateOverdraft = 13,
    WalletCanViewAll = 14,
}
