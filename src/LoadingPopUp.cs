/// <summary>
/// A pop-up with no buttons, dismissed by its caller.
/// </summary>
public class LoadingPopUp : TRN2PopUp
{
}
