/*
 * Shows the skins tutorial text with a typewriter effect. When closed, it hands control back to
 * the upgrades screen that loaded it. Start builds the lines to fit storyText, and EnablePopup
 * passes them to the printer, so EnablePopup relies on Start having filled textList.
 */
using UnityEngine;
using System.Collections.Generic;

public class FreeSkinPopup : GenericPopup
{
    public TextMesh storyText;
    List<string> textList;

    public override void Start()
    {
        base.Start();
        textList = Singleton<GameManager>.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.skinsTutorial_id.ToString(), storyText);
    }

    public override void EnablePopup()
    {
        base.EnablePopup();
        storyText.gameObject.GetComponent<RetroPrinterScriptBasic>().StartWriteText(textList);
    }

    public override void PerformClickActions(GameObject button)
	{
		base.PerformClickActions(button);
		if(button.name == AllButtons.CloseButton_StoryPopup.ToString())
		{
			// Looks up Upgrades2Controller on parent; ReturnFromTutorial re-enables that
			// controller's view, which ShowSkinTutorial disabled before loading this popup.
			parent.GetComponent<Upgrades2Controller>().ReturnFromTutorial();
			ClosePopup();
		}
	}
}
