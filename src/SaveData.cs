/*
 * Holds the player's persistent state as one SaveDataType. It is loaded from a fixed file under
 * the persistent data path when constructed, and a null load gives fresh defaults. Each mutating
 * method changes fields on Data and then writes the whole object back through LocalStorage. Item
 * counts live in two parallel lists. Some methods also pass the new values to the coin, ranking or
 * achievement controls.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class SaveData
{
	private const string SaveFileName = "save.dat";
	private string SavePath
	{
		get
		{
			return Application.persistentDataPath + "/" + SaveFileName;
		}
	}

	private LocalStorage localStorage = new LocalStorage();

	public SaveDataType Data { get; private set; }

	private List<HeroType> ownHeroTypes = new List<HeroType>();

	/// <summary>
	/// The same backing list is cleared and refilled on every get, so a list returned earlier
	/// changes too. HeroMan is always first and is never stored in BoughtHeroTypes.
	/// </summary>
	public List<HeroType> OwnHeroTypes
	{
		get
		{
			ownHeroTypes.Clear();
			ownHeroTypes.Add(HeroType.HeroMan);
			ownHeroTypes.AddRange(Data.BoughtHeroTypes);
			return ownHeroTypes;
		}
	}

	public SaveData()
	{
		var data = localStorage.Load(SavePath);

		if (data == null)
		{
			this.Data = new SaveDataType();
		}
		else
		{
            this.Data = data as SaveDataType;
		}
	}

    /// <summary>
    /// BallFired is reset because a stage save marks the start of a turn. The coin total is copied
    /// from CoinControl before the write, and CoinControl is only told after the file is written.
    /// </summary>
    public void SaveStage(List<SaveBlockItem> blocks, int stageIndex, int bossStageSubIndex, int ballCount, float lastBallPosX, bool isGameOver)
	{
		Data.SavedBlocks = blocks;
		Data.LastPlayedStageIndex = stageIndex;
        Data.LastPlayedBossStageSubIndex = bossStageSubIndex;
		Data.BallCount = ballCount;
        Data.LastBallPositionX = lastBallPosX;
        Data.BallFired = false;
        Data.IsGameOver = isGameOver;
        Data.Coin = GameInstance.Instance.CoinControl.Coin;
		Save();
        GameInstance.Instance.CoinControl.OnCoinSavedByNextStageLoded();
	}

    /// <summary>
    /// Sets BallFired and stores only the x and y of the touch, so the z component is lost.
    /// </summary>
    public void SaveTouchPos(Vector3 lastTouchPos)
    {
        Data.BallFired = true;
        Data.LastTouchPosX = lastTouchPos.x;
        Data.LastTouchPosY = lastTouchPos.y;
        Save();
    }

	public void SaveHighScore(int highScore)
	{
        Data.HighScore = highScore;
        // The ranking is updated before the file write, using the value just passed in.
        GameInstance.Instance.SocialPlatform.RankingControl.RenewHighScoreRanking(highScore);
		Save();
	}

	public void SaveCoin(int coin)
	{
		Data.Coin = coin;
		Save();
	}

	public void SaveRatedStatus(bool rated)
	{
		Data.Rated = rated;
		Save();
	}

	public void SaveNewHero(HeroType type)
	{
		// A hero that was already bought is not added again, but the file is still rewritten.
		if (!Data.BoughtHeroTypes.Contains(type))
		{
			Data.BoughtHeroTypes.Add(type);
		}

		Save();
	}

	public void SavePlayingHero(HeroType type)
	{
		Data.LastPlayedHero = type;
		Save();
	}

	public void SaveAdRemoved()
	{
		Data.AdRemoved = true;
		Save();
	}

	public void ClearContinueCount()
	{
		Data.ContinueCount = 0;
		Save();
	}

	public void AddContinueCount()
	{
		Data.ContinueCount += 1;
		Save();
	}

	public void SaveSoundState(SoundAndVibrationState state)
	{
		Data.SoundAndVibrationState = state;
		Save();
	}

	public void ClearItem()
	{
		Data.ItemTypes.Clear();
		Data.ItemCount.Clear();
		Save();
	}

	public void AddItemCount(ItemType type, int inc)
	{
		// ItemTypes and ItemCount are parallel: the count for ItemTypes[i] is ItemCount[i]. An
		// unknown type is appended together with a 0 count so the indexes stay aligned.
		if(!Data.ItemTypes.Contains(type))
		{
			Data.ItemTypes.Add(type);
			Data.ItemCount.Add(0);
		}

		var index = Data.ItemTypes.IndexOf(type);
		var prevCount = Data.ItemCount[index];
		// For example, with types [Shuriken] and counts [2], AddItemCount(Fireball, 3) appends
		// Fireball and 0, finds index 1, and sets that count to 3. inc is added as is, so a
		// negative value subtracts.
		Data.ItemCount[index] = prevCount + inc;
		Save();
	}

	public int ItemCount(ItemType type)
	{
		// Reading an unknown type also registers it with a 0 count but does not save, so that
		// entry is written only at the next Save.
		if(!Data.ItemTypes.Contains(type))
		{
			Data.ItemTypes.Add(type);
			Data.ItemCount.Add(0);
		}
		
		var index = Data.ItemTypes.IndexOf(type);
		return Data.ItemCount[index];
	}

	public void SaveSelectedItem(ItemType type)
	{
		Data.SelectedItemType = type;
		Save();
	}

	public void SaveBuffs(List<float> buffValues)
	{
		Data.BuffValues = buffValues;
		Save();
	}

	public void SaveStartShopItems(List<StartShopItemType> items)
	{
		Data.StartShopItems = items;
		Save();
	}

    public void RemoveStartShopItem(StartShopItemType type)
    {
        Data.StartShopItems.Remove(type);
        Save();
    }

	public void IncBouceBallUsedCount()
	{
		// Each counter is saved first, and then its new total goes to the matching achievement
		// check.
		Data.BouceBallUsedCount ++;
		Save();
		GameInstance.Instance.SocialPlatform.AchievementControl.CheckAchievementBallMagician(Data.BouceBallUsedCount);
	}

	public void IncLaserBallUsedCount()
	{
		Data.LaserBallUsedCount ++;
		Save();
		GameInstance.Instance.SocialPlatform.AchievementControl.CheckAchievementRailgunner(Data.LaserBallUsedCount);
	}

	public void IncMultiBallUsedCount()
	{
		Data.MultiBallUsedCount ++;
		Save();
		GameInstance.Instance.SocialPlatform.AchievementControl.CheckAchievementBalltiplier(Data.MultiBallUsedCount);
	}

	public void IncMimicKillCount()
	{
		Data.MimicKillCount ++;
		Save();
		GameInstance.Instance.SocialPlatform.AchievementControl.CheckAchievementMimicHunter(Data.MimicKillCount);
	}

	public void IncTreasureChestOpenCount()
	{
		Data.TreasureChestOpenCount ++;
		Save();
		GameInstance.Instance.SocialPlatform.AchievementControl.CheckAchievementTreasureHunter(Data.TreasureChestOpenCount);
	}

	public void SaveItemGuideNotShow(ItemType type)
	{
		// There is no duplicate check, so adding the same type twice stores it twice.
		Data.ItemGuideNotShow.Add(type);
		Save();
	}

	/// <summary>
	/// Each call serializes the whole Data object, not just the changed field.
	/// </summary>
	private void Save()
	{
		localStorage.Write(SavePath, Data);
	}

    /// <summary>
    /// Every field goes back to its constructor default, including coins, bought heroes and
    /// counters, and the result is written at once.
    /// </summary>
    public void Reset()
    {
        Data = new SaveDataType();
        Save();
    }
}


/// <summary>
/// Plain serializable container whose public fields make up the save file contents.
/// </summary>
public class SaveDataType
{
	public List<ItemType> ItemTypes;
	public List<SaveBlockItem> SavedBlocks;
    public List<HeroType> BoughtHeroTypes;
	public HeroType LastPlayedHero;
	public int LastPlayedStageIndex;
    public int LastPlayedBossStageSubIndex;
	public int BallCount;
    public float LastBallPositionX;
    public bool IsGameOver;
    public bool AdRemoved;
    public int ContinueCount;
	public ItemType SelectedItemType;
	public List<float> BuffValues;
	public List<StartShopItemType> StartShopItems;
    public bool BallFired;
    public float LastTouchPosX;
    public float LastTouchPosY;

	public int BouceBallUsedCount;
	public int LaserBallUsedCount;
	public int MultiBallUsedCount;
	public int MimicKillCount;
	public int TreasureChestOpenCount;
	public List<ItemType> ItemGuideNotShow;

	public SoundAndVibrationState SoundAndVibrationState;

	/// <summary>
	/// Parallel to ItemTypes, so both lists must always have the same length.
	/// </summary>
	public List<int> ItemCount;

	public int Coin;
	public int HighScore;
	public bool Rated;

	public SaveDataType()
	{
		ItemTypes = new List<ItemType>();
		ItemCount = new List<int>();
        BoughtHeroTypes = new List<HeroType>();
        LastPlayedHero = HeroType.HeroMan;
		SavedBlocks = new List<SaveBlockItem>();
		LastPlayedStageIndex = 0;
        // -1 is the default here, unlike the 0 used for LastPlayedStageIndex.
        LastPlayedBossStageSubIndex = -1;
		BallCount = 0;
        LastBallPositionX = 0f;
        // A fresh save starts with IsGameOver true and no saved blocks.
        IsGameOver = true;
        AdRemoved = false;
        ContinueCount = 0;
        SelectedItemType = ItemType.Ball;
        BuffValues = new List<float>();
		StartShopItems = new List<StartShopItemType>();
        BallFired = false;
        LastTouchPosX = 0f;
        LastTouchPosY = 0f;

		SoundAndVibrationState = SoundAndVibrationState.Sound;

		Coin = 0;
		HighScore = 0;
		Rated = false;

		BouceBallUsedCount = 0;
		LaserBallUsedCount = 0;
		MultiBallUsedCount = 0;
		MimicKillCount = 0;
		TreasureChestOpenCount = 0;
		ItemGuideNotShow = new List<ItemType>();
	}
}
