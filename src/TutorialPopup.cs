/*
 * Tutorial popup: Start picks the helicopter tutorial text for objects whose name contains "Heli"
 * and the transform tutorial otherwise, and EnablePopup starts the frame-based typewriter with
 * that list. Closing also lets the level controller resume with its scale.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialPopup : GenericPopup
{
    public TextMesh storyText;

    private List<string> textList;


    public override void Start()
    {
        base.Start();
        if (gameObject.name.Contains("Heli"))
        {
            textList = Singleton<GameManager>.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.heliTutorial_id.ToString(), storyText);
        }
        else
        {
            textList = Singleton<GameManager>.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.transformTutorial_id.ToString(), storyText);
        }

    }

    public override void EnablePopup()
    {
        base.EnablePopup();
        storyText.gameObject.GetComponent<RetroPrinterScriptBasicUsingFrames>().StartWriteText(textList);
    }
    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);
        if (button.name == AllButtons.CloseButton_StoryPopup.ToString())
        {
            ClosePopup();
            Singleton<LevelController>.Instance.ResumeWithScale();
        }

    }


}
