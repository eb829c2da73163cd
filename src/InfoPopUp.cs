/*
 * Message popup: SetText looks up the ShowText text mesh by name each time it is called and writes
 * the message, and the close button closes the popup.
 */
using UnityEngine;

public class InfoPopUp : GenericPopup
{
    private TextMesh showMessage;

    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);
        if (button.name == AllButtons.CloseBtn_Info_PopUp.ToString())
        {

            ClosePopup();

        }
    }
    public void SetText(string message)
    {
        showMessage = GameObject.Find("ShowText").GetComponent<TextMesh>();
        showMessage.text = message;
    }
}
