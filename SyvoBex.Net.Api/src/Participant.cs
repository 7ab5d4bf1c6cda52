using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

/// <summary>
/// A participant entity object
/// </summary>
public class Participant
{
    /// <summary>
    /// The participant ID
    /// </summary>
    [JsonPropertyName("id")]
    public string? Id { get; set; }

    /// <summary>
    /// Reference to this participant's external references, resolved from the related documents.
    /// </summary>
    [JsonPropertyName("externalReferences")]
    public DocumentReference? ExternalReferences { get; set; }

    /// <summary>
    /// The code identifying this participant
    /// </summary>
    [JsonPropertyName("code")]
    public string? Code { get; set; }

    /// <summary>
    /// The name of this participant
    /// </summary>
    [JsonPropertyName("name")]
    public string? Name { get; set; }

    /// <summary>
    /// Participant kind; this is the API's own Type class, not System.Type.
    /// </summary>
    [JsonPropertyName("type")]
    public Type? Type { get; set; }

    /// <summary>
    /// If this actor/entity is or is not active in their roles
    /// </summary>
    [JsonPropertyName("active")]
    public bool? Active { get; set; }
}
