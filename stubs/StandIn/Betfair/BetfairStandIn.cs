// Stands in for every Betfair server the program calls: identity, the Exchange's betting and account REST
// services, the InPlayService scores, the vendor licence server and the Exchange Streaming API, all over one
// exchange state seeded from Betfair/seed.json.
using System.Security.Cryptography.X509Certificates;

namespace StandIn.Betfair;

public sealed class BetfairStandIn : IStandIn
{
    readonly BetfairExchange _exchange = new();

    public void Map(WebApplication app)
    {
        new BetfairRest(_exchange).Map(app);
        new BetfairScores(_exchange).Map(app);
        new BetfairLicence().Map(app);
    }

    public void Start(X509Certificate2 certificate, CancellationToken stop)
        => new BetfairStream(_exchange).Start(certificate, stop);
}
