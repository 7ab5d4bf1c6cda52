// The frame of the stand-in program: one folder per outside server, each with a class implementing IStandIn
// and a `hosts` file ("<loopback address> <host name>" a line) that stubs/standin puts into /etc/hosts.
using System.Security.Cryptography.X509Certificates;

namespace StandIn;

public interface IStandIn
{
    /// <summary>Maps the server's endpoints, each group restricted with RequireHost to the server's host names.</summary>
    void Map(WebApplication app);

    /// <summary>Starts listeners of its own (a raw TLS socket, say) beside the web server.</summary>
    void Start(X509Certificate2 certificate, CancellationToken stop) { }
}
