/*
 * Drives one ladder-match entry button. SetShowData resolves its Dungeon, taking it from the
 * GameObject name when that parses as an id, then sets label text, colors and the click handler.
 * Dungeon 4 and dungeons with a Start time are shown as not open, and clicking them only shows an
 * alert. Clicking any other entry signs up through LadderDataManager.
 */
using UnityEngine;
using System.Linq;

public class SingleMatch : MonoBehaviour {

	private Dungeon mDungeon;

	private bool noDungeon = false;

	private int hour = 0;

	private int minute = 0;

	private int time = 0;

	private Color lastColor = Color.white;

	private UILabel nameLabel;

	private UILabel timeLabel;

	private GameObject dontOpenObj;

	public SingleMatch() { }

	void Awake ()
	{

		nameLabel = transform.FindChild("BG/Label").GetComponent<UILabel>();
		timeLabel = transform.FindChild("Time").GetComponent<UILabel>();
		dontOpenObj = transform.FindChild("NO").gameObject;
		lastColor = nameLabel.color;
	}

	private void ApplyMatch(GameObject go)
	{
		if (Singleton<LadderDataManager>.Instance.signUpLadder(mDungeon.ID))
		{
			Window<LadderPrepositionWnd>.Instance.singleClick();
		}
		else
		{
			Window<MessageBoxWnd>.Instance.Show("报名失败");
		}
	}

	/// <summary>
	/// iMark 显示奖杯时，加载可以开放的报名日期
	/// </summary>
	public void SetShowData(Dungeon dungeon)
	{
		int dungeonId = 0;
		// A numeric object name overrides the passed dungeon. If no dungeon has that id, Find
		// returns null and the method returns without changing anything.
		if (int.TryParse(gameObject.name, out dungeonId))
		{
			dungeon = Singleton<DungeonManager>.Instance.GetAllItem().ToList().Find(p => p.ID == (int)dungeonId);
		}

		if (dungeon == null) 
		{
			return;
		}
		mDungeon = dungeon;
        
		// dungeonId stays 0 when the name is not numeric, which shows the dungeon's Activity text;
		// a numeric name shows the fixed title instead.
		updateUI(dungeonId == 0);

		noDungeon = dungeon.Start == "null";
		if (noDungeon) 
		{
			updateRoutine();
		}
		else
		{
			updateDungeonUI();
		}
	}

    /// <summary>
    /// iMark 不同场景不同活动开启特定到时间，更新界面表现特一
    /// </summary>
	public void updateDungeonUI()
	{
		// Start must be "hour#minute" and End an integer, or int.Parse throws.
		string[] temp = mDungeon.Start.Split ('#');
		hour = int.Parse (temp [0]);
		minute = int.Parse (temp [1]);
		time = int.Parse(mDungeon.End);
		timeLabel.text = "活动暂未开启";
		updateBtnUI(false);
		UIEventListener.Get(gameObject).onClick = (GameObject go)=>{
			Window<MessageBoxWnd>.Instance.Show("活动未开启", MessageBoxWnd.StyleExt.Alpha);
		};
	}


	/// <summary>
	/// iMark 不同场景进行胜利判定时条件的界面表现
	/// </summary>
	private void updateRoutine()
	{
        
	}

	#region UI
	private void updateUI(bool noTianti)
	{
        // Dungeon 4 is always shown as not open, but the level line below still overwrites
        // timeLabel.
        if( mDungeon.ID == 4)
        {
            timeLabel.text = "活动暂未开启";
			updateBtnUI(false);
			UIEventListener.Get(gameObject).onClick = (GameObject go)=>{
				Window<MessageBoxWnd>.Instance.Show("活动未开启", MessageBoxWnd.StyleExt.Alpha);
			};
        }
        else
        {
            UIEventListener.Get(gameObject).onClick = ApplyMatch;
            dontOpenObj.SetActive(false);
            if (noTianti)
            {
                nameLabel.text = mDungeon.Activity;
            }
            else
            {
                nameLabel.text = "天梯赛";
            }
            GetComponent<UISprite>().color = Color.white;
            transform.FindChild("BG").GetComponent<UISprite>().color = Color.white;
        }

        string value = "开放";
        value = LocalizationUtil.getKey(value);
        if (noTianti)
        {

            // The level requirement is the MiscellaneousManager factor at the id GetMiscellId maps
            // to. The fixed-title layout always uses dungeon 3's entry, which maps to 40.
            timeLabel.text = "Lv." + Singleton<MiscellaneousManager>.Instance.GetItem(GetMiscellId(mDungeon.ID)).factor + value;
        }
        else
        {
            timeLabel.text = "Lv." + Singleton<MiscellaneousManager>.Instance.GetItem(GetMiscellId(3)).factor + value;
        }
        timeLabel.gameObject.SetActive(true);
	}

	private void updateBtnUI (bool isOpen) {
		dontOpenObj.SetActive(!isOpen);

		// Closed entries are tinted with fixed greys; an open entry gets back the label color
		// captured in Awake.
		nameLabel.color = isOpen ? lastColor : new Color (48/255.0f, 48/255.0f, 88/255.0f);
		GetComponent<UISprite>().color = isOpen ? Color.white : new Color (120/255.0f,117/255.0f,126/255.0f);
		transform.FindChild("BG").GetComponent<UISprite>().color = isOpen ? Color.white : new Color (113/255.0f,108/255.0f,124/255.0f);
	}

	//转换dungeonid 到参数表id
	public static int GetMiscellId(int dungeonId)
	{
        // Maps dungeon ids to MiscellaneousManager ids; for example, 5 gives 39 and 7 gives 43.
        // Any unlisted id, including 4, falls back to 6.
        switch (dungeonId)
        {
			case 5:
				return 39;
            case 3:
                return 40;
            case 6:
                return 41;
            case 8:
                return 42;
            case 7:
                return 43;
            default:
                return 6;
        }
	}
	#endregion
}
