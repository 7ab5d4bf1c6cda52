/*
 * Maps "_meta", subcategories, external references and category summaries; each member is
 * nullable, so a missing JSON property yields null, not an empty list.
 */
using GalmeLia.Net.Util;
using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

public class SubcategoryResponse
{
    [JsonPropertyName("_meta")]
    public Meta? Meta { get; set; }
    [JsonPropertyName("subcategories")]
    public List<Subcategory>? Subcategories { get; set; }
    [JsonPropertyName("externalReferences")]
    public List<ExternalReference>? ExternalReferences { get; set; }
    [JsonPropertyName("categories")]
    public List<CategorySummary>? Categories { get; set; }
}
