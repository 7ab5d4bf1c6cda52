/*
 * Presents the Betfair Exchange through the GalmeLia stock interface by wrapping a REST client, a
 * stream client, a score client and a licence client. Wiring builds those clients. Sign-in starts
 * a keep-alive loop and reads the subscription, and once that is active CompleteLoginAsync reads
 * the currency and the GBP rate used for stream sizes. Browsing, book and order calls go over
 * REST, while the stream pushes price and order changes that are reshaped into the interface's
 * events. Bet-to-market links and matched totals sit in one shared fills store, fed by REST
 * replies and stream messages alike. The keep-alive, balance and score loops stop when the
 * lifetime token source is cancelled.
 */
using Betfair.Net;
using Betfair.Net.Api;
using Betfair.Net.Jurisdictions;
using Betfair.Net.Licensing;
using Betfair.Net.Score;
using Betfair.Net.Telemetry;
using GalmeLia.Net.Models;
using GalmeLia.Stock;
using GalmeLia.Stock.Account;
using GalmeLia.Stock.Discovery;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Prices;
using GalmeLia.Stock.Stream;
using StockTrade = GalmeLia.Stock.Account.StockTrade;
using Betfair.Stock.Account;
using Betfair.Stock.Discovery;
using Betfair.Stock.Games;
using Betfair.Stock.Orders;
using Betfair.Stock.Prices;
using Betfair.Stock.Stream;
using Betfair.Stock.Telemetry;
using System.Collections.Concurrent;
using System.Globalization;
using Microsoft.Extensions.Logging;


namespace Betfair.Stock;

/// <summary>
/// Betfair Exchange as a <see cref="GalmeLia.Stock.IStock"/>.
/// </summary>
public sealed partial class BetfairStock : BetStock, IStock, IDisposable
{
    /// <summary>
    /// The most markets one catalogue request may return. It is also the upper bound
    /// GetMarketsAsync clamps a caller's limit to, so a limit of 5000 becomes 1000 and 0 becomes 1.
    /// </summary>
    private const int CatalogueLimit = 1000;
    /// <summary>
    /// How many market ids go into one book request. The same size cuts the market id lists for
    /// name lookups and commission reads, so 250 markets make three calls of 100, 100 and 50.
    /// </summary>
    private const int BookChunk = 100;
    /// <summary>
    /// How many event ids go into one catalogue request in GetEventMarketsAsync and
    /// GetMainMarketsAsync.
    /// </summary>
    private const int CatalogueChunk = 100;
    /// <summary>
    /// The error code from the subscription history call that CheckSubscriptionAsync reads as a
    /// definite None rather than Unknown.
    /// </summary>
    private const string NoSubscription = "DSC-0037";

    /// <summary>
    /// Pause between keep-alive calls; the first call comes only after one full interval.
    /// </summary>
    private static readonly TimeSpan KeepAliveEvery = TimeSpan.FromMinutes(15);
    /// <summary>
    /// Pause between balance pushes after the first one, which SubscribeBalancesAsync sends at
    /// once.
    /// </summary>
    private static readonly TimeSpan BalanceEvery = TimeSpan.FromSeconds(30);
    /// <summary>
    /// Pause between score rounds while any event is watched.
    /// </summary>
    private static readonly TimeSpan GameEvery = TimeSpan.FromSeconds(5);
    /// <summary>
    /// Longest gap between timeline fetches for a watched event whose score key has not changed.
    /// </summary>
    private static readonly TimeSpan TimelineEvery = TimeSpan.FromSeconds(30);

    /// <summary>
    /// Assigned only in Wire, so it stays null until one of the wiring paths has run; the same
    /// holds for the licence client below.
    /// </summary>
    private BetfairScoreClient _scores = null!;
    private BetfairLicenseClient _licenses = null!;
    /// <summary>
    /// Vendor client id from the last CheckSubscriptionAsync that got one. While it is null, the
    /// code request, code confirm and issue calls refuse locally and never contact the licence
    /// service.
    /// </summary>
    private string? _vendorId;
    /// <summary>
    /// Event ids being polled for scores, each with its last score key and timeline; an entry
    /// leaves when its update reports the event ended.
    /// </summary>
    private readonly ConcurrentDictionary<string, BetfairGameWatch> _games = new();
    /// <summary>
    /// 1 while a score polling loop runs, 0 otherwise. It is swapped with Interlocked so that only
    /// one loop starts, and it is reset in the loop's finally block.
    /// </summary>
    private int _polling;

    /// <summary>32-char limit on a customer order reference.</summary>
    private const int OrderRefLength = 32;
    /// <summary>
    /// Page size for listing current orders, and the cap on how many cleared orders one read asks
    /// for.
    /// </summary>
    private const int OrderPage = 1000;
    /// <summary>
    /// Markets per profit-and-loss request in GetPositionsAsync.
    /// </summary>
    private const int ProfitChunk = 50;

    /// <summary>
    /// 1 once an order stream subscription has been started and has not failed; see
    /// EnsureOrdersAsync.
    /// </summary>
    private int _ordersOn;
    private BetfairRestClient? _rest;
    private BetfairStreamClient? _stream;
    /// <summary>
    /// Empty until SetCredentials runs; SignInAsync declines to log in while either this or the
    /// password is empty.
    /// </summary>
    private string _username = string.Empty;
    private string _password = string.Empty;
    private BetfairJurisdiction _jurisdiction;
    /// <summary>
    /// Currency code from the account details, set in CompleteLoginAsync. While it is null,
    /// StreamRateAsync answers 1 and balances carry an empty currency.
    /// </summary>
    private string? _currency;
    /// <summary>
    /// Shared per-bet store: it records which market each bet id belongs to, plus its matched total
    /// and trades. Placement, current-order lists, REST books and stream order changes all feed it.
    /// </summary>
    private readonly BetfairFills _fills = new();
    /// <summary>
    /// Multiplier from GBP to the account currency, applied to stream sizes; it stays 1 until
    /// CompleteLoginAsync sets it.
    /// </summary>
    private decimal _streamRate = 1m;
    /// <summary>
    /// Lifetime of the background loops. Dispose cancels it, and each sign-in replaces it, so loops
    /// started under an older token stop.
    /// </summary>
    private CancellationTokenSource? _life;

    public event Action<StockPriceUpdate>? PriceUpdated;
    public event Action<IReadOnlyList<StockBalance>>? BalancesUpdated;
    public event Action<StockLink>? LinkChanged;
    public event Action<StockGameUpdate>? GameUpdated;
    public event Action<StockOrderUpdate>? OrderUpdated;

    /// <summary>
    /// Reads the stream's link state, or Closed when no stream has been wired yet.
    /// </summary>
    public StockLink Link => _stream?.Link ?? StockLink.Closed;
    /// <summary>
    /// Starts as Unknown and is replaced by each CheckSubscriptionAsync result during sign-in and
    /// probing.
    /// </summary>
    public BetfairSubscription Subscription { get; private set; } = BetfairSubscription.Unknown();

    /// <summary>The signed-in account, once the session is up.</summary>
    public StockAccount? Account { get; private set; }

    /// <summary>
    /// The account's currency as Betfair reports it.
    /// </summary>
    public string? Currency => _currency;

    /// <summary>
    /// Leaves everything unwired; SetCredentials must run before any method that uses the REST
    /// client or the stream.
    /// </summary>
    public BetfairStock()
    {
    }

    /// <summary>
    /// Wires an existing REST client with no credentials. Sign-in then only succeeds if that client
    /// already holds a session token, and a later SetCredentials throws because a client is already
    /// set.
    /// </summary>
    public BetfairStock(BetfairRestClient rest)
    {
        Wire(rest);
    }

    /// <summary>
    /// One-shot configuration: once a REST client exists, from here or from the constructor, a
    /// second call throws.
    /// </summary>
    public override void SetCredentials(string appId, string apiKey, string walletId)
    {
        if (_rest is not null)
            throw new InvalidOperationException("Credentials are already set for this stock instance.");

        // Only the user name is trimmed; the password goes to Betfair exactly as given.
        _username = appId.Trim();
        _password = apiKey;
        // The wallet id names a jurisdiction and is matched case-insensitively against the enum;
        // an unrecognised value falls back to Global.
        _jurisdiction = Enum.TryParse(walletId, ignoreCase: true, out BetfairJurisdiction j)
            ? j
            : BetfairJurisdiction.Global;
        // Each wiring creates its own HttpClient instances: one here for REST, and two in Wire for
        // scores and licences.
        Wire(new BetfairRestClient(new HttpClient(), BetfairAppKey.Value, Logger));
    }

    /// <summary>
    /// Builds the score, licence and stream clients around the REST client. It routes the stream's
    /// link, market, order and fault events into this class's events and the attached run.
    /// </summary>
    private void Wire(BetfairRestClient rest)
    {
        _rest = rest;
        _rest.LogRaw = LogRaw;
        _scores = new BetfairScoreClient(new HttpClient(), Logger) { LogRaw = LogRaw };
        _licenses = new BetfairLicenseClient(new HttpClient(), Logger) { LogRaw = LogRaw };
        // The session token is passed as a getter, so each time the stream reads it, it gets
        // whatever token the REST client holds then, including one obtained after wiring.
        _stream = new BetfairStreamClient(rest.AppKey, () => _rest.SessionToken, Logger);
        _stream.LinkChanged += link =>
        {
            // Link changes are logged before being re-raised to subscribers of LinkChanged.
            Logger.LogInformation("LINK Betfair stream {Link}", link);
            LinkChanged?.Invoke(link);
        };
        _stream.MarketChanged += OnMarketChange;
        _stream.OrderChanged += OnOrderChange;
        // Stream faults are reported to the run as step faults; when no run is attached they go
        // nowhere.
        _stream.Faulted += ex => Run?.Fault(RunFaultKind.Step, ex);
    }

    /// <summary>The Betfair run this acts for, once one is attached.</summary>
    public BetfairRun? Run { get; set; }

    /// <summary>
    /// No order capability is advertised, whatever is asked.
    /// </summary>
    public bool Supports(StockOrderCapability capability) => false;

    /// <summary>
    /// Account, market and order capabilities are claimed; every other capability answers false.
    /// </summary>
    public bool Supports(StockCapability capability)
        => capability is StockCapability.Account or StockCapability.Markets or StockCapability.Orders;

    public async Task<bool> LoginAsync(CancellationToken ct = default)
    {
        // A missing application key is raised before any network call.
        if (string.IsNullOrEmpty(_rest!.AppKey))
            throw new InvalidOperationException("Betfair: this build carries no application key.");
        try
        {
            // Cancellation passes through untouched. Any other failure is recorded on the run as a
            // Connect step with a short reason, then rethrown.
            return await SignInAsync(ct);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            Run?.Step(RunStage.Connect, Reason(ex));
            throw;
        }
    }

