/*
 * Individual is 0 and Team is 1; within this namespace, Type resolves to this enum, not to
 * System.Type.
 */
namespace SyvoBex.Net.Api;

public enum Type
{
    Individual = 0,
    Team = 1,
}
