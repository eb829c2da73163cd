/*
 * Story popup that types out pack text while a matching voice-over plays. Start saves the music
 * volume and starts a coroutine that retries each frame until StoryPopupText is found. While the
 * game is not done, the coroutine waits one second and picks text and voice for the last playable
 * pack, 0 to 4; once it is done, it picks the game-complete story. It then plays the voice-over,
 * starts the typewriter and lowers the music. Closing restores soundVolume, and the close button
 * also stops the voice-over and, once the game is done, loads the next scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class StoryTellingPopup : GenericPopup
{
    private TextMesh storyText;

    private CurrentLevelProperties currentLevelPropetries;

    private List<string> textList;

    private SpecialSounds specialSound;

    private SoundNames voiceOver;

    private float soundVolume;

    public override void Start()
    {
        base.Start();
        // Closed before the voice-over cuts the music, the music keeps its own volume.
        soundVolume = Singleton<GameManager>.Instance.GetSoundManager().GetMusicVolume();
        StartCoroutine(InitalizeText());


       
        // Popups whose name contains "Level" lose their RateButton once neveShowRate has been set.
        if (gameObject.name.Contains("Level") && Singleton<GameManager>.Instance.GetGameStatus().savedProperties.neveShowRate)
        {
            Destroy(GameObject.Find("RateButton"));
        }

    }

    IEnumerator InitalizeText() {

        storyText = GameObject.Find("StoryPopupText").GetComponent<TextMesh>();

        while (storyText == null)
        {
            storyText = GameObject.Find("StoryPopupText").GetComponent<TextMesh>();
            Debug.LogError("STORY Not Found");
            yield return null;


        }
        if (Singleton<GameManager>.Instance.GetGameStatus().gameDone == false)
        {
            yield return new WaitForSeconds(1);
            currentLevelPropetries = Singleton<GameManager>.Instance.GetGameStatus().DetermineLastPlayableLevel();
            // For a pack value outside 0 to 4 no branch matches, so textList and voiceOver keep
            // their previous values.
            if (currentLevelPropetries.currentPack == 0)
            {
                textList = Singleton<GameManager>.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.pack1StoryPopup_id.ToString(), storyText);
                voiceOver = SoundNames.VO_Story1;
            }
            if (currentLevelPropetries.currentPack == 1)
            {
                textList = Singleton<GameManager>.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.pack2StoryPopup_id.ToString(), storyText);
                voiceOver = SoundNames.VO_Story2;

            }

            if (currentLevelPropetries.currentPack == 2)
            {
                textList = Singleton<GameManager>.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.pack3StoryPopup_id.ToString(), storyText);
                voiceOver = SoundNames.VO_Story3;
            }

            if (currentLevelPropetries.currentPack == 3)
            {
                textList = Singleton<GameManager>.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.pack4StoryPopup_id.ToString(), storyText);
                voiceOver = SoundNames.VO_Story4;
            }

            if (currentLevelPropetries.currentPack == 4)
            {
                textList = Singleton<GameManager>.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.pack5StoryPopup_id.ToString(), storyText);
                voiceOver = SoundNames.VO_Story5;
            }

       
        }
        else
        {
            textList = Singleton<GameManager>.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.gameCompleteStoryPopup_id.ToString(), storyText);
            voiceOver = SoundNames.VO_Story6;
        }

        specialSound = new SpecialSounds(voiceOver, null);
        Singleton<GameManager>.Instance.GetSoundManager().AddSpecialSound(specialSound, false);
        // Popups whose name contains "Level" use the frame-based typewriter; all others use the
        // basic one.
        if (gameObject.name.Contains("Level"))
        {
            storyText.gameObject.GetComponent<RetroPrinterScriptBasicUsingFrames>().StartWriteText(textList);
        }
        else
        {
            storyText.gameObject.GetComponent<RetroPrinterScriptBasic>().StartWriteText(textList);
        }

        // soundVolume now holds the FX volume, and the music drops to a third of it: 0.9 gives
        // 0.3.
        soundVolume = Singleton<GameManager>.Instance.GetSoundManager().GetFxVolume();
        Singleton<GameManager>.Instance.GetSoundManager().SetMusicVolume(soundVolume / 3);

    }

    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);
        if (button.name == AllButtons.CloseButton_StoryPopup.ToString())
        {
            if (specialSound != null)
            {
                // specialSound stays null if the popup closes before the coroutine reaches the
                // voice-over.
                Destroy(specialSound.audioSource);
            }
            if (Singleton<GameManager>.Instance.GetGameStatus().gameDone)
            {
                Singleton<LevelController>.Instance.LoadNextGameScene();
                DisablePopup();
            }
            ClosePopup();
        }
        // Sets the flag that makes later "Level" story popups remove their RateButton in Start.
        if (button.name == AllButtons.RateButton_Upgrades.ToString())
        {
            GA.API.Design.NewEvent("RatePopup:Rate");
            Singleton<GameManager>.Instance.GetGameStatus().savedProperties.neveShowRate = true;
         
        }
    }

    public override void ClosePopup()
    {
        // The music goes back to soundVolume, its own volume until the coroutine has cut it.
        Singleton<GameManager>.Instance.GetSoundManager().SetMusicVolume(soundVolume);

        base.ClosePopup();
    }
   

}