    /// <summary>
    /// Signs in with the stored credentials unless the REST client already holds a session token.
    /// It then restarts the keep-alive loop, reads the subscription and reports it to the run. The
    /// result is true even for an unlicensed account, because CompleteLoginAsync runs only for an
    /// active subscription and the licence steps are left to the caller. It returns false only when
    /// there is no token and no credentials, and throws when Betfair refuses the login.
    /// </summary>
    private async Task<bool> SignInAsync(CancellationToken ct)
    {
        if (string.IsNullOrEmpty(_rest!.SessionToken))
        {
            if (_username.Length == 0 || _password.Length == 0)
            {
                Run?.Step(RunStage.Connect, "no credentials");
                return false;
            }
            ApiResponse<IdentityResponse> login = await _rest.LoginAsync(_username, _password, _jurisdiction, ct);
            // The thrown message starts with "Betfair: ", which Reason strips back to the code for
            // the run.
            if (!login.IsSuccess)
                throw new InvalidOperationException("Betfair: " + (login.ErrorCode ?? login.Error));
        }
        // Cancelling the previous lifetime stops the old keep-alive loop, and any balance or score
        // loop bound to that token, before a new source takes over.
        _life?.Cancel();
        _life = new CancellationTokenSource();
        _ = KeepAliveAsync(_life.Token);
        // Also stores the vendor id as a side effect, which decides the branch below and whether
        // the licence calls can run.
        Subscription = await CheckSubscriptionAsync(ct);
        Logger.LogInformation("Betfair login: subscription={Status} until={Until} {Error}",
            Subscription.Status, Subscription.ExpiresAt, Subscription.Error);
        // No vendor id means the subscription could not be read. The Connect step then carries the
        // subscription's error, or "no vendor id" when there is none.
        if (_vendorId is null)
            Run?.Step(RunStage.Connect, Subscription.Error ?? "no vendor id");
        else
        {
            Run?.Step(RunStage.Subscription, vendorId: _vendorId);
            // The Connect step carries no reason when the subscription is active; otherwise it
            // carries the status name, such as Expired or None.
            Run?.Step(RunStage.Connect, Subscription.Status == BetfairSubscriptionStatus.Active
                ? null : Subscription.Status.ToString());
        }
        if (IsLicensed)
            await CompleteLoginAsync(ct);
        return true;
    }

    /// <summary>
    /// Turns an exception into a short reason for the run. For this class's own errors it keeps the
    /// text after the "Betfair: " prefix, so "Betfair: X" becomes "X". For any other exception it
    /// gives only the type name, so message text from elsewhere is not passed on.
    /// </summary>
    private static string Reason(Exception ex)
        => ex is InvalidOperationException
            && ex.Message.StartsWith("Betfair: ", StringComparison.Ordinal)
            ? ex.Message["Betfair: ".Length..]
            : ex.GetType().Name;

    /// <summary>True only while a subscription is active on the account.</summary>
    public bool IsLicensed => Subscription.Status == BetfairSubscriptionStatus.Active;

    /// <summary>
    /// Finishes a sign-in once a subscription is active: checks the account
    /// details and starts the stream. Called from <see cref="LoginAsync"/>
    /// once licensed, or from <see cref="ActivateLicenseAsync"/> after
    /// activation.
    /// </summary>
    public async Task CompleteLoginAsync(CancellationToken ct = default)
    {
        // Any failure throws before the currency or the account is touched, so both keep their
        // earlier values.
        ApiResponse<AccountDetails> details = await _rest!.GetAccountDetailsAsync(ct);
        if (!details.IsSuccess)
            throw new InvalidOperationException("Betfair: " + (details.ErrorCode ?? details.Error));
        // The currency must be set before StreamRateAsync, which reads it.
        _currency = details.Data?.CurrencyCode;
        _streamRate = await StreamRateAsync(ct);
        // The account is named by the sign-in user name when there is one, otherwise by the
        // holder's first and last names from the details.
        Account = new StockAccount { Address = _username.Length > 0 ? _username : FullName(details.Data), Kind = "Betfair" };
        Logger.LogInformation("Betfair account ready: currency={Currency}", _currency);
        Run?.Step(RunStage.Account);
    }

    /// <summary>
    /// First licence step: asks the licence service to send a code to the address. Without a vendor
    /// id it makes no call and answers Other with no retry delay.
    /// </summary>
    public async Task<BetfairCodeResult> RequestCodeAsync(string address, CancellationToken ct = default)
    {
        if (_vendorId is null)
            return new BetfairCodeResult(BetfairCodeRefusal.Other, 0);
        Logger.LogInformation("LICENCE request code: vendor={Vendor} address={Address}", _vendorId, MaskAddress(address));
        Run?.Step(RunStage.RequestCode);
        CodeResponse reply = await _licenses.RequestCodeAsync(_vendorId, address, ct);
        BetfairCodeResult result = ToCodeResult(reply);
        // The EnterCode step carries no reason on success. On refusal it prefers the service's raw
        // refusal text over the mapped enum name.
        Run?.Step(RunStage.EnterCode, result.Refusal == BetfairCodeRefusal.None ? null : reply.Refusal ?? result.Refusal.ToString());
        Logger.LogInformation("LICENCE request code result: {Refusal} retryAfter={Retry}s {Error}",
            result.Refusal, result.RetryAfterSeconds, reply.Error);
        return result;
    }

    /// <summary>
    /// Second licence step: checks the code the user received. Like RequestCodeAsync, it refuses
    /// locally when no vendor id is known.
    /// </summary>
    public async Task<BetfairCodeResult> ConfirmCodeAsync(string address, string code, CancellationToken ct = default)
    {
        // Copied once so the null check and the call see the same value, even if a subscription
        // check replaces the field meanwhile.
        string? vendor = _vendorId;
        if (vendor is null)
            return new BetfairCodeResult(BetfairCodeRefusal.Other, 0);
        // Only the code's length is logged, never its digits.
        Logger.LogInformation("LICENCE confirm code: vendor={Vendor} address={Address} digits={Digits}",
            vendor, MaskAddress(address), code.Length);
        CodeResponse reply = await _licenses.ConfirmCodeAsync(vendor, address, code, ct);
        BetfairCodeResult result = ToCodeResult(reply);
        Run?.Step(RunStage.ConfirmCode, result.Refusal == BetfairCodeRefusal.None ? null : reply.Refusal ?? result.Refusal.ToString());
        Logger.LogInformation("LICENCE confirm code result: {Refusal} {Error}", result.Refusal, reply.Error);
        return result;
    }

    /// <summary>
    /// Third licence step: asks the licence service for a token for this vendor id. Success needs
    /// both a successful reply and a non-empty token; anything else becomes a refusal.
    /// </summary>
    public async Task<BetfairLicenseResult> IssueLicenseAsync(CancellationToken ct = default)
    {
        string? vendor = _vendorId;
        if (vendor is null)
            return new BetfairLicenseResult(null, BetfairLicenseRefusal.Other, "no vendor id");
        Logger.LogInformation("LICENCE issue: vendor={Vendor}", vendor);
        LicenseResponse reply = await _licenses.IssueAsync(vendor, ct);
        if (reply.IsSuccessful && !string.IsNullOrEmpty(reply.Token))
        {
            Logger.LogInformation("LICENCE issued: status={Status} expires={Expires}", reply.Status, reply.ExpiresAt);
            Run?.Step(RunStage.Issue);
            return new BetfairLicenseResult(reply.Token, BetfairLicenseRefusal.None, null);
        }
        Logger.LogWarning("Betfair licence refused: {Refusal} {Error}", reply.Refusal, reply.Error);
        Run?.Step(RunStage.Issue, reply.Refusal ?? "Other");
        // Refusal texts that are unknown or missing map to Other, and the raw error text is
        // returned alongside.
        BetfairLicenseRefusal refusal = reply.Refusal switch
        {
            "EmailNotConfirmed" => BetfairLicenseRefusal.EmailNotConfirmed,
            "Blocked" => BetfairLicenseRefusal.Blocked,
            "VendorSessionDown" => BetfairLicenseRefusal.VendorDown,
            "BetfairRefused" => BetfairLicenseRefusal.BetfairRefused,
            "Unreachable" => BetfairLicenseRefusal.Unreachable,
            _ => BetfairLicenseRefusal.Other,
        };
        return new BetfairLicenseResult(null, refusal, reply.Error);
    }

    /// <summary>
    /// Last licence step: hands the issued token to Betfair to activate the subscription. It
    /// returns null on success, otherwise Betfair's error code, its error text, or "FAIL" when both
    /// are missing. CompleteLoginAsync is not called from here.
    /// </summary>
    public async Task<string?> ActivateLicenseAsync(string token, CancellationToken ct = default)
    {
        Logger.LogInformation("LICENCE activate on Betfair");
        ApiResponse<string> reply = await _rest!.ActivateSubscriptionAsync(token, ct);
        if (reply.IsSuccess)
        {
            Logger.LogInformation("LICENCE activated on Betfair: {Answer}", reply.Data);
            Run?.Step(RunStage.Activate);
            return null;
        }
        Logger.LogWarning("Betfair refused to activate the licence: {Error}", reply.ErrorCode ?? reply.Error);
        Run?.Step(RunStage.Activate, reply.ErrorCode ?? reply.Error ?? "FAIL");
        return reply.ErrorCode ?? reply.Error ?? "FAIL";
    }

    /// <summary>
    /// Re-reads the subscription and, only if it is active, makes one small event type listing to
    /// see whether betting calls are accepted. An inactive subscription returns false without that
    /// second call.
    /// </summary>
    public async Task<bool> ProbeAccessAsync(CancellationToken ct = default)
    {
        Subscription = await CheckSubscriptionAsync(ct);
        if (!IsLicensed)
        {
            Logger.LogInformation("LICENCE probe: subscription {Status} until {Until} {Error}",
                Subscription.Status, Subscription.ExpiresAt, Subscription.Error);
            return false;
        }
        // The listing is filtered to a single event type, "1", which keeps the answer small; the
        // listing's success is the probe's result.
        ApiResponse<List<EventTypeResult>> probe = await _rest!.ListEventTypesAsync(
            new MarketFilter { EventTypeIds = ["1"] }, ct);
        Logger.LogInformation("LICENCE probe: subscription Active until {Until}, betting {Betting}",
            Subscription.ExpiresAt, probe.IsSuccess ? "open" : (probe.ErrorCode ?? probe.Error));
        return probe.IsSuccess;
    }

