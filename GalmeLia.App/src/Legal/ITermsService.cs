namespace GalmeLia.App.Legal;

/// <summary>
/// Resolves where the app's official Terms &amp; Conditions live. Two places are
/// consulted in order: the GalmeLia website's latest release record, then a
/// local resources file shipped with the app. Neither touches the exchange
/// account — this is purely a link/metadata lookup for the title bar.
/// </summary>
public interface ITermsService
{
    /// <summary>Loads terms info, website record first, then the local resources file.</summary>
    Task<TermsInfo> LoadAsync(CancellationToken ct);
}
