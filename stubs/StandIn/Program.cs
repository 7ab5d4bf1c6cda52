// The stand-in for every outside server the program calls: one HTTPS web server on 127.0.0.1:443 (and :80),
// the servers told apart by host name. stubs/standin makes the certificate and points the host names here.
using System.Security.Cryptography.X509Certificates;
using StandIn;

var dir = Environment.GetEnvironmentVariable("STANDIN_CERT_DIR") ?? "/var/lib/galmelia-standin";
var certificate = X509Certificate2.CreateFromPemFile(Path.Combine(dir, "host.crt"), Path.Combine(dir, "host.key"));
certificate = X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pkcs12), null);

var builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.WebHost.ConfigureKestrel(k =>
{
    k.Listen(System.Net.IPAddress.Loopback, 443, o => o.UseHttps(certificate));
    k.Listen(System.Net.IPAddress.Loopback, 80);
});

var app = builder.Build();
app.UseWebSockets();
var servers = typeof(IStandIn).Assembly.GetTypes()
    .Where(t => t is { IsClass: true, IsAbstract: false } && typeof(IStandIn).IsAssignableFrom(t))
    .Select(t => (IStandIn)Activator.CreateInstance(t)!)
    .ToList();
foreach (var server in servers)
{
    server.Map(app);
    server.Start(certificate, app.Lifetime.ApplicationStopping);
}
app.MapGet("/standin/health", () => string.Join(",", servers.Select(s => s.GetType().Name)));
app.Run();