    /// <summary>A log-safe form of an address the user has typed.</summary>
    static string MaskAddress(string address)
    {
        int at = address.IndexOf('@');
        return at > 1
            ? address[0] + "***" + address[(at - 1)..]
            : "***" + address[Math.Max(at, 0)..];
    }

    /// <summary>
    /// Success maps to None with no delay, while a refusal keeps the service's retry-after seconds.
    /// Three different "not sent" texts all mean the user must ask for a code first.
    /// </summary>
    private static BetfairCodeResult ToCodeResult(CodeResponse reply)
        => reply.IsSuccessful
            ? new BetfairCodeResult(BetfairCodeRefusal.None, 0)
            : new BetfairCodeResult(reply.Refusal switch
            {
                "InvalidAddress" => BetfairCodeRefusal.InvalidAddress,
                "Blocked" => BetfairCodeRefusal.Blocked,
                "Throttled" => BetfairCodeRefusal.Throttled,
                "NotSent" or "NoCode" or "CodeMissing" => BetfairCodeRefusal.AskFirst,
                "Expired" => BetfairCodeRefusal.Expired,
                "TooManyAttempts" => BetfairCodeRefusal.TooManyAttempts,
                "WrongCode" => BetfairCodeRefusal.WrongCode,
                "Unreachable" => BetfairCodeRefusal.Unreachable,
                _ => BetfairCodeRefusal.Other,
            }, reply.RetryAfterSeconds);

    /// <summary>
    /// The exchange's rate for the account's currency, to apply to the sizes
    /// the stream sends: Betfair quotes GBP there whatever the account's
    /// currency. 1 when the account is GBP or no rate is offered.
    /// </summary>
    private async Task<decimal> StreamRateAsync(CancellationToken ct)
    {
        // A GBP account needs no conversion, and neither does an unknown currency.
        if (_currency is null || _currency == "GBP") return 1m;
        // Rates are asked for from a GBP base, then the account currency is matched
        // case-insensitively.
        List<CurrencyRate>? rates = (await _rest!.ListCurrencyRatesAsync("GBP", ct)).Data;
        decimal? rate = rates?.FirstOrDefault(x =>
            string.Equals(x.CurrencyCode, _currency, StringComparison.OrdinalIgnoreCase))?.Rate;
        // A missing, zero or negative rate falls back to 1, so stream sizes stay in GBP and a
        // warning records it.
        if (rate is null or <= 0)
        {
            Logger.LogWarning("Betfair has no GBP rate for {Currency}; stream sizes stay in GBP", _currency);
            return 1m;
        }
        Logger.LogInformation("Betfair stream sizes converted from GBP to {Currency} at {Rate}", _currency, rate);
        return rate.Value;
    }

    /// <summary>The holder's name from account details, for naming the account.</summary>
    private static string FullName(AccountDetails? details)
        => $"{details?.FirstName} {details?.LastName}".Trim();

    /// <summary>
    /// Asks Betfair for the account's subscription. Active, Expired or None
    /// is definite; anything that could not be read is Unknown, so a bad
    /// answer never looks like a missing licence.
    /// </summary>
    public async Task<BetfairSubscription> CheckSubscriptionAsync(CancellationToken ct = default)
    {
        // The vendor id is read first; without it the subscription is Unknown, carrying the error
        // that was returned.
        ApiResponse<string> vendor = await _rest!.GetVendorClientIdAsync(ct);
        if (!vendor.IsSuccess || string.IsNullOrEmpty(vendor.Data))
            return BetfairSubscription.Unknown(vendor.ErrorCode ?? vendor.Error);
        // Stored even when the history read below fails, so the licence calls can still run.
        _vendorId = vendor.Data;
        ApiResponse<List<SubscriptionHistoryItem>> history = await _rest.GetSubscriptionHistoryAsync(vendor.Data, ct);
        // A failed history read counts as None only for the no-subscription code; any other
        // failure is Unknown.
        if (!history.IsSuccess)
            return history.ErrorCode == NoSubscription
                ? new BetfairSubscription(BetfairSubscriptionStatus.None)
                : BetfairSubscription.Unknown(history.ErrorCode ?? history.Error);
        List<SubscriptionHistoryItem> items = history.Data ?? [];
        if (items.Count == 0)
            return new BetfairSubscription(BetfairSubscriptionStatus.None);
        // Any ACTIVATED entry makes the subscription Active with that entry's expiry, whatever the
        // other entries say.
        SubscriptionHistoryItem? active = items.FirstOrDefault(i =>
            string.Equals(i.SubscriptionStatus, "ACTIVATED", StringComparison.OrdinalIgnoreCase));
        if (active is not null)
            return new BetfairSubscription(BetfairSubscriptionStatus.Active, active.ExpiryDateTime);
        // With no active entry, the expiry reported is the latest across all entries, using each
        // entry's expiry date or, when that is missing, its expired date.
        return new BetfairSubscription(BetfairSubscriptionStatus.Expired,
            items.Max(i => i.ExpiryDateTime ?? i.ExpiredDateTime));
    }

    /// <summary>
    /// Repeats the keep-alive call every 15 minutes until the token is cancelled. A failed call is
    /// only logged, and the loop carries on to the next interval. Cancellation during the wait or
    /// the call ends the loop quietly.
    /// </summary>
    private async Task KeepAliveAsync(CancellationToken ct)
    {
        try
        {
            while (!ct.IsCancellationRequested)
            {
                await Task.Delay(KeepAliveEvery, ct);
                ApiResponse<IdentityResponse> keep = await _rest!.KeepAliveAsync(ct);
                if (!keep.IsSuccess)
                    Logger.LogWarning("Betfair keepAlive failed: {Error}", keep.Error);
            }
        }
        catch (OperationCanceledException)
        {
        }
    }

    /// <summary>
    /// Stops the background loops tied to the lifetime token and disposes the stream.
    /// </summary>
    public void Dispose()
    {
        _life?.Cancel();
        _stream?.Dispose();
    }

    public async Task<IReadOnlyList<StockBalance>> GetBalancesAsync(CancellationToken ct = default)
    {
        // Any failure, or a reply without data, gives an empty list rather than an exception.
        ApiResponse<AccountFunds> funds = await _rest!.GetAccountFundsAsync(ct);
        if (!funds.IsSuccess || funds.Data is null)
            return [];
        return
        [
            new StockBalance
            {
                Currency = _currency ?? string.Empty,
                Available = funds.Data.AvailableToBetBalance,
                // Betfair has no statement total: cash in hand is what is
                // free to bet plus what is held against open orders.
                Total = funds.Data.AvailableToBetBalance + Math.Abs(funds.Data.Exposure),
            },
        ];
    }

