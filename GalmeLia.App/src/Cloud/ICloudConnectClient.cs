using System.Reflection;

namespace GalmeLia.App.Cloud;

/// <summary>The GalmeLia cloud: the connect flow, the cloud runner's keys and the tennis scores.</summary>
public interface ICloudConnectClient
{
    Task<CloudReply<CloudStartResponse>> StartAsync(CloudStartRequest request, CancellationToken ct = default);
    Task<CloudReply<CloudStatus>> SignAsync(CloudSignRequest request, CancellationToken ct = default);
    Task<CloudReply<CloudStatus>> CancelAsync(CloudCancelRequest request, CancellationToken ct = default);
    Task<CloudReply<CloudStatus>> StatusAsync(string code, CancellationToken ct = default);
    Task<CloudReply<CloudStreamGrant>> StreamAsync(CloudStreamRequest request, CancellationToken ct = default);
    Task<CloudReply<CloudStockKeySaved>> SendStockKeyAsync(CloudStockKeyRequest request, CancellationToken ct = default);
    Task<CloudReply<CloudBetDexSession>> SendBetDexSessionAsync(CloudBetDexSessionRequest request, CancellationToken ct = default);
    Task<CloudReply<CloudTennisLive>> GetTennisMatchesAsync(CloudTennisLiveRequest request, CancellationToken ct = default);
    Task<CloudReply<CloudTennisLive>> GetTennisScoresAsync(CloudTennisLiveRequest request, CancellationToken ct = default);
    Task<CloudReply<CloudTennisHistory>> GetTennisHistoryAsync(CloudTennisHistoryRequest request, CancellationToken ct = default);
}

/// <summary>
/// One cloud answer: the value on success, otherwise the message to show and, when the cloud
/// answered at all, its HTTP status.
/// </summary>
public sealed record CloudReply<T>(T? Value, string? Error, int? Status) where T : class;

/// <summary>Opens a connect code for a wallet.</summary>
public sealed record CloudStartRequest(string Wallet);

/// <summary>The code the user confirms, and the page to confirm it on.</summary>
public sealed record CloudStartResponse(string Code, string Url);

/// <summary>The wallet's signature over the connect code.</summary>
public sealed record CloudSignRequest(string Code, long Timestamp, string Signature);

/// <summary>Where a connect code stands.</summary>
public sealed record CloudStatus(string Code, string State);

/// <summary>Asks for a stream grant for the booked wallet.</summary>
public sealed record CloudStreamRequest(string Wallet, long Timestamp, string Signature);

/// <summary>Where and with what token the cloud stream is opened.</summary>
public sealed record CloudStreamGrant(string Url, string Token);

/// <summary>Hands a BetDEX session to the cloud runner.</summary>
public sealed record CloudBetDexSessionRequest(string Wallet, long Timestamp, string Signature, string Session);

/// <summary>The cloud's reply to a BetDEX session: whether it was kept, and until when.</summary>
public sealed record CloudBetDexSession(bool Saved, long? ExpiresAt);

/// <summary>
/// The cloud application key this build carries, given at build time as the CloudAppKey property
/// (or environment variable); empty when the build was given none.
/// </summary>
public static class CloudAppKey
{
    public static string Value { get; } = typeof(CloudAppKey).Assembly
        .GetCustomAttributes<AssemblyMetadataAttribute>()
        .FirstOrDefault(a => a.Key == nameof(CloudAppKey))?.Value ?? string.Empty;
}
