using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

public class Category
{
    [JsonPropertyName("id")]
    public string? Id { get; set; }
    [JsonPropertyName("name")]
    public string? Name { get; set; }
}

/// <summary>
/// Envelope of GET /categories.
/// </summary>
public class CategoryResponse
{
    [JsonPropertyName("_meta")]
    public Meta? Meta { get; set; }
    [JsonPropertyName("categories")]
    public List<Category>? Categories { get; set; }
}

/// <summary>
/// A category side-loaded with other documents; nothing reads its fields.
/// </summary>
public class CategorySummary
{
    [JsonPropertyName("id")]
    public string? Id { get; set; }
}

public class CategorySummaryWithDates : CategorySummary
{
}