    /// <summary>
    /// Sends one balance push at once, then starts a loop that pushes every 30 seconds on the
    /// lifetime token in force now; a later sign-in that replaces the token stops this loop. Each
    /// call starts another loop.
    /// </summary>
    public async Task SubscribeBalancesAsync(CancellationToken ct = default)
    {
        await PushBalancesAsync(ct);
        CancellationToken life = _life?.Token ?? CancellationToken.None;
        _ = Task.Run(async () =>
        {
            try
            {
                while (!life.IsCancellationRequested)
                {
                    await Task.Delay(BalanceEvery, life);
                    await PushBalancesAsync(life);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }, CancellationToken.None);
    }

    /// <summary>
    /// Reads and raises balances only when someone is listening. A failed read is logged and
    /// faulted on the run but not thrown, so the polling loop keeps going.
    /// </summary>
    private async Task PushBalancesAsync(CancellationToken ct)
    {
        try
        {
            if (BalancesUpdated is null)
                return;
            IReadOnlyList<StockBalance> balances = await GetBalancesAsync(ct);
            BalancesUpdated.Invoke(balances);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            Logger.LogError(ex, "BALANCE Betfair read failed");
            Run?.Fault(RunFaultKind.Step, ex);
        }
    }

    /// <summary>
    /// Lists event types under the browse filter, drops entries without an id, uses the id as the
    /// name when the name is missing, and sorts by name ignoring case. A failed call throws.
    /// </summary>
    public async Task<IReadOnlyList<BetfairSport>> GetSportsAsync(
        BetfairBrowse browse, CancellationToken ct = default)
    {
        ApiResponse<List<EventTypeResult>> result = await _rest!.ListEventTypesAsync(Filter(browse), ct);
        Throw(result.IsSuccess, result.Error);
        return (result.Data ?? [])
            .Where(x => x.EventType?.Id is not null)
            .Select(x => new BetfairSport(x.EventType!.Id!, x.EventType.Name ?? x.EventType.Id!, x.MarketCount))
            .OrderBy(x => x.Name, StringComparer.OrdinalIgnoreCase)
            .ToList();
    }

    /// <summary>
    /// The next level under a sport: countries for racing, which has one,
    /// competitions for the rest.
    /// </summary>
    public async Task<IReadOnlyList<BetfairGroup>> GetGroupsAsync(
        string sportId, BetfairBrowse browse, CancellationToken ct = default)
    {
        // Each level starts from the same browse filter, narrowed to the sport.
        MarketFilter filter = Filter(browse);
        filter.EventTypeIds = [sportId];
        // For racing the groups are countries: the country code serves as both id and name, and
        // the group is marked as a country. Countries come back in Betfair's order, while
        // competitions are sorted by name.
        if (BetfairSportIds.IsRacing(sportId))
        {
            ApiResponse<List<CountryCodeResult>> countries = await _rest!.ListCountriesAsync(filter, ct);
            Throw(countries.IsSuccess, countries.Error);
            return (countries.Data ?? [])
                .Where(c => !string.IsNullOrEmpty(c.CountryCode))
                .Select(c => new BetfairGroup(c.CountryCode!, c.CountryCode!, c.CountryCode, c.MarketCount, true))
                .ToList();
        }
        ApiResponse<List<CompetitionResult>> result = await _rest!.ListCompetitionsAsync(filter, ct);
        Throw(result.IsSuccess, result.Error);
        return (result.Data ?? [])
            .Where(c => c.Competition?.Id is not null)
            .Select(c => new BetfairGroup(c.Competition!.Id!, c.Competition.Name ?? c.Competition.Id!,
                c.CompetitionRegion, c.MarketCount, false))
            .OrderBy(g => g.Name, StringComparer.OrdinalIgnoreCase)
            .ToList();
    }

    /// <summary>Events under a sport, limited to one group when it is given.</summary>
    public async Task<IReadOnlyList<BetfairEvent>> GetEventsAsync(
        string sportId, BetfairBrowse browse, CancellationToken ct = default)
        => await GetEventsAsync(sportId, browse, null, ct);

    /// <summary>
    /// A country group narrows by market country, and any other group by competition id. With no
    /// group, every event of the sport inside the browse filter is listed.
    /// </summary>
    public async Task<IReadOnlyList<BetfairEvent>> GetEventsAsync(
        string sportId, BetfairBrowse browse, BetfairGroup? group, CancellationToken ct = default)
    {
        MarketFilter filter = Filter(browse);
        filter.EventTypeIds = [sportId];
        if (group is not null && group.IsCountry) filter.MarketCountries = [group.Id];
        else if (group is not null) filter.CompetitionIds = [group.Id];
        ApiResponse<List<EventResult>> result = await _rest!.ListEventsAsync(filter, ct);
        Throw(result.IsSuccess, result.Error);
        return (result.Data ?? [])
            .Where(x => x.Event?.Id is not null)
            .Select(x => new BetfairEvent(x.Event!.Id!, x.Event.Name ?? x.Event.Id!,
                x.Event.CountryCode, x.Event.Venue, x.Event.OpenDate))
            .ToList();
    }

    /// <summary>
    /// Every market in the events, a hundred events per request, each
    /// request taking up to 1000 markets, first to start first.
    /// </summary>
    public async Task<IReadOnlyList<BetfairMarket>> GetEventMarketsAsync(
        IReadOnlyCollection<string> eventIds, BetfairBrowse browse, CancellationToken ct = default)
    {
        List<BetfairMarket> markets = [];
        // For example, 250 event ids make three catalogue calls of 100, 100 and 50 ids. Results
        // are appended in call order, so first-to-start ordering holds within each call, not
        // across calls.
        foreach (string[] chunk in eventIds.Chunk(CatalogueChunk))
        {
            MarketFilter filter = Filter(browse);
            filter.EventIds = chunk.ToList();
            ApiResponse<List<MarketCatalogue>> result = await _rest!.ListMarketCatalogueAsync(
                filter, ["EVENT", "MARKET_START_TIME", "MARKET_DESCRIPTION"], "FIRST_TO_START", CatalogueLimit, ct);
            Throw(result.IsSuccess, result.Error);
            markets.AddRange((result.Data ?? [])
                .Where(m => m.MarketId is not null)
                .Select(ToMarket));
        }
        return markets;
    }

    /// <summary>
    /// The match odds market of every event, keyed by event id.
    /// </summary>
    public async Task<IReadOnlyDictionary<string, BetfairMarket>> GetMainMarketsAsync(
        string sportId, IReadOnlyCollection<string> eventIds, BetfairBrowse browse,
        CancellationToken ct = default)
    {
        // A later market for the same event overwrites an earlier one, so one market per event
        // remains.
        Dictionary<string, BetfairMarket> result = new();
        foreach (string[] chunk in eventIds.Chunk(CatalogueChunk))
        {
            MarketFilter filter = Filter(browse);
            filter.EventTypeIds = [sportId];
            filter.EventIds = chunk.ToList();
            // Only match-odds markets of the sport are asked for, and markets lacking an event id
            // are skipped below.
            filter.MarketTypeCodes = ["MATCH_ODDS"];
            ApiResponse<List<MarketCatalogue>> reply = await _rest!.ListMarketCatalogueAsync(
                filter, ["EVENT"], null, CatalogueLimit, ct);
            Throw(reply.IsSuccess, reply.Error);
            foreach (MarketCatalogue market in (reply.Data ?? [])
                .Where(m => m.MarketId is not null && m.Event?.Id is not null))
            {
                result[market.Event!.Id!] = ToMarket(market);
            }
        }
        return result;
    }

    /// <summary>
    /// Reads each market's in-play flag and total matched, 100 ids per book call; a market the book
    /// omits is simply absent from the result.
    /// </summary>
    public async Task<IReadOnlyList<BetfairMarketState>> GetMarketStatesAsync(
        IReadOnlyCollection<string> marketIds, CancellationToken ct = default)
    {
        List<BetfairMarketState> states = [];
        foreach (string[] chunk in marketIds.Chunk(BookChunk))
        {
            ApiResponse<List<MarketBook>> result = await _rest!.ListMarketBookAsync(chunk, null, ct);
            Throw(result.IsSuccess, result.Error);
            states.AddRange((result.Data ?? [])
                .Where(b => b.MarketId is not null)
                .Select(b => new BetfairMarketState(b.MarketId!, b.Inplay, b.TotalMatched)));
        }
        return states;
    }

    /// <summary>
    /// Uses the market id as the name when the name is missing; callers have already dropped
    /// catalogues without an id.
    /// </summary>
    private static BetfairMarket ToMarket(MarketCatalogue m) => new(
        m.MarketId!, m.MarketName ?? m.MarketId!, m.Description?.MarketType,
        m.MarketStartTime, m.Event?.Id, m.Event?.Name, m.Event?.Venue, m.Event?.CountryCode, m.TotalMatched);

    /// <summary>
    /// Shared base filter for browsing: fixed-odds markets only, the browse's in-play flags, and a
    /// start window trimmed to whole UTC seconds.
    /// </summary>
    private static MarketFilter Filter(BetfairBrowse browse) => new()
    {
        InPlayOnly = browse.InPlay,
        TurnInPlayEnabled = browse.TurnInPlay,
        MarketBettingTypes = ["ODDS"],
        MarketStartTime = new TimeRange { From = Whole(browse.From), To = Whole(browse.To) },
    };

    /// <summary>
    /// Whole seconds, in UTC, for a Betfair time filter.
    /// </summary>
    static DateTimeOffset Whole(DateTimeOffset time)
    {
        // The time is converted to UTC first and the sub-second ticks are then cut off, so
        // 10:15:30.750 at +02:00 becomes 08:15:30 UTC.
        DateTime utc = time.UtcDateTime;
        return new DateTimeOffset(utc.Ticks - utc.Ticks % TimeSpan.TicksPerSecond, TimeSpan.Zero);
    }

    /// <summary>
    /// A failed call becomes an InvalidOperationException, with the client's error text or a
    /// generic message.
    /// </summary>
    private static void Throw(bool ok, string? error)
    {
        if (!ok)
            throw new InvalidOperationException(error ?? "Betfair request failed");
    }

    #region IStock discovery (tree client, rung 1)

    /// <summary>
    /// The first page the tree asks for, asked of the typed surface and
    /// reflected onto the plane shape.
    /// </summary>
    public async Task<StockNodePage> GetNodesAsync(StockMarketFilter filter, CancellationToken ct = default)
    {
        // The parent id says which level to list: "m" is a market with no children, "e" an event
        // whose markets are listed, and "t" a sport whose events are listed. Any other kind,
        // including no parent, lists the sports.
        StockNodeId.TryParse(filter.ParentId, out string? kind, out string? key);
        // A false in-play flag means no filter, not "not in play".
        bool? inPlay = filter.InPlayOnly ? true : null;
        bool? turnInPlay = null;
        // Without dates, the window runs from today's midnight in UTC to the next midnight.
        DateTimeOffset from = filter.From ?? new DateTimeOffset(DateTimeOffset.UtcNow.Date, TimeSpan.Zero);
        DateTimeOffset to = filter.To ?? new DateTimeOffset(DateTimeOffset.UtcNow.Date.AddDays(1), TimeSpan.Zero);
        BetfairBrowse browse = new(inPlay, turnInPlay, from, to);

        if (kind == "m")
            return new StockNodePage { Nodes = [] }; // a market has no children

        // An event's children are its markets, with start times in Unix milliseconds and the
        // summary each tree row carries.
        if (kind == "e")
        {
            IReadOnlyList<BetfairMarket> markets = await GetEventMarketsAsync(
                [key!], browse, ct);
            return new StockNodePage
            {
                Nodes = markets.Select(m => new StockNode
                {
                    Id = StockNodeId.Make("m", m.Id),
                    Name = m.Name,
                    Level = StockNodeLevel.Market,
                    ParentId = filter.ParentId,
                    StartAt = m.StartAt?.ToUnixTimeMilliseconds(),
                    Market = Summary(m),
                }).ToList(),
            };
        }

        // A sport's children are its events, each marked as having children of its own.
        if (kind == "t")
        {
            IReadOnlyList<BetfairEvent> events = await GetEventsAsync(key!, browse, ct);
            return new StockNodePage
            {
                Nodes = events.Select(e => new StockNode
                {
                    Id = StockNodeId.Make("e", e.Id),
                    Name = e.Name,
                    Level = StockNodeLevel.Event,
                    ParentId = filter.ParentId,
                    HasChildren = true,
                    StartAt = e.OpenDate?.ToUnixTimeMilliseconds(),
                    Country = e.CountryCode,
                }).ToList(),
            };
        }

        // Root level: the sports, each showing its market count as its child count.
        IReadOnlyList<BetfairSport> sports = await GetSportsAsync(browse, ct);
        return new StockNodePage
        {
            Nodes = sports.Select(s => new StockNode
            {
                Id = StockNodeId.Make("t", s.Id),
                Name = s.Name,
                Level = StockNodeLevel.Type,
                HasChildren = true,
                ChildCount = s.MarketCount,
            }).ToList(),
        };
    }

    /// <summary>
    /// Search and the By-Time window: Betfair filters the market catalogue
    /// directly, up to the query's limit. With no day given there is no
    /// time filter.
    /// </summary>
    public async Task<StockMarketPage> GetMarketsAsync(StockMarketFilter query, CancellationToken ct = default)
    {
        // Unlike the browse filter, this leaves in-play unset unless asked. It puts no time filter
        // on at all when neither bound is given, and sends a single bound on its own.
        MarketFilter filter = new()
        {
            InPlayOnly = query.InPlayOnly ? true : null,
            MarketBettingTypes = ["ODDS"],
            TextQuery = query.Search,
            EventTypeIds = query.TypeId is null ? null : [query.TypeId],
            EventIds = query.EventId is null ? null : [query.EventId],
            MarketStartTime = query.From is null && query.To is null ? null : new TimeRange
            {
                From = query.From is null ? null : Whole(query.From.Value),
                To = query.To is null ? null : Whole(query.To.Value),
            },
        };
        // By-time sorting asks for first to start, and every other sort asks for most traded; the
        // limit is clamped to 1..1000. A failed call gives an empty page rather than an exception.
        ApiResponse<List<MarketCatalogue>> result = await _rest!.ListMarketCatalogueAsync(
            filter, ["EVENT", "EVENT_TYPE", "MARKET_START_TIME", "MARKET_DESCRIPTION"],
            query.Sort == StockNodeSort.ByTime ? "FIRST_TO_START" : "MAXIMUM_TRADED",
            Math.Clamp(query.Limit, 1, CatalogueLimit), ct);
        return new StockMarketPage
        {
            Markets = result.IsSuccess
                ? (result.Data ?? []).Where(m => m.MarketId is not null).Select(ToStockMarket).ToList()
                : [],
        };
    }

    /// <summary>The summary a tree row carries for one market.</summary>
    static StockMarket Summary(BetfairMarket m) => new(new StockEvent
    {
        Id = m.EventId,
        GameId = m.EventId,
        Name = m.EventName,
        StartAt = m.StartAt?.ToUnixTimeMilliseconds(),
    })
    {
        // Tree rows always show the market as Active, since no book is read for them.
        Id = m.Id,
        Name = m.Name,
        State = StockMarketState.Active,
    };

    /// <summary>One market: catalogue plus its runners' current state.</summary>
    public override async Task<StockMarket?> GetMarketAsync(string marketId, CancellationToken ct = default)
    {
        // Betfair market ids contain a dot; an id without one is turned away without any call.
        if (!marketId.Contains('.'))
            return null; // a sportsbook market shape on a Betfair provider page
        ApiResponse<List<MarketCatalogue>> catalogue = await _rest!.ListMarketCatalogueAsync(
            new MarketFilter { MarketIds = [marketId] },
            ["EVENT", "EVENT_TYPE", "MARKET_START_TIME", "MARKET_DESCRIPTION", "RUNNER_DESCRIPTION"],
            maxResults: 1, ct: ct);
        MarketCatalogue? market = catalogue.Data?.FirstOrDefault();
        if (!catalogue.IsSuccess || market?.MarketId is null)
            return null;
        // The book supplies the status, in-play flag and bet delay. If the book read fails, the
        // market is shown as Active and not in play.
        ApiResponse<List<MarketBook>> book = await _rest.ListMarketBookAsync([marketId], null, ct);
        MarketBook? state = book.Data?.FirstOrDefault();
        return ToStockMarket(market, state);
    }

    private static StockMarket ToStockMarket(MarketCatalogue m) => ToStockMarket(m, null);

    /// <summary>
    /// Without a book, the market counts as Active and not in play. Each runner's id is built from
    /// the market id and its selection id.
    /// </summary>
    private static StockMarket ToStockMarket(MarketCatalogue m, MarketBook? book)
    {
        StockMarket market = new(new StockEvent
        {
            Id = m.Event?.Id ?? string.Empty,
            GameId = m.Event?.Id,
            Name = m.Event?.Name,
            SportId = m.EventType?.Id,
            SportName = m.EventType?.Name,
            StartAt = m.MarketStartTime?.ToUnixTimeMilliseconds(),
        })
        {
            Id = m.MarketId!,
            Name = m.MarketName,
            State = book is null ? StockMarketState.Active : ToState(book.Status),
            InPlay = book?.Inplay ?? false,
            BetDelay = book?.BetDelay,
        };
        // AddRunners keeps them in SortPriority order.
        market.AddRunners((m.Runners ?? [])
            .Select(r => new StockRunner(market)
            {
                Id = BetfairOrderMap.RunnerId(m.MarketId!, r.SelectionId),
                Title = r.RunnerName,
                SortPriority = r.SortPriority,
            }));
        return market;
    }

    /// <summary>
    /// Only OPEN and SUSPENDED are told apart; any other status, and a missing one, reads as
    /// Closed.
    /// </summary>
    private static StockMarketState ToState(string? status) => status switch
    {
        "OPEN" => StockMarketState.Active,
        "SUSPENDED" => StockMarketState.Suspended,
        _ => StockMarketState.Closed,
    };

    /// <summary>
    /// Betfair accepts any tick as an order price; the plane gets the fixed
    /// exchange ladder, offered up front as every provider does.
    /// </summary>
    public Task<StockLadder> GetLadderAsync(string marketId, CancellationToken ct = default)
        => Task.FromResult(new StockLadder(marketId, BetfairTicks.All));

    /// <summary>
    /// The market's current offers as one snapshot update; the stream
    /// carries the changes after it.
    /// </summary>
    public async Task<StockPriceUpdate?> GetBookAsync(string marketId, CancellationToken ct = default)
    {
        // All offered prices are asked for, not just the best few. A failed call or an empty reply
        // gives null.
        ApiResponse<List<MarketBook>> result = await _rest!.ListMarketBookAsync(
            [marketId], new PriceProjection { PriceData = ["EX_ALL_OFFERS"] }, ct);
        MarketBook? book = result.IsSuccess ? result.Data?.FirstOrDefault() : null;
        return book is null ? null : Snapshot(marketId, book);
    }

    /// <summary>
    /// Flattens every runner's back and lay offers into the price levels of one snapshot update.
    /// Sizes are used as the REST book gives them, with no stream rate applied, and the received
    /// time is the local clock.
    /// </summary>
    static StockPriceUpdate Snapshot(string marketId, MarketBook book)
    {
        List<StockPriceLevel> levels = [];
        foreach (Runner runner in book.Runners ?? [])
        {
            string rid = BetfairOrderMap.RunnerId(marketId, runner.SelectionId);
            foreach (PriceSize o in runner.Ex?.AvailableToBack ?? [])
                levels.Add(new StockPriceLevel { RunnerId = rid, Side = StockSide.Sell, Price = o.Price, Size = o.Size });
            foreach (PriceSize o in runner.Ex?.AvailableToLay ?? [])
                levels.Add(new StockPriceLevel { RunnerId = rid, Side = StockSide.Buy, Price = o.Price, Size = o.Size });
        }
        return new StockPriceUpdate
        {
            MarketId = marketId,
            ReceivedTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
            IsSnapshot = true,
            State = ToState(book.Status),
            InPlay = book.Inplay,
            BetDelay = book.BetDelay,
            Levels = levels,
        };
    }

    /// <summary>
    /// Everything a bet graph needs in one read: every order level for every
    /// selection with both sides' quantity, and the traded volume per price.
    /// </summary>
    public async Task<IReadOnlyList<StockTradedLevel>> GetTradedAsync(string marketId, CancellationToken ct = default)
    {
        // Same dot test as GetMarketAsync: an id without a dot gives an empty list without any
        // call.
        if (!marketId.Contains('.'))
            return []; // a sportsbook market shape on a Betfair provider page
        // One book read brings offers, traded volume and, through the trailing "ALL", the
        // account's orders on the market.
        ApiResponse<List<MarketBook>> result = await _rest!.ListMarketBookAsync(
            [marketId], new PriceProjection { PriceData = ["EX_ALL_OFFERS", "EX_TRADED"] },
            ct, "ALL");
        MarketBook? book = result.IsSuccess ? result.Data?.FirstOrDefault() : null;
        if (book is null)
            return [];
        // The read also refreshes the price view and the order states as side effects, before the
        // traded levels are returned.
        PriceUpdated?.Invoke(Snapshot(marketId, book));
        PublishOrders(marketId, book);
        // Prices with no traded volume are left out.
        return (book.Runners ?? [])
            .SelectMany(runner => (runner.Ex?.TradedVolume ?? [])
                .Where(p => p.Size > 0)
                .Select(p => new StockTradedLevel
                {
                    RunnerId = BetfairOrderMap.RunnerId(marketId, runner.SelectionId),
                    Price = p.Price,
                    Size = p.Size,
                }))
            .ToList();
    }

    /// <summary>
    /// For each of the account's orders in the book, it remembers the order's market, feeds its
    /// matched total to the fills store and raises an order update. When the store yields a new
    /// trade, only that trade is sent; otherwise the bet's whole known trade list is sent again.
    /// Orders without a bet id are skipped.
    /// </summary>
    private void PublishOrders(string marketId, MarketBook book)
    {
        foreach (Runner runner in book.Runners ?? [])
        {
            foreach (BookOrder order in runner.Orders ?? [])
            {
                if (order.BetId is not { Length: > 0 } betId)
                    continue;
                _fills.Remember(betId, marketId);
                decimal matched = order.SizeMatched ?? 0m;
                StockSide side = BetfairOrderMap.Side(order.Side);
                StockOrderTrade? trade = _fills.Advance(
                    betId, side, matched, order.AvgPriceMatched, order.MatchedDate);
                IReadOnlyList<StockOrderTrade> trades = trade is null ? _fills.Trades(betId) : [trade];
                // The status is worked out from whether execution is complete, the asked size, the
                // matched size and the voided size; a missing matched or voided size counts as
                // zero.
                OrderUpdated?.Invoke(new StockOrderUpdate
                {
                    OrderId = betId,
                    MarketId = marketId,
                    RunnerId = BetfairOrderMap.RunnerId(marketId, runner.SelectionId),
                    Side = side,
                    Status = BetfairOrderMap.Status(
                        order.Status == "EXECUTION_COMPLETE", order.Size, matched, order.SizeVoided ?? 0m),
                    Price = order.Price,
                    Size = order.Size,
                    SizeRemaining = order.SizeRemaining ?? 0m,
                    Trades = trades.Select(t => Trade(t, side)).ToList(),
                });
            }
        }
    }

    /// <summary>
    /// One section per market in the event, each holding that market as its
    /// only row.
    /// </summary>
    public async Task<IReadOnlyList<StockMarketSection>> GetSectionsAsync(
        string eventId, CancellationToken ct = default)
    {
        // Each market in the event becomes its own section, titled by the market name or by the id
        // when there is no name. A failed call gives no sections.
        ApiResponse<List<MarketCatalogue>> result = await _rest!.ListMarketCatalogueAsync(
            new MarketFilter { EventIds = [eventId] }, ["EVENT", "MARKET_START_TIME"], "FIRST_TO_START", CatalogueLimit, ct);
        if (!result.IsSuccess)
            return [];
        return (result.Data ?? [])
            .Where(m => m.MarketId is not null)
            .Select(m =>
            {
                StockMarket market = ToStockMarket(m);
                string title = m.MarketName ?? m.MarketId!;
                return new StockMarketSection(title,
                    [new StockMarketRow(title, market, m.TotalMatched)]);
            })
            .ToList();
    }

    public async Task<StockOrderResult> PlaceOrderAsync(StockOrderRequest request, CancellationToken ct = default)
    {
        // Runner ids must parse as Betfair runner ids, which yields the selection id; anything
        // else is rejected before the order stream is touched.
        if (!BetfairOrderMap.TryParseRunner(request.RunnerId, out _, out long selection))
            throw new ArgumentException("Betfair: '" + request.RunnerId + "' is not a Betfair runner.", nameof(request));
        // The order stream is subscribed before the first placement, so fills can also arrive by
        // stream.
        await EnsureOrdersAsync(ct);
        // References longer than 32 characters are cut to their first 32; shorter ones, and null,
        // pass unchanged.
        string reference = request.Reference is { Length: > OrderRefLength }
            ? request.Reference[..OrderRefLength] : request.Reference;
        PlaceInstruction instruction = new()
        {
            SelectionId = selection,
            Side = BetfairOrderMap.Side(request.Side),
            CustomerOrderRef = reference,
            LimitOrder = new LimitOrder
            {
                Price = request.Price,
                // Betfair takes two decimal places.
                Size = Math.Round(request.Size, 2),
                PersistenceType = BetfairOrderMap.Persistence(request.KeepInPlay),
            },
        };
        Logger.LogInformation("ORDER Betfair place {Market} {Runner} {Side} {Size}@{Price} {Persistence}",
            request.MarketId, request.RunnerId, instruction.Side, instruction.LimitOrder.Size, request.Price,
            instruction.LimitOrder.PersistenceType);
        // Each request carries one instruction, so the first instruction report is the only one.
        ApiResponse<PlaceExecutionReport> response = await _rest!.PlaceOrdersAsync(
            new PlaceOrdersRequest { MarketId = request.MarketId, Instructions = [instruction] }, ct);
        if (!response.IsSuccess || response.Data is null)
            throw new InvalidOperationException("Betfair: " + (response.ErrorCode ?? response.Error));
        PlaceExecutionReport report = response.Data;
        PlaceInstructionReport? one = report.InstructionReports?.FirstOrDefault();
        // A timeout at either the report or the instruction level throws rather than being
        // returned as a refusal.
        if (report.Status == "TIMEOUT" || one?.Status == "TIMEOUT")
            throw new InvalidOperationException("Betfair: TIMEOUT");
        // Anything but SUCCESS with a bet id is a refusal. Its code is the instruction's error
        // code, else the report's error code, else the report status.
        if (one?.Status != "SUCCESS" || string.IsNullOrEmpty(one.BetId))
        {
            string? code = one?.ErrorCode ?? report.ErrorCode ?? report.Status;
            Logger.LogWarning("ORDER Betfair refused {Code} ({Report})", code, report.ErrorCode);
            return new StockOrderResult { Reason = StockRejectReason.Refused, Code = code };
        }
        // Remembering the market lets CancelOrderAsync find it without another lookup.
        _fills.Remember(one.BetId, request.MarketId);
        decimal matched = one.SizeMatched ?? 0m;
        // The asked size is the rounded size actually sent. For example, 10.456 asked with 4
        // matched gives a size of 10.46 and 6.46 remaining, or 0 remaining once execution is
        // complete.
        decimal asked = instruction.LimitOrder.Size;
        Logger.LogInformation("ORDER Betfair placed {BetId} {Status} matched {Matched}",
            one.BetId, one.OrderStatus, matched);
        // An average matched price of zero or less is reported as none.
        return new StockOrderResult { Order = new StockOrderUpdate
        {
            OrderId = one.BetId,
            CustomOrderId = reference,
            MarketId = request.MarketId!,
            RunnerId = request.RunnerId!,
            PlacedAt = one.PlacedDate?.ToUnixTimeMilliseconds(),
            Side = request.Side,
            Price = request.Price,
            Size = asked,
            AveragePrice = one.AveragePriceMatched is > 0 ? one.AveragePriceMatched : null,
            Matched = matched,
            SizeRemaining = one.OrderStatus == "EXECUTION_COMPLETE" ? 0 : Math.Max(0, asked - matched),
            Status = BetfairOrderMap.Status(one.OrderStatus == "EXECUTION_COMPLETE", asked, matched, 0m),
        } };
    }

    public async Task<StockOrderResult> CancelOrderAsync(string orderId, CancellationToken ct = default)
    {
        // The market comes from the fills store, or else from a current-order lookup. With
        // neither, the cancel throws before contacting Betfair.
        string? marketId = _fills.MarketOf(orderId) ?? (await FindOrderAsync(orderId, ct))?.MarketId;
        if (string.IsNullOrEmpty(marketId))
            throw new InvalidOperationException("Betfair: no market known for bet " + orderId);
        Logger.LogInformation("ORDER Betfair cancel {BetId} on {Market}", orderId, marketId);
        ApiResponse<CancelExecutionReport> response = await _rest!.CancelOrdersAsync(
            new CancelOrdersRequest
            {
                MarketId = marketId,
                Instructions = [new CancelInstruction { BetId = orderId }],
            }, ct);
        if (!response.IsSuccess || response.Data is null)
            throw new InvalidOperationException("Betfair: " + (response.ErrorCode ?? response.Error));
        CancelInstructionReport? one = response.Data.InstructionReports?.FirstOrDefault();
        // A bet already taken or lapsed counts as done, not as a failure.
        if (one?.Status != "SUCCESS" && one?.ErrorCode != "BET_TAKEN_OR_LAPSED")
        {
            string? code = one?.ErrorCode ?? response.Data.ErrorCode ?? response.Data.Status;
            Logger.LogWarning("ORDER Betfair cancel of {BetId} refused: {Code}", orderId, code);
            throw new InvalidOperationException("Betfair: " + code);
        }
        // The result's matched size comes from the fills store, not from the cancel report. Any
        // matched amount makes the result Filled, so 3 matched gives Filled with nothing
        // remaining, while 0 gives Cancelled.
        decimal matched = _fills.MatchedOf(orderId);
        Logger.LogInformation("ORDER Betfair cancelled {BetId}: {Status} {Code} cancelled {Size}",
            orderId, one?.Status, one?.ErrorCode, one?.SizeCancelled);
        return new StockOrderResult { Order = new StockOrderUpdate
        {
            OrderId = orderId,
            MarketId = marketId,
            Status = matched > 0 ? StockOrderStatus.Filled : StockOrderStatus.Cancelled,
            Matched = matched,
            SizeRemaining = 0,
        } };
    }

    /// <summary>
    /// Same lookup as FindOrderAsync, but a bet that is not listed throws instead of giving null.
    /// </summary>
    public async Task<StockOrderUpdate> GetOrderAsync(string orderId, CancellationToken ct = default)
        => await FindOrderAsync(orderId, ct)
            ?? throw new InvalidOperationException("Betfair: bet " + orderId + " is not among current orders");

    private async Task<StockOrderUpdate?> FindOrderAsync(string orderId, CancellationToken ct)
    {
        // betIds works on matched and voided bets too, where executable
        // filtering would answer nothing for a fully matched order.
        ApiResponse<CurrentOrderSummaryReport> result = await _rest!.ListCurrentOrdersAsync(
            new ListCurrentOrdersRequest { BetIds = [orderId], OrderProjection = "ALL", RecordCount = 1 }, ct);
        // A failed call throws, while a bet that is not listed gives null.
        if (!result.IsSuccess)
            throw new InvalidOperationException("Betfair: " + (result.ErrorCode ?? result.Error));
        CurrentOrderSummary? current = result.Data?.CurrentOrders?.FirstOrDefault();
        if (current is null)
            return null;
        // A found bet's market is remembered for later cancels.
        if (current.MarketId is { Length: > 0 } marketId)
            _fills.Remember(orderId, marketId);
        return BetfairOrderMap.ToOrder(current);
    }

    /// <summary>
    /// Lists executable orders only, across every market, reading all pages.
    /// </summary>
    public async Task<IReadOnlyList<StockOrderUpdate>> GetOpenOrdersAsync(CancellationToken ct = default)
    {
        List<StockOrderUpdate> all = [];
        List<CurrentOrderSummary> page = await CurrentOrdersAsync("EXECUTABLE", null, ct);
        all.AddRange(page.Select(BetfairOrderMap.ToOrder));
        return all;
    }

    /// <summary>
    /// Lists current orders page by page. Betfair never returns a total, so
    /// the loop follows its moreAvailable flag and ends when it is off or a
    /// page comes back empty.
    /// </summary>
    private async Task<List<CurrentOrderSummary>> CurrentOrdersAsync(
        string projection, List<string>? marketIds, CancellationToken ct)
    {
        List<CurrentOrderSummary> all = [];
        int from = 0;
        while (true)
        {
            ApiResponse<CurrentOrderSummaryReport> result = await _rest!.ListCurrentOrdersAsync(
                new ListCurrentOrdersRequest { MarketIds = marketIds, OrderProjection = projection,
                    FromRecord = from, RecordCount = OrderPage }, ct);
            if (!result.IsSuccess)
                throw new InvalidOperationException("Betfair: " + (result.ErrorCode ?? result.Error));
            List<CurrentOrderSummary> page = result.Data?.CurrentOrders ?? [];
            // Each listed bet that has a market is remembered in the fills store as a side effect.
            foreach (CurrentOrderSummary order in page)
                if (order.BetId is { Length: > 0 } betId && order.MarketId is { Length: > 0 } m)
                    _fills.Remember(betId, m);
            all.AddRange(page);
            if (result.Data?.MoreAvailable != true || page.Count == 0)
                return all;
            // The next page starts after the records already read, so full pages of 1000 start at
            // records 0, 1000 and 2000.
            from += page.Count;
        }
    }

    /// <summary>
    /// Open bets grouped by market and selection: net matched size,
    /// VWAP as the average price, the catalogue event name, market and
    /// runner titles, start time, and the exchange's profit at each
    /// runner's win (commission included). Name lookups are absorbed here;
    /// an unresolved name comes back empty, never guessed.
    /// </summary>
    public async Task<IReadOnlyList<StockPosition>> GetPositionsAsync(CancellationToken ct = default)
    {
        // Every order is listed, fully matched ones included; only those with some matched size
        // and a market id become part of a position.
        List<CurrentOrderSummary> all = await CurrentOrdersAsync("ALL", null, ct);
        List<CurrentOrderSummary> bets = all.Where(o => o.SizeMatched > 0
            && o.MarketId is { Length: > 0 }).ToList();
        if (bets.Count == 0)
            return [];
        // Names are read once for each distinct market, up to 100 markets per call.
        Dictionary<string, BetfairMarketNames> names = await NamesAsync(
            bets.Select(o => o.MarketId!).Distinct().ToList(), ct);
        // What each selection pays if it wins, the fee already off: what "open profit" means on an exchange. Best effort — a bad read leaves it out rather than failing the list.
        List<string> marketIds = bets.Select(o => o.MarketId!).Distinct().ToList();
        Dictionary<(string market, long selection), decimal> profits = new();
        foreach (string[] chunk in marketIds.Chunk(ProfitChunk))
        {
            ApiResponse<List<MarketProfitAndLoss>> result = await _rest!.ListMarketProfitAndLossAsync(
                new ListMarketProfitAndLossRequest { MarketIds = [.. chunk], NetOfCommission = true }, ct);
            foreach (MarketProfitAndLoss market in result.Data ?? [])
                foreach (RunnerProfitAndLoss runner in market.ProfitAndLosses ?? [])
                    profits[(market.MarketId ?? string.Empty, runner.SelectionId)] = runner.IfWin ?? 0m;
        }
        // One position per market, with an empty runner id. Size and cost are both the matched
        // total over every bet in the market, backs and lays together.
        return bets.GroupBy(o => o.MarketId!).Select(g =>
        {
            BetfairMarketNames? name = names.GetValueOrDefault(g.Key);
            // Runners follow the catalogue's sort order. When the market's names were not read,
            // each distinct selection id among the bets stands in with an empty name, so its title
            // becomes the id.
            IReadOnlyList<(long Id, string? Name)> runners = name?.Runners
                ?? g.Select(o => (o.SelectionId, (string?)string.Empty)).Distinct().ToList();
            decimal total = g.Sum(o => o.SizeMatched ?? 0m);
            return new BetfairPosition
            {
                MarketId = g.Key,
                RunnerId = string.Empty,
                MarketName = name?.Market,
                EventName = name?.Event,
                SportId = name?.SportId,
                SportName = name?.SportName,
                EndAt = name?.StartAt?.ToUnixTimeSeconds(),
                Size = total,
                Cost = total,
                ValueKnown = false,
                PnlKnown = false,
                Exposures = runners.Select(r =>
                {
                    // Any side other than LAY is counted as a back.
                    List<CurrentOrderSummary> backs = g.Where(o => o.SelectionId == r.Id && o.Side != "LAY").ToList();
                    List<CurrentOrderSummary> lays = g.Where(o => o.SelectionId == r.Id && o.Side == "LAY").ToList();
                    // A runner's profit at its win comes from the profit-and-loss reads and is 0
                    // when absent. Backs and lays each get their own matched total and average
                    // price.
                    return new BetfairExposure(
                        BetfairOrderMap.RunnerId(g.Key, r.Id),
                        r.Name is { Length: > 0 } title ? title : r.Id.ToString(CultureInfo.InvariantCulture),
                        profits.GetValueOrDefault((g.Key, r.Id)),
                        backs.Sum(o => o.SizeMatched ?? 0m), AveragePrice(backs),
                        lays.Sum(o => o.SizeMatched ?? 0m), AveragePrice(lays));
                }).ToList(),
            };
        }).ToList();
    }

    /// <summary>
    /// Volume-weighted average of the matched prices, rounded to 2 places: 10 at 2.0 and 30 at 3.0
    /// give (20 + 90) / 40 = 2.75. With no matched volume the result is 0, and a bet missing its
    /// average price adds nothing to the sum while its size still counts.
    /// </summary>
    private static decimal AveragePrice(IReadOnlyCollection<CurrentOrderSummary> bets)
    {
        decimal volume = bets.Sum(o => o.SizeMatched ?? 0m);
        return volume > 0 ? Math.Round(bets.Sum(o => (o.AveragePriceMatched ?? 0m) * (o.SizeMatched ?? 0m)) / volume, 2) : 0m;
    }

    /// <summary>
    /// Reads catalogue names for the markets, asking for exactly as many results as there are ids
    /// in each chunk. Markets missing from a reply, or from a failed reply, are simply absent from
    /// the map.
    /// </summary>
    private async Task<Dictionary<string, BetfairMarketNames>> NamesAsync(
        IReadOnlyList<string> marketIds, CancellationToken ct)
    {
        Dictionary<string, BetfairMarketNames> names = new();
        foreach (string[] chunk in marketIds.Chunk(BookChunk))
        {
            ApiResponse<List<MarketCatalogue>> result = await _rest!.ListMarketCatalogueAsync(
                new MarketFilter { MarketIds = chunk.ToList() },
                ["EVENT", "EVENT_TYPE", "MARKET_START_TIME", "RUNNER_DESCRIPTION"], maxResults: chunk.Length, ct: ct);
            foreach (MarketCatalogue market in result.Data ?? [])
            {
                if (market.MarketId is null)
                    continue;
                names[market.MarketId] = new BetfairMarketNames(
                    market.MarketName, market.Event?.Name, market.EventType?.Id, market.EventType?.Name,
                    market.MarketStartTime,
                    (market.Runners ?? [])
                        .OrderBy(r => r.SortPriority)
                        .Select(r => (r.SelectionId, r.RunnerName ?? string.Empty))
                        .ToList());
            }
        }
        return names;
    }

    /// <summary>
    /// Settled bets, newest first, each carrying the commission Betfair
    /// charged on its market.
    /// </summary>
    public async Task<IReadOnlyList<StockTrade>> GetTradeHistoryAsync(
        int limit = 100, CancellationToken ct = default)
    {
        // A single read, with no paging, of up to the limit of settled bets, clamped to 1..1000,
        // with item descriptions for the names. A failed read throws.
        ApiResponse<ClearedOrderSummaryReport> result = await _rest!.ListClearedOrdersAsync(
            new ListClearedOrdersRequest
            {
                BetStatus = "SETTLED",
                IncludeItemDescription = true,
                RecordCount = Math.Clamp(limit, 1, OrderPage),
            }, ct);
        if (!result.IsSuccess)
            throw new InvalidOperationException("Betfair: " + (result.ErrorCode ?? result.Error));
        // Only bets with a bet id and a market are trades.
        List<ClearedOrderSummary> bets = (result.Data?.ClearedOrders ?? [])
            .Where(o => o.BetId is { Length: > 0 } && o.MarketId is { Length: > 0 }).ToList();
        // The commission is charged per market net profit, so it is read
        // per market. Best effort — a failed read leaves that market's trades
        // without a commission rather than failing the history.
        Dictionary<string, decimal> commissions = await CommissionsAsync(
            bets.Select(o => o.MarketId!).Distinct().ToList(), ct);
        // The price falls back from matched to requested, then to 0. The time falls back from last
        // matched to settled date, and it orders the list newest first.
        return bets.Select(o =>
        {
                BetfairTrade trade = new()
                {
                    TradeId = o.BetId,
                    OrderId = o.BetId,
                    MarketId = o.MarketId,
                    RunnerId = BetfairOrderMap.RunnerId(o.MarketId!, o.SelectionId),
                    MarketName = o.ItemDescription?.MarketDesc,
                    EventName = o.ItemDescription?.EventDesc,
                    OutcomeTitle = o.ItemDescription?.RunnerDesc,
                    Side = BetfairOrderMap.Side(o.Side),
                    Price = o.PriceMatched ?? o.PriceRequested ?? 0m,
                    Size = o.SizeSettled ?? 0m,
                    FeeKnown = false,
                    MatchedAt = o.LastMatchedDate ?? o.SettledDate,
                    ProfitLoss = o.Profit,
                    MarketCommission = commissions.GetValueOrDefault(o.MarketId!),
                    SportId = o.EventTypeId,
                    SportName = o.ItemDescription?.EventTypeDesc,
                };
                return (StockTrade)trade;
            })
            .OrderByDescending(t => t.MatchedAt)
            .ToList();
    }

    /// <summary>
    /// Asking for settled bets grouped by market gives one record per market, and that record's
    /// commission is kept. A failed chunk is logged and skipped, so its markets are absent and
    /// their trades read a commission of 0.
    /// </summary>
    private async Task<Dictionary<string, decimal>> CommissionsAsync(
        IReadOnlyList<string> marketIds, CancellationToken ct)
    {
        Dictionary<string, decimal> commissions = new();
        foreach (string[] chunk in marketIds.Chunk(BookChunk))
        {
            ApiResponse<ClearedOrderSummaryReport> result = await _rest!.ListClearedOrdersAsync(
                new ListClearedOrdersRequest
                {
                    BetStatus = "SETTLED",
                    GroupBy = "MARKET",
                    MarketIds = chunk.ToList(),
                    RecordCount = OrderPage,
                }, ct);
            if (!result.IsSuccess)
            {
                Logger.LogWarning("Betfair market commissions not read: {Error}", result.ErrorCode ?? result.Error);
                continue;
            }
            foreach (ClearedOrderSummary market in result.Data?.ClearedOrders ?? [])
                if (market.MarketId is { Length: > 0 } id)
                    commissions[id] = market.Commission ?? 0m;
        }
        return commissions;
    }

    public async Task<IReadOnlyList<StockTrade>> GetMarketTradesAsync(
        string marketId, string? runnerId = null, int limit = 100, CancellationToken ct = default)
    {
        // All of the account's orders on the market, matched or not, are read page by page; only
        // bets with a matched size and a bet id count.
        List<CurrentOrderSummary> all = await CurrentOrdersAsync("ALL", [marketId], ct);
        List<StockTrade> trades = [];
        foreach (CurrentOrderSummary order in all.Where(o =>
            o.SizeMatched is > 0 && o.BetId is { Length: > 0 }))
        {
            string runner = BetfairOrderMap.RunnerId(marketId, order.SelectionId);
            if (runnerId is not null && runner != runnerId)
                continue;
            StockSide side = BetfairOrderMap.Side(order.Side);
            // Feeding the matched total first lets the store add any new trade before its trade
            // list is read.
            _fills.Advance(order.BetId!, side, order.SizeMatched!.Value, order.AveragePriceMatched, order.MatchedDate);
            trades.AddRange(_fills.Trades(order.BetId!).Select(t => new StockTrade
            {
                TradeId = t.TradeId,
                OrderId = order.BetId!,
                MarketId = marketId,
                RunnerId = runner,
                Side = side,
                Price = t.Price,
                Size = t.Size,
                FeeKnown = false,
                MatchedAt = t.MatchedAt,
            }));
        }
        // Sorting happens after every bet is gathered, so the limit keeps the newest trades across
        // all bets.
        return trades.OrderByDescending(t => t.MatchedAt).Take(limit).ToList();
    }

    /// <summary>
    /// The first caller sets the flag and subscribes; later callers return at once, even while that
    /// subscription is still in progress. A failed subscription clears the flag, so the next order
    /// placement or market subscription tries again.
    /// </summary>
    private async Task EnsureOrdersAsync(CancellationToken ct)
    {
        if (Interlocked.Exchange(ref _ordersOn, 1) == 1)
            return;
        if (!await _stream!.SubscribeOrdersAsync(ct))
        {
            Volatile.Write(ref _ordersOn, 0);
            Logger.LogWarning("Betfair order stream did not subscribe; order updates come from REST only");
        }
    }

    /// <summary>
    /// Each unmatched-order entry in a stream order change is remembered, turned into an order
    /// snapshot and fed to the fills store. The update carries at most the one trade the store
    /// yields. Changes without a market id, and entries without a bet id, are skipped.
    /// </summary>
    private void OnOrderChange(OrderMarketChange change, DateTimeOffset? time)
    {
        if (change.Id is not { Length: > 0 } marketId)
            return;
        foreach (OrderRunnerChange runner in change.Orc ?? [])
        {
            foreach (UnmatchedOrder order in runner.Uo ?? [])
            {
                if (order.Id is not { Length: > 0 } betId)
                    continue;
                _fills.Remember(betId, marketId);
                StockOrderUpdate snapshot = BetfairOrderMap.ToOrder(order, marketId, runner.Id);
                // The match time comes from the order's own millisecond stamp when present,
                // otherwise from the message time.
                DateTimeOffset? matchedAt = order.Md is long ms
                    ? DateTimeOffset.FromUnixTimeMilliseconds(ms) : time;
                StockOrderTrade? trade = _fills.Advance(
                    betId, snapshot.Side, snapshot.Matched ?? 0m, order.Avp, matchedAt);
                Logger.LogInformation("ORDER Betfair stream {BetId} {Status} matched {Matched} remaining {Remaining}",
                    betId, snapshot.Status, snapshot.Matched, snapshot.SizeRemaining);
                OrderUpdated?.Invoke(new StockOrderUpdate
                {
                    OrderId = betId,
                    MarketId = marketId,
                    RunnerId = snapshot.RunnerId,
                    Side = snapshot.Side,
                    Status = snapshot.Status,
                    Price = snapshot.Price,
                    Size = snapshot.Size,
                    SizeRemaining = snapshot.SizeRemaining,
                    Trades = trade is null ? [] : [Trade(trade, snapshot.Side)],
                });
            }
        }
    }

    /// <summary>
    /// The winnings already sit in Betfair's own balance the moment a market
    /// settles: there is nothing to claim, so the market is reported as
    /// redeemed.
    /// </summary>
    public Task<StockRedeem> RedeemAsync(string marketId, CancellationToken ct = default)
        => Task.FromResult(StockRedeem.Of(StockRedeemStatus.Redeemed));

    #endregion

    /// <summary>
    /// Subscribes the stream to the markets, and to the account's orders
    /// once. Price changes arrive through <see cref="OnMarketChange"/>.
    /// </summary>
    public async Task SubscribeMarketsAsync(IReadOnlyCollection<string> marketIds, CancellationToken ct = default)
    {
        // An empty list subscribes nothing, including the order stream.
        if (marketIds.Count == 0)
            return;

        // A refused market subscription throws before the order stream is touched.
        if (!await _stream!.SubscribeAsync(marketIds, ct))
            throw new InvalidOperationException("Betfair stream did not subscribe.");
        await EnsureOrdersAsync(ct);
    }

    public Task SubscribeGamesAsync(IReadOnlyCollection<string> gameIds, CancellationToken ct = default)
    {
        // Empty ids are skipped, and an id already watched keeps its existing state.
        foreach (string id in gameIds.Where(id => id.Length > 0))
            _games.TryAdd(id, new BetfairGameWatch());
        // Only the call that flips the flag from 0 to 1 starts a loop, and only when something is
        // watched.
        if (!_games.IsEmpty && Interlocked.Exchange(ref _polling, 1) == 0)
        {
            // If no sign-in has created a lifetime yet, one is created here; a later sign-in
            // cancels it along with the rest.
            _life ??= new CancellationTokenSource();
            CancellationToken life = _life.Token;
            _ = Task.Run(() => PollGamesAsync(life), CancellationToken.None);
        }
        return Task.CompletedTask;
    }

    /// <summary>One score read for the tree: the scores client's batch.</summary>
    public async Task<IReadOnlyList<StockGameUpdate>> GetGamesAsync(
        IReadOnlyCollection<string> eventIds, CancellationToken ct = default)
    {
        // No ids means no call. A failed call gives an empty list, and states that produce no
        // update are dropped.
        if (eventIds.Count == 0)
            return [];
        ApiResponse<List<ScoreState>> result = await _scores.GetScoresAsync(eventIds, ct);
        return result.IsSuccess
            ? (result.Data ?? []).Select(s => BetfairGames.ToUpdate(s, null)).OfType<StockGameUpdate>().ToList()
            : [];
    }

    /// <summary>
    /// Runs score rounds 5 seconds apart until cancelled or until nothing is watched. Any other
    /// exception stops the polling and is logged and faulted on the run. The flag is cleared in
    /// every case, so a later SubscribeGamesAsync can start a new loop.
    /// </summary>
    async Task PollGamesAsync(CancellationToken ct)
    {
        try
        {
            while (!ct.IsCancellationRequested && !_games.IsEmpty)
            {
                await PollGamesOnceAsync(ct);
                await Task.Delay(GameEvery, ct);
            }
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Betfair score polling stopped");
            Run?.Fault(RunFaultKind.Step, ex);
        }
        finally
        {
            Volatile.Write(ref _polling, 0);
        }
    }

    /// <summary>
    /// One score round: every watched event, football timelines only when
    /// the score or status moved or 30 seconds passed, an update per event,
    /// and retirement once an event has ended.
    /// </summary>
    private async Task PollGamesOnceAsync(CancellationToken ct)
    {
        // One batched read covers every watched event; a failed read skips the round without
        // touching any watch.
        ApiResponse<List<ScoreState>> result = await _scores.GetScoresAsync(_games.Keys.ToArray(), ct);
        if (!result.IsSuccess)
            return;
        foreach (ScoreState state in result.Data ?? [])
        {
            string id = state.EventId.ToString(CultureInfo.InvariantCulture);
            // States for events no longer watched are ignored.
            if (!_games.TryGetValue(id, out BetfairGameWatch? watch))
                continue;
            // The change key joins the home score, the away score and the match status, so scores
            // of 2 and 1 give "2:1:" followed by the status.
            string score = $"{state.Score?.Home?.Score}:{state.Score?.Away?.Score}:{state.MatchStatus}";
            // Timelines are fetched only for event type 1, and then only when the key changed or
            // the last fetch is older than 30 seconds. A failed fetch keeps the previous timeline
            // but still resets the clock.
            if (state.EventTypeId == 1 && (score != watch.Score || DateTimeOffset.UtcNow - watch.TimelineAt > TimelineEvery))
            {
                ApiResponse<ScoreState> timeline = await _scores.GetTimelineAsync(id, ct);
                if (timeline.IsSuccess && timeline.Data?.UpdateDetails is { } markers)
                    watch.Timeline = markers;
                watch.TimelineAt = DateTimeOffset.UtcNow;
            }
            watch.Score = score;
            // A state that produces no update is skipped without being retired.
            if (BetfairGames.ToUpdate(state, watch.Timeline) is not { } update)
                continue;
            GameUpdated?.Invoke(update);
            // An ended event is dropped from the watch list, and polling stops once the list is
            // empty.
            if (update.HasEnded)
                _games.TryRemove(id, out _);
        }
    }

    /// <summary>
    /// One stream change, published as a price update with sizes converted
    /// to the account currency. Last traded price and per-price matched
    /// volume ride along whenever the message carries them.
    /// </summary>
    private void OnMarketChange(MarketChange change, DateTimeOffset? time)
    {
        // Uses the rate current when the message arrives, which is 1 until CompleteLoginAsync has
        // run.
        StockPriceUpdate? update = ToUpdate(change, time, _streamRate);
        if (update is not null)
            PriceUpdated?.Invoke(update);
    }

    /// <summary>
    /// One stream change, shaped for the plane. Sizes are converted at the
    /// given rate; prices are left as sent, they are what the exchange
    /// matches on.
    /// </summary>
    internal static StockPriceUpdate? ToUpdate(MarketChange change, DateTimeOffset? time, decimal rate = 1m)
    {
        // A change without a market id produces no update.
        if (change.Id is null)
            return null;

        List<StockPriceLevel> levels = [];
        List<StockTradedLevel> traded = [];
        StockLastTrade? last = null;
        foreach (RunnerChange runner in change.Rc ?? [])
        {
            string rid = BetfairOrderMap.RunnerId(change.Id, runner.Id);
            // What a backer can take is resting lays, so it maps to Sell, and what a layer can take to Buy, as in Snapshot.
            Add(levels, rid, StockSide.Sell, runner.Atb, rate);
            Add(levels, rid, StockSide.Buy, runner.Atl, rate);
            // Traded entries are price-and-size pairs; the size is converted at the rate, and
            // shorter entries are skipped.
            foreach (decimal[] p in runner.Trd ?? [])
                if (p.Length >= 2)
                    traded.Add(new StockTradedLevel { RunnerId = rid, Price = p[0], Size = Convert(p[1], rate) });
            if (runner.Ltp is decimal ltp)
                last ??= new StockLastTrade { RunnerId = rid, Side = StockSide.Sell, Price = ltp };
        }
        // A change counts as a snapshot only when its image flag is set. Without a market
        // definition, the state, in-play flag and bet delay stay null rather than taking defaults.
        return new StockPriceUpdate
        {
            MarketId = change.Id,
            IsSnapshot = change.Img ?? false,
            State = change.MarketDefinition?.Status is { } status ? ToState(status) : null,
            InPlay = change.MarketDefinition?.InPlay,
            BetDelay = change.MarketDefinition?.BetDelay,
            StockTime = time?.ToUnixTimeMilliseconds(),
            ReceivedTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
            Levels = levels,
            Trades = traded,
        };
    }

    /// <summary>
    /// A GBP stream size in the account's own currency.
    /// </summary>
    private static decimal Convert(decimal gbp, decimal rate)
        => rate == 1m ? gbp : Math.Round(gbp * rate, 2);

    /// <summary>
    /// Each rung is read as a price then a size, and only the size is converted. At a rate of 1.17,
    /// a size of 10 becomes 11.70; at a rate of 1 it stays exactly as sent. Rungs with fewer than
    /// two values are skipped.
    /// </summary>
    private static void Add(List<StockPriceLevel> levels, string runnerId, StockSide side, List<decimal[]>? rungs, decimal rate)
    {
        foreach (decimal[] rung in rungs ?? [])
            if (rung.Length >= 2)
                levels.Add(new StockPriceLevel { RunnerId = runnerId, Side = side, Price = rung[0], Size = Convert(rung[1], rate) });
    }

    /// <summary>
    /// The explicit interface events forward to the public ones, so subscribers through IStock and
    /// through the class share one invocation list.
    /// </summary>
    event Action<StockPriceUpdate>? IStock.PriceUpdated
    {
        add => PriceUpdated += value;
        remove => PriceUpdated -= value;
    }

    event Action<StockGameUpdate>? IStock.GameUpdated
    {
        add => GameUpdated += value;
        remove => GameUpdated -= value;
    }
}
