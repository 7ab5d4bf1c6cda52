/*
 * Period choices whose numeric values equal the numbers in their names, from 3 to 24.
 */
namespace GalmeLia.App.Types.Enums;

public enum EventPeriodEnum
{
    H3 = 3,
    H6 = 6,
    H9 = 9,
    H12 = 12,
    H24 = 24
}
