/// <summary>
/// The two message box layouts, by which messageBoxScript.OnEnable picks the buttons it shows.
/// </summary>
public enum MESSAGE_TYPE
{
    OK,
    CANCEL_YES
}
