/*
 * Rating-prompt popup: Start fetches the rate text split into lines fitted to storyText, and
 * EnablePopup starts the typewriter with that list, so it relies on Start having run. Rate and
 * never both set neveShowRate and save the game status, while later only closes, leaving the
 * prompt free to appear again; each choice logs its own analytics event.
 */
using UnityEngine;
using System.Collections.Generic;

public class RatePopup : GenericPopup {
    public TextMesh storyText;

    private List<string> textList;

    public override void Start()
    {
        base.Start();
        textList = Singleton<GameManager>.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.ratepopupText_id.ToString(),storyText);
    }

    public override void EnablePopup()
    {
        base.EnablePopup();
        storyText.gameObject.GetComponent<RetroPrinterScriptBasic>().StartWriteText(textList);
    }
    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);
        if (button.name == AllButtons.RateButton_Upgrades.ToString())
        {
            GA.API.Design.NewEvent("RatePopup:Rate");
            Singleton<GameManager>.Instance.GetGameStatus().savedProperties.neveShowRate = true;
            Singleton<GameManager>.Instance.GetGameStatus().SaveGameStatus();
            ClosePopup();
          
        }

        if (button.name == AllButtons.LaterButton_Upgrades.ToString())
        {
            GA.API.Design.NewEvent("RatePopup:Later");
            ClosePopup();
           
        }

        if (button.name == AllButtons.NeverButton_Upgrades.ToString())
        {
            GA.API.Design.NewEvent("RatePopup:Never");
            ClosePopup();
            Singleton<GameManager>.Instance.GetGameStatus().savedProperties.neveShowRate = true;
            Singleton<GameManager>.Instance.GetGameStatus().SaveGameStatus();
        }
      

    
    }



}
