/*
 * Three play states, with NotApplicable as 0 and so as the enum's default value.
 */
namespace SyvoBex.Net.Api;

public enum InPlayStatus
{
    NotApplicable = 0,
    PrePlay = 1,
    InPlay = 2,
}
