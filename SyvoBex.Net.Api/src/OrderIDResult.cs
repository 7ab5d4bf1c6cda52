namespace SyvoBex.Net.Api;

/// <summary>
/// An abstract parent type of OrderID and OrderFailure
/// </summary>
public class OrderIDResult
{
}
