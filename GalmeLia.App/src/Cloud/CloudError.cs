namespace GalmeLia.App.Cloud;

/// A JSON body the cloud returns with a non-2xx status. Only the message is
/// ever read out of it.
public sealed record CloudError(string Error);
