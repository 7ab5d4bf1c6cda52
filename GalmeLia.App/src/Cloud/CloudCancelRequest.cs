/*
 * Request body naming, by code, the cloud connection to cancel.
 */
namespace GalmeLia.App.Cloud
{
    public sealed record CloudCancelRequest(string Code);
}
