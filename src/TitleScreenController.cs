using UnityEngine;

/// <summary>
/// Title screen controller.
/// </summary>
public class TitleScreenController : GenericMenuInterfaceController
{
	private int todayBonus;
	private int tomorrowBonus;
	private bool isLogedIn;
	/// <summary>
	/// This table is not read anywhere in this file. The bonus amount comes from the text returned
	/// by ReplayBonusManager.
	/// </summary>
	private int[] bonusForReplay= new int[]{100,200,300,400,500,600,700,1000};
	private GameObject reward;

    /// <summary>
    /// Initial Method
    /// </summary>
    public override void Start()
    {
        gameObject.AddComponent<TitleScreenView>();
		base.Start();
		
			if (!isLogedIn)
		{
			isLogedIn = true;
		}	
		
		//check for any replay bonus
		CheckForReplayBonus();
    
		//on triggers will enable transforms from none to something 
		Singleton<MenuController>.Instance.menuCarTransformManager.StartAutotransform();
		GameManager.Instance.GetSoundManager().AddLoopSound(SoundNames.TS_Music, true, true);
    }
    
    /// <summary>
    /// Check for any replay bonus
    /// </summary>
    public void CheckForReplayBonus()
    {
		int resultedBonus = 0;
		string replayTimeDifference = ReplayBonusManager.GetTimeDifference();
		// A result containing ":" is a time still left to wait, so no bonus is given. Anything
		// else is read as the bonus amount, and text that is not a number gives a bonus of 0.
		if (replayTimeDifference.Contains(":"))
		{
		}else
		{
			int.TryParse(replayTimeDifference, out resultedBonus);
			 reward = Instantiate(Resources.Load("Popups/Reward_PopUp")) as GameObject;
			reward.GetComponent<RewardPopUp>().SetRewards(resultedBonus);
		}	
	}

    public override void OnDestroy()
    {
        base.OnDestroy();

		// The reward popup is created only when a bonus is due, so it may be null here.
		if (reward)
		{
	        Destroy(reward);
		}
    }
    
}
