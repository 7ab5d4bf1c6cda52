// Stands in for the vendor licence server (licence.galmelia.example/api/, the host BetfairLicenseClient names):
// a code to the account's email, its confirmation, and a subscription token for the vendor client. It refuses
// every one of them, so no licence is ever issued.
using System.Text.Json.Nodes;

namespace StandIn.Betfair;

public sealed class BetfairLicence
{
    public void Map(WebApplication app)
    {
        RouteGroupBuilder licence = app.MapGroup("/api").RequireHost("licence.galmelia.example");
        licence.MapPost("/code/request", async (HttpRequest c) =>
            await Valid(c, "vendorId", "email")
                ? Refuse("Blocked", "This licence server issues no licences.")
                : Refuse("InvalidAddress", "A vendor id and an email are required."));
        // No code was ever sent, so there is none to confirm.
        licence.MapPost("/code/confirm", async (HttpRequest c) =>
            await Valid(c, "vendorId", "email", "code")
                ? Refuse("NoCode", "No code is pending for this address.")
                : Refuse("Other", "A vendor id, an email and a code are required."));
        // No email was ever confirmed, so no token is issued.
        licence.MapPost("/license/issue", async (HttpRequest c) =>
            await Valid(c, "vendorId")
                ? Refuse("EmailNotConfirmed", "No confirmed email for this vendor client.")
                : Refuse("Other", "A vendor id is required."));
    }

    static IResult Refuse(string refusal, string error)
        => Results.Json(new { isSuccessful = false, retryAfterSeconds = 0, refusal, error });

    static async Task<bool> Valid(HttpRequest c, params string[] fields)
    {
        try
        {
            JsonObject? body = await JsonNode.ParseAsync(c.Body) as JsonObject;
            return body is not null && fields.All(f => BetfairExchange.Str(body[f]) is { Length: > 0 });
        }
        catch (System.Text.Json.JsonException) { return false; }
    }
}
