namespace GalmeLia.App.Types.AppTypes;

/// <summary>
/// Values are explicit codes, so changing or reusing a number changes what stored log rows mean.
/// </summary>
public enum LogTypeEnum
{
    //Text-ENG : Text
    Text = 60,
    //Text-ENG : Exception
    Exception = 63,
    //Text-ENG : Delete
    Delete = 64,
    //Text-ENG : Add
    Add = 65
}
