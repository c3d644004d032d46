/*
 * Shows a countdown over an item icon. Init sets the remaining time to CDTime and starts the
 * count. Update then lowers the time each frame, shrinks the sprite's fill to the remaining share,
 * writes the seconds left, and destroys the object when the fill reaches zero.
 */
using UnityEngine;

public class GameItemCD : MonoBehaviour
{
    /// <summary>
    /// 是否开始倒计时。
    /// </summary>
    bool IsCD;

    /// <summary>
    /// CD总时间。
    /// </summary>
    public float CDTime = 5;

    /// <summary>
    /// CD剩余时间。
    /// </summary>
    public float countTime;

    UISprite sprite;
    UISprite icon;
    UILabel label;
    /// <summary>
    /// 是否小数。
    /// </summary>
    bool isMs = false;
    /// <summary>
    /// Update does nothing until this sets IsCD.
    /// </summary>
    public void Init()
    {
        sprite = gameObject.GetComponent<UISprite>();
        icon = transform.FindChild("Sprite").GetComponent<UISprite>();
        label = GetComponentInChildren<UILabel>();
        countTime = CDTime;
        IsCD = true;
    }

    void Update()
    {
        if (IsCD)
        {
            countTime -= Time.deltaTime;
            // With CDTime 5 and 2 seconds gone, countTime is 3 and the fill is 0.6. Negative times
            // are clamped to 0 by the fill setter, which is what lets the zero check end the
            // countdown.
            sprite.fillAmount = countTime / CDTime;
            if (isMs)
            {
                //显示剩余小数。
                label.text = countTime.ToString("0.0") + "S";
            }
            else
            {
                label.text = countTime.ToString("0") + "S";
            }
            if (sprite.fillAmount == 0)
            {
                IsCD = false;
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// 初始化物品CD。
    /// </summary>
    public void Init(string itemBaseIcon, Vector2 scale, bool isMs = false)
    {
        Init();
        this.isMs = isMs;
        icon.spriteName = itemBaseIcon;
        sprite.spriteName = itemBaseIcon;
        // The label is hidden, so the time text still updates but is not seen.
        label.gameObject.SetActive(false);
    }
}
