/*
 * Node kinds with implicit values 0 to 3, so an unset kind reads as Type.
 */
namespace GalmeLia.App.Types.ObservableTypes;

public enum NodeKind
{
    Type,
    Event,
    Group,
    Market
}
