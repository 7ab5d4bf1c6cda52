/*
 * Saves, loads and deletes secrets by account name.
 */
namespace GalmeLia.App.Secrets;

public interface ISecretStore
{
	bool IsAvailable { get; }

	void Save(string account, string secret);
	string? Load(string account);
	void Delete(string account);
	/// <summary>
	/// By default a secret exists exactly when Load returns non-null.
	/// </summary>
	bool Exists(string account) => Load(account) is not null;
	void Clear();
}
