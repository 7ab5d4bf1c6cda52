/*
 * Enters trading, returns to the connection step, or closes the trading session.
 */
namespace GalmeLia.App.Managers.Sessions;

public interface ITradingSession
{
	void Enter(); void ReturnToConnection(); void Close();
}
