/*
 * Status values numbered 0 to 4, with None as 0, so an unset status reads as None.
 */
namespace GalmeLia.App.Types.Enums;

public enum StatusEnum
{
    None = 0,
    Start = 1,
    Ok = 2,
    Error = 3,
    End = 4
}
