/*
 * Daily-reward popup that destroys itself 10 seconds after Start. SetRewards reads the bonus table
 * by day index, capping at the last entry, and fills the yesterday, today and tomorrow texts. It
 * then adds today's reward to the saved coin total, saves, and logs the day. For day 0 it shows
 * "NOT PLAYED", then 50 and 100 and awards 50; for day 5 it shows 250, 300 and 300; for day 9
 * every text shows 300.
 */
using UnityEngine;
using System.Collections;

public class RewardPopUp : MonoBehaviour
{

    public TextMesh yesterday;

    public TextMesh today;

    public TextMesh tomorrow;

    private int[] bonusForReplay = {50,100,150,200,250,300};
    public void Start()
    {
        StartCoroutine("AnimationPupUp");
    }
    IEnumerator AnimationPupUp()
    {
        print("Sunt aici");
        yield return new WaitForSeconds(10);
         Destroy(gameObject);
    }

     public void SetRewards(int day)
    {
        int reward = 0;
        if(day == 0)
        {          
            yesterday.text = "NOT PLAYED";
        }
        else
        {
            // Mathf.Min keeps the yesterday index inside the table once the day passes its length.
            yesterday.text = bonusForReplay[Mathf.Min(day - 1, bonusForReplay.Length - 1)] + " COINS";
        }
    
        if (day >= bonusForReplay.Length)
        {
           reward = bonusForReplay[bonusForReplay.Length - 1];
           today.text = bonusForReplay[bonusForReplay.Length-1] + " COINS";
           tomorrow.text = bonusForReplay[bonusForReplay.Length-1] + " COINS";
        }
        else
        {
            reward = bonusForReplay[day];
            today.text = bonusForReplay[day] + " COINS";
            if ((day + 1) >= bonusForReplay.Length)
            {
                tomorrow.text = bonusForReplay[day ] + " COINS";
            }
            else
            {
                tomorrow.text = bonusForReplay[day + 1] + " COINS";
            }

           
        }
        Singleton<GameManager>.Instance.GetGameStatus().AddTotalCoins(reward);
        Singleton<GameManager>.Instance.GetGameStatus().SaveGameStatus();
        GA.API.Design.NewEvent("Reward:Day" + day.ToString());
    }

}
