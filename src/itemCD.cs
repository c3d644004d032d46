/*
 * Shows an item cooldown as a shrinking UISprite fill. In mode 1, set by updatePropCd, the fill
 * counts down while isCd is set. In mode 2, set by updateIconEffect, it also calls cutTime each
 * frame on another contestant who holds props, and when the countdown ends it calls
 * updateIconEffect again to re-read the remaining time. deleteIconEffect makes the countdown
 * finish on the next frame.
 */
using UnityEngine;

public class ItemCd : MonoBehaviour {

	private UISprite sprite;

	private float AllTime = 0;

	private float ItemTime = 0;

	private int ItemID = 0;

	public UISprite Sprite
	{
		get
		{
			if(sprite == null) {
				sprite = GetComponent<UISprite>();
			}
			return sprite;
		}
	}
	
	private bool isCd = false;

	private byte itemType = 0;

	private LadderHigh_Struct player;

	void Update () 
	{
		if (itemType == 1) {
			if (isCd == true) {
				ItemTime -= Time.deltaTime;
				// AllTime only grows until the countdown ends, so the fill is the fraction of the
				// longest time given; 3 of 6 seconds left shows half.
				Sprite.fillAmount = ItemTime / AllTime;
				if (ItemTime <= 0) {
					isCd = false;
					this.gameObject.SetActive (false);
					AllTime = 0;
					ItemTime = 0; 
				}
			}
			
		}else if(itemType == 2){
			if (player != null && player.ContestantId != Player.RoleID && player.ladderhigh_prop_struct_list != null && player.ladderhigh_prop_struct_list.Count > 0) {
				player.cutTime(Time.deltaTime);
			}
			if (ItemTime >0) {
				ItemTime -= Time.deltaTime;
				Sprite.fillAmount = ItemTime / AllTime;
				if (ItemTime <= 0) {
					this.gameObject.SetActive (false);
					AllTime = 0;
					ItemTime = 0;
					isCd = false;
					// isCd is already false here, so this re-reads the player's prop list: a prop
					// with SurplusTime left restarts the countdown, otherwise the icon stays
					// hidden.
					updateIconEffect(player,ItemID);
				}
			}
		}
	}

	/// <summary>
	/// Updates the prop cd.
	/// </summary>
	/// <param name="itemId">Item identifier.</param>
	/// <param name="propTime">Prop time.</param>
	public void updatePropCd(int itemId ,float propTime){
		this.itemType = 1;
		isCd = true;
		ItemTime = propTime;
		if (ItemTime > AllTime) {
			AllTime = ItemTime;
		}
	}


	/// <summary>
	/// Updates the icon effect.
	/// </summary>
	/// <param name="player">Player.</param>
	/// <param name="itemId">Item identifier.</param>
	public void updateIconEffect(LadderHigh_Struct player,int itemId)
    {
		itemType = 2;
		// Item 107 on the local player is hidden unless a countdown is already running.
		if (itemId == 107 && player.ContestantId == Player.RoleID && !isCd) {
			this.gameObject.SetActive(false);
			return;
		}
		LadderHigh_Prop_Struct ladderhigh_Prop = player.ladderhigh_prop_struct_list.Find(delegate(LadderHigh_Prop_Struct p) {
			return p.ItemId == itemId;
		});
		if (ladderhigh_Prop != null && ladderhigh_Prop.SurplusTime > 0) {
			// 还有cd时间
			if (!isCd) {
				//已经cd走完,重新设置的
				isCd = true;
				this.gameObject.SetActive (true);
				Sprite.spriteName = Singleton<ItemBaseManager>.Instance.GetItem(itemId).Icon;
				this.transform.FindChild("Bg").GetComponent<UISprite>().spriteName = Sprite.spriteName;
				ItemTime = ladderhigh_Prop.SurplusTime;
				if (ItemTime > AllTime) {
					AllTime = ladderhigh_Prop.SurplusTime;
				}
			}
			ItemID = itemId;
		}else{
			if (!isCd) {
				isCd = false;
				this.gameObject.SetActive(false);
			}
		}
		this.player = player;
	}

	/// <summary>
	/// Deletes the icon effect.
	/// </summary>
	/// <param name="player">Player.</param>
	/// <param name="itemId">Item identifier.</param>
	internal void deleteIconEffect(LadderHigh_Struct player, int itemId)
	{
		itemType = 2;
		ItemID = itemId;
		// A tiny positive time lets Update's mode-2 branch reach zero on the next frame and call
		// updateIconEffect with the stored player and id.
		ItemTime = 0.001f;
	}
}
