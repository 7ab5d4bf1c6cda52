namespace GalmeLia.App.Cloud
{
    /// <summary>
    /// An error body as the cloud writes it: {"error": "..."}.
    /// </summary>
    public sealed record CloudError(string Error);
}
