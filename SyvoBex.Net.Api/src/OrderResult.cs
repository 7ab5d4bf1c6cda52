namespace SyvoBex.Net.Api;

/// <summary>
/// An abstract parent type of Order
/// </summary>
public class OrderResult
{
}
