/*
 * Level story popup: a coroutine retries each frame until PopupText is found, then fetches the
 * popup text split to fit it and starts the typewriter; the close button closes the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class StoryTellingPopupLevel : GenericPopup
{
    private TextMesh storyText;

    private List<string> textList;

    public override void Start()
    {
        base.Start();
        StartCoroutine(InitalizeText());
    }

    IEnumerator InitalizeText()
    {

        storyText = GameObject.Find("PopupText").GetComponent<TextMesh>();

        while (storyText == null)
        {
            storyText = GameObject.Find("PopupText").GetComponent<TextMesh>();
            Debug.LogError("STORY Not Found");
            yield return null;
        }

        textList = Singleton<GameManager>.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.popup_id.ToString(), storyText);
        storyText.gameObject.GetComponent<RetroPrinterScriptBasic>().StartWriteText(textList);
    }

    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);
        print(button.name);
        if (button.name == AllButtons.CloseButton_StoryPopup.ToString())
        {
            ClosePopup();
        }
    }
}
