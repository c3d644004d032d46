/*
 * Shows a rank-promotion popup with reward slots and a spinning rank badge. Opening the window
 * caches its controls, starts the badge spin and wires the OK button. openPromotion shows the
 * previous rank's badge, stores the new rank's sprite name and fills the reward slots. When the
 * spin finishes, the badge switches to the new rank. OK closes this window and any open ladder or
 * qualifying windows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class PromotionWnd : Window<PromotionWnd>
{
	public GameObject mOKBtn;
	public GameObject mAwardList;
	public GameObject mIntegral;

	private TweenRotation mNowTween;

	public string IconName;

	public override string PrefabName { get { return "PromotionWnd"; } }

	UISprite mPromotionSprite;

	protected override bool OnOpen()
	{
		Init();
		BInit ();
		return base.OnOpen();
	}

	List<Transform> awardsList = new List<Transform>();
	void Init()
	{
        mPromotionSprite = Control("PromotionSprite").GetComponent<UISprite>();
        mPromotionSprite.spriteName = LocalizationUtil.GetLocalizationIMG(23, mPromotionSprite.spriteName);
		mIntegral = Control ("Integral");
		mOKBtn = Control ("OKBtn");
		mAwardList = Control ("AwardList");
		awardsList.Clear();
		// Slots are cached in child order, and updateAwardsIcon fills them by index.
		for (int i = 0; i < mAwardList.transform.childCount; i++) {
			awardsList.Add(mAwardList.transform.GetChild(i));
		}
		RollMessage ();
	}

	void BInit()
    {
        AbsBehaviour<PublicMethod>.Instance.StartCoroutine(AbsBehaviour<PublicMethod>.Instance.Delay(this.mOKBtn, 3.0f));

        UIEventListener.Get(this.mOKBtn).onClick = delegate(GameObject go)
        {
            if (Window<LadderPrepositionWnd>.Exist)
            {
                Window<LadderPrepositionWnd>.Instance.Close(true);
            }
            if (Window<LadderWnd>.Exist)
            {
                Window<LadderWnd>.Instance.Close(true);
            }
            if (Window<QualifyingWnd>.Exist)
            {
                Window<QualifyingWnd>.Instance.Close(true);
            }
            Close(true);
        };
    }

	public void updateAwardsIcon(List<GoodsList_Struct> list)
    {
		// A null or empty list hides the whole panel; a null list returns before the slots are
		// touched, so they keep their earlier contents.
		mAwardList.SetActive (list != null && list.Count > 0);
        if (list == null) return;
		for (int i = 0; i < awardsList.Count; i++) {
			// Slots past the list's count are hidden, and items past the slot count are not shown.
			if (i < list.Count) {
				awardsList[i].gameObject.SetActive(true);
				awardsList[i].GetComponent<UISprite> ().spriteName = Singleton<ItemBaseManager>.Instance.GetItem(list[i].Itemid).Icon;
				awardsList[i].transform.FindChild("AwardLabel").GetComponent<UILabel> ().text = "X" + list[i].ItemNum;
				awardsList[i].transform.FindChild("RewardName").GetComponent<UILabel> ().text = Singleton<ItemBaseManager>.Instance.GetItem(list[i].Itemid).Name;
				awardsList[i].localPosition = new Vector2(U.getCenterPosition(i, list.Count, 130), 0);
				TalkingDataHelper.Instance.OnReward(list[i].Itemid, "段位升级奖励", list[i].ItemNum);
			}else{
				awardsList[i].gameObject.SetActive(false);
			}
		}
    }

	void RollMessage()
	{
		var srcDynT = mIntegral.GetComponent<TweenRotation> ();
		// A second tween is added instead of reusing the existing one. It copies that tween's
		// curve and turns from the badge's current y angle to 360 after 1.5 s, over 1 s.
		var dynT = mIntegral.AddComponent<TweenRotation>();
		dynT.delay = 1.5f;
		dynT.@from = new Vector3(0, srcDynT.transform.localEulerAngles.y, 0);
		dynT.to = new Vector3(0, 360, 0);
		dynT.duration = 1f;
		dynT.callWhenFinished = "DesTween";
		// DesTween swaps in the new rank's badge and destroys only this added tween.
		dynT.onFinished.Add(new EventDelegate(DesTween));
		dynT.animationCurve = srcDynT.animationCurve;
		dynT.Play(true);
		mNowTween = dynT;
	}

	void DesTween()
	{
		ShowRank ();
		UnityEngine.Object.Destroy (mNowTween);
	}

	void ShowRank()
	{
		mIntegral.GetComponent<UISprite>().spriteName = IconName;
	}

	public void openPromotion(List<GoodsList_Struct> goodsList, Rank lastRank, Rank currentRank)
	{
		// mIntegral is assigned only in Init, which OnOpen calls, so null means the window has not
		// been opened yet.
		if (mIntegral == null) {
			Open();
		}
		mIntegral.GetComponent<UISprite>().spriteName = lastRank.Material;
		// The new badge is applied only when the spin ends, so the old rank shows first.
		IconName = currentRank.Material;
		updateAwardsIcon (goodsList);
		lastRank = null;
		currentRank = null;
	}
}
