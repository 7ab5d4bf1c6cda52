namespace GalmeLia.App.Managers.Secrets;

/// <summary>
/// Secure storage for account secrets per-exchange credential secret
/// (private key / sponsored API key), keyed by account name. Backed by the
/// OS secret store: DPAPI on Windows, the login keyring on Linux (libsecret/
/// freedesktop Secret Service). Values are never written to the settings
/// database — only the account name is stored.
/// </summary>
public interface ISecretStore
{
    /// <summary>
    /// False only when no secret-store backend is reachable on Linux (no
    /// libsecret / D-Bus Secret Service). On such systems the login flow
    /// forces password mode because secrets cannot persist.
    /// </summary>
    bool IsAvailable { get; }

    /// <summary>
    /// Overwrites any secret already stored under this account name; only the name itself goes to
    /// the settings database.
    /// </summary>
    void Save(string account, string secret);

    /// <returns>The stored secret, or null when none exists.</returns>
    string Load(string account);

    /// <summary>
    /// Removes only this account's secret, unlike Clear, which wipes every stored credential.
    /// </summary>
    void Delete(string account);

    /// <summary>
    /// Lets callers test for a secret without reading it back through Load.
    /// </summary>
    bool Exists(string account);

    /// <summary>Deletes every stored credential secret — the "require login"
    /// path for a moved data directory (a copied Trader database must not
    /// log in with another copy's stale secrets).</summary>
    void Clear();
}
