/*
 * Holds one API call's outcome; the private init setters mean only Success, which sets Data, or
 * Fail, which sets Error and ErrorCode, can populate it.
 */
namespace GalmeLia.Net.Models;

/// <summary>
/// Represents API response wrapper.
/// </summary>
public record ApiResponse<T>
{
    public bool IsSuccess { get; private init; }
    public T? Data { get; private init; }
    public string? Error { get; private init; }
    public string? ErrorCode { get; private init; }
    
    public static ApiResponse<T> Success(T data) => new()
    {
        IsSuccess = true,
        Data = data
    };
    
    /// <summary>
    /// Data stays at its default, and ErrorCode stays null unless one is passed.
    /// </summary>
    public static ApiResponse<T> Fail(string error, string? errorCode = null) => new()
    {
        IsSuccess = false,
        Error = error,
        ErrorCode = errorCode
    };
}
