using NLog;
using GalmeLia.App.Managers.Secrets;
using GalmeLia.Stock;

namespace GalmeLia.App.Managers.Polymarket;

/// <summary>
/// The single place that reads and writes the Polymarket Builder relayer key.
/// </summary>
public sealed class PolymarketRelayerKey : IStockSetup
{
    /// <summary>
    /// The account the relayer key is stored under. Shared by every profile, because a stock's
    /// setup needs no private keys and the key is independent of any profile.
    /// </summary>
    private const string Account = "Polymarket-RelayerKey";

    private readonly ISecretStore _store;
    private readonly ILogger _logger;

    public PolymarketRelayerKey(ISecretStore store, ILogger logger)
    {
        _store = store;
        _logger = logger;
    }

    public bool CanStore => _store.IsAvailable;

    /// <summary>
    /// Whether a relayer key is stored. Touches the secret store (which may raise an OS prompt), so
    /// the wallet checks it once - on startup and again after the key configuration is closed,
    /// whether the key was just saved or deleted - and never on its polling cadence.
    /// </summary>
    public bool Exists => _store.IsAvailable && _store.Exists(Account);

    public void Save(string key)
    {
        // Trimmed so that whitespace carried along from a paste is never stored as part of the
        // key.
        _store.Save(Account, key.Trim());
        _logger.Info("Polymarket relayer key saved");
    }

    public void Delete()
    {
        _store.Delete(Account);
        _logger.Info("Polymarket relayer key deleted");
    }

    public void Apply(IStock stock)
    {
        // Stocks of other types are left as they are. With no store or no stored key this passes
        // null, which replaces any key set earlier.
        if (stock is global::Polymarket.Stock.PolymarketStock polymarket)
            polymarket.SetRelayerKey(Exists ? _store.Load(Account) : null);
    }
}
