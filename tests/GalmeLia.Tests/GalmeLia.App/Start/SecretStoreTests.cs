/*
 * Round-trips a secret through the keyring SecretStore.Create returns, under a random account name
 * so runs do not collide, and is skipped unless on Linux with a D-Bus session set.
 */
using GalmeLia.App.Secrets;
using Xunit;

namespace GalmeLia.Tests.Start;

public class SecretStoreTests
{
    [Fact]
    public void The_login_keyring_keeps_a_secret_until_it_is_deleted()
    {
        Assert.SkipUnless(OperatingSystem.IsLinux() && Environment.GetEnvironmentVariable("DBUS_SESSION_BUS_ADDRESS") is { Length: > 0 },
            "needs a D-Bus session with an unlocked keyring (CI runs the tests under dbus-run-session)");
        var store = SecretStore.Create(NLog.LogManager.GetLogger("test"));
        var account = "test-" + Guid.NewGuid().ToString("N");

        Assert.True(store.IsAvailable);
        store.Save(account, "0xsecret");
        Assert.Equal("0xsecret", store.Load(account));
        Assert.True(store.Exists(account));

        store.Delete(account);
        Assert.Null(store.Load(account));
    }
}
