/// <summary>
/// Builds mechanic pop-ups through TRN2PopUp's Create and AddButton. One kind is a tutorial pop-up
/// with a single OK button at offset 0 that gets the dismissal callback. The other is a choice with
/// OK at -150 and cancel at 150, each with its own callback.
/// </summary>
public class CharacterPopUp : TRN2PopUp
{
	public enum Character { Mechanic }

	public Character character;

	public static void ShowCharacterTutorialPopUp(Character _character, string _text, OnPopUpDismissed _onPopUpDismissed, int _priority)
	{
		CharacterPopUp popUp = Create<CharacterPopUp>(_text, _priority);
		popUp.character = _character;
		popUp.AddButton("OK", 0f, _onPopUpDismissed);
	}

	public static void ShowCharacterPopUpOKCancel(Character _character, string _text, string _okText, string _cancelText, OnPopUpDismissed _onOk, OnPopUpDismissed _onCancel, int _priority)
	{
		CharacterPopUp popUp = Create<CharacterPopUp>(_text, _priority);
		popUp.character = _character;
		popUp.AddButton(_okText, -150f, _onOk);
		popUp.AddButton(_cancelText, 150f, _onCancel);
	}
}
