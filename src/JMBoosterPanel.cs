/*
 * Keeps the lock and enable state of four booster slots and pushes it to their item scripts. Lock
 * flags come from the player's stage compared with fixed unlock levels. Enable flags are set by
 * purchases through SetBoostEnable and cleared by ResetEnableFlags. Slot clicks arrive in
 * NotifyBoosterItemClicked, which opens the buy window only for an unlocked slot that is not yet
 * enabled. Other scripts reach the panel through a static instance set in Start.
 */
using UnityEngine;

public class JMBoosterPanel : MonoBehaviour
{
	public static JMBoosterPanel GetInstance()
	{
		return JMBoosterPanel._instance;
	}

	private void Start()
	{
		// GetInstance returns null until this Start has run, so a caller that runs earlier finds
		// no panel.
		JMBoosterPanel._instance = this;
	}

	private void Update()
	{
	}

	/// <summary>
	/// Recomputes every lock flag from the current stage, then redraws all four slots. A slot
	/// unlocks once the stage reaches its constant, so at stage 4 boosters 1 and 2 are open while 3
	/// (16) and 4 (500) stay locked.
	/// </summary>
	public void UpdateAllBoosterStatus()
	{
		if (UserManager.GetInstance().Stage >= BOOSTER_1_UNLOCK_LEVEL)
		{
			this.boost1LockFlag = false;
		}
		else
		{
			this.boost1LockFlag = true;
		}
		if (UserManager.GetInstance().Stage >= BOOSTER_2_UNLOCK_LEVEL)
		{
			this.boost2LockFlag = false;
		}
		else
		{
			this.boost2LockFlag = true;
		}
		if (UserManager.GetInstance().Stage >= BOOSTER_3_UNLOCK_LEVEL)
		{
			this.boost3LockFlag = false;
		}
		else
		{
			this.boost3LockFlag = true;
		}
		if (UserManager.GetInstance().Stage >= BOOSTER_4_UNLOCK_LEVEL)
		{
			this.boost4LockFlag = false;
		}
		else
		{
			this.boost4LockFlag = true;
		}
		if (GameBottomBannerView.GetInstance().Boost1Num > 0)
		{
			this.boost2EnableFlag = true;
		}
		else
		{
			this.boost2EnableFlag = false;
		}
		this.booster1Script.SetLocked(this.boost1LockFlag, this.boost1EnableFlag);
		this.booster2Script.SetLocked(this.boost2LockFlag, this.boost2EnableFlag);
		this.booster3Script.SetLocked(this.boost3LockFlag, this.boost3EnableFlag);
		this.booster4Script.SetLocked(this.boost4LockFlag, this.boost4EnableFlag);
	}

	/// <summary>
	/// Clears every enable flag, then redraws through UpdateAllBoosterStatus, which also refreshes
	/// the lock flags.
	/// </summary>
	public void ResetEnableFlags()
	{
		this.boost1EnableFlag = false;
		this.boost2EnableFlag = false;
		this.boost3EnableFlag = false;
		this.boost4EnableFlag = false;
		if (GameBottomBannerView.GetInstance().Boost1Num > 0)
		{
			this.boost2EnableFlag = true;
		}
		else
		{
			this.boost2EnableFlag = false;
		}
		this.UpdateAllBoosterStatus();
	}

	/// <summary>
	/// Any index outside 1 to 4 reads as not enabled.
	/// </summary>
	public bool IsBoostEnable(int bIndex)
	{
		switch (bIndex)
		{
		case 1:
			return this.boost1EnableFlag;
		case 2:
			return this.boost2EnableFlag;
		case 3:
			return this.boost3EnableFlag;
		case 4:
			return this.boost4EnableFlag;
		default:
			return false;
		}
	}

	/// <summary>
	/// Marks one slot enabled and redraws it, then redraws all slots. An index outside 1 to 4
	/// changes no flag but still triggers the full redraw.
	/// </summary>
	public void SetBoostEnable(int bIndex)
	{
		Debug.Log("SetBoostEnable  enter  bIndex=" + bIndex);
		switch (bIndex)
		{
		case 1:
			this.boost1EnableFlag = true;
			this.booster1Script.SetLocked(this.boost1LockFlag, this.boost1EnableFlag);
			break;
		case 2:
			this.boost2EnableFlag = true;
			this.booster2Script.SetLocked(this.boost2LockFlag, this.boost2EnableFlag);
			break;
		case 3:
			this.boost3EnableFlag = true;
			this.booster3Script.SetLocked(this.boost3LockFlag, this.boost3EnableFlag);
			break;
		case 4:
			this.boost4EnableFlag = true;
			this.booster4Script.SetLocked(this.boost4LockFlag, this.boost4EnableFlag);
			break;
		}
		this.UpdateAllBoosterStatus();
	}

	/// <summary>
	/// A click on a locked slot, or on one already enabled, returns early. So this path cannot open
	/// the buy window twice for a slot before the enable flags are reset.
	/// </summary>
	public void NotifyBoosterItemClicked(int bIndex)
	{
		Debug.Log("JMBoosterPanel  NotifyBoosterItemClicked   enter  bIndex=" + bIndex);
		switch (bIndex)
		{
		case 1:
			if (this.boost1LockFlag)
			{
				return;
			}
			if (this.boost1EnableFlag)
			{
				return;
			}
			MessageWindow.GetInstance().ShowBuyBoosterWindow(1);
			break;
		case 2:
			if (this.boost2LockFlag)
			{
				return;
			}
			if (this.boost2EnableFlag)
			{
				return;
			}
			MessageWindow.GetInstance().ShowBuyBoosterWindow(2);
			break;
		case 3:
			if (this.boost3LockFlag)
			{
				return;
			}
			if (this.boost3EnableFlag)
			{
				return;
			}
			MessageWindow.GetInstance().ShowBuyBoosterWindow(3);
			break;
		case 4:
			if (this.boost4LockFlag)
			{
				return;
			}
			if (this.boost4EnableFlag)
			{
				return;
			}
			break;
		}
	}

	public const int BOOSTER_1_UNLOCK_LEVEL = 3;

	public const int BOOSTER_2_UNLOCK_LEVEL = 4;

	public const int BOOSTER_3_UNLOCK_LEVEL = 16;

	public const int BOOSTER_4_UNLOCK_LEVEL = 500;

	public JMBoosterItemScript booster1Script;

	public JMBoosterItemScript booster2Script;

	public JMBoosterItemScript booster3Script;

	public JMBoosterItemScript booster4Script;

	private bool boost1LockFlag = true;

	private bool boost2LockFlag = true;

	private bool boost3LockFlag = true;

	private bool boost4LockFlag = true;

	private bool boost1EnableFlag;

	private bool boost2EnableFlag;

	private bool boost3EnableFlag;

	private bool boost4EnableFlag;

	private static JMBoosterPanel _instance;
}
