/*
 * Shows a map: a background image decoded from raw bytes, with overlay markers placed from a list
 * of CardPointBean entries. Opening caches the close button and two child containers, collects and
 * hides every child of both, then calls the player's card manager to preview the map. InitPoint
 * turns each entry into either an item sprite from ChildList or a raw texture from ChildText.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapPrefab : Window<MapPrefab>
{
    private GameObject mClosrBtn;
    private GameObject _disParent;
    private GameObject _mPicParent;
    public override string PrefabName
    {
        get
        {
            return "MapPrefab";
        }
    }


    private List<GameObject> _mDifferentSpriteList = new List<GameObject>();//记录使用道具制作的贴图

    /// <summary>
    /// Children of the ChildText container, filled by GetdisGameObject and used by InitPoint for
    /// entries whose ImageId is not an item index.
    /// </summary>
    private List<GameObject> mDiffPict = new List<GameObject>();

    protected override bool OnOpen()
    {
        Log4NetUitl.unityLog(Player.Mapid + "传递过来的ID", null);
         
        // Init must run first, because Event_Init needs the close button and GetdisGameObject
        // needs both containers.
        Init();

        Event_Init();

        GetdisGameObject();

        Player.getPlayerSelfCardManager().PreviewMap();
        
        return base.OnOpen();
    }
    protected override bool OnShow()
    {
     
        return base.OnShow();
    }
    private void Init() 
    {
        mClosrBtn = Control("CloseBtn");
        _disParent = Control("ChildList");

        _mPicParent = Control("ChildText");
    }

    private void Event_Init()
    {
        UIEventListener.Get(mClosrBtn).onClick = BtnCloseClick;
    }
    private void BtnCloseClick(GameObject go) 
    {
        Close(true);
    }
    private void GetdisGameObject() 
    {
        // Clearing first stops a reopened window from adding the same children twice; each child
        // is hidden so only markers InitPoint activates are visible.
        this._mDifferentSpriteList.Clear();
        for (int i = 0; i < this._disParent.transform.childCount; i++)
        {
            this._mDifferentSpriteList.Add(this._disParent.transform.GetChild(i).gameObject);
            this._disParent.transform.GetChild(i).gameObject.SetActive(false);
        }

        mDiffPict.Clear();
        for (int i = 0; i < this._mPicParent.transform.childCount; i++)
        {
            mDiffPict.Add(this._mPicParent.transform.GetChild(i).gameObject);
            this._mPicParent.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
    //使用Byte加载图片
    public void LoadAtack(byte[] pointByte)
    {
        // LoadImage resizes the texture to the decoded image, so the image data, not 400x600, sets
        // the final size.
        Texture2D mtextBall = new Texture2D(400, 600, TextureFormat.RGB24, false);//Texture在创建的时候，可以指定图片的大小和压缩的格式。
        mtextBall.LoadImage(pointByte);
        Control("Map").GetComponent<UITexture>().mainTexture = mtextBall;
    }
    /// <summary>
    /// 初始化贴图节点，地图中的所有节点
    /// </summary>
      
    public void InitPoint(List<CardPointBean> cardTextureList)
    {
        if (cardTextureList == null)
        {
            Log4NetUitl.unityLogError("cardTextureDic is null" ,null);
            return;
        }
         
        // Entry i always uses child i of whichever container it goes to, so each container needs
        // at least as many children as the list has entries. With 5 package items, ImageId 3 shows
        // item 3's Picture as a sprite, while ImageId 7 shows the entry's own Texture.
        for (int i = 0; i < cardTextureList.Count; i++)
        {
            if (cardTextureList[i].ImageId < Singleton<PackageManager>.Instance.GetAllItem().Length)
            {
                //取用道具的图片并更改
                string mSprite = Singleton<PackageManager>.Instance.GetItem(cardTextureList[i].ImageId).Picture;//精灵de名字
                this._mDifferentSpriteList[i].GetComponent<UISprite>().spriteName = mSprite;
                this._mDifferentSpriteList[i].transform.localPosition = new Vector3(cardTextureList[i].Xprint, cardTextureList[i].Yprint, 0);
                this._mDifferentSpriteList[i].gameObject.SetActive(true);
                // Sets the sprite to its native pixel size before the entry's zoom is applied as
                // local scale.
                _mDifferentSpriteList[i].GetComponent<UISprite>().MakePixelPerfect();
                this._mDifferentSpriteList[i].transform.localScale = new Vector3(cardTextureList[i].Zoom_x, cardTextureList[i].Zoom_y, 0);//缩放
                this._mDifferentSpriteList[i].transform.localEulerAngles = new Vector3(0, 0, cardTextureList[i].RotationAngle); //角度 
                
            }
            else 
            {
                Log4NetUitl.unityLog(cardTextureList[i].ImageId + "上传的茬点ID", null);
                 
                mDiffPict[i].GetComponent<UITexture>().mainTexture = cardTextureList[i].Texture ;
                mDiffPict[i].transform.localPosition = new Vector3(cardTextureList[i].Xprint, cardTextureList[i].Yprint, 0);
                mDiffPict[i].gameObject.SetActive(true);
                mDiffPict[i].transform.localScale = new Vector3(cardTextureList[i].Zoom_x, cardTextureList[i].Zoom_y, 0);//缩放
                mDiffPict[i].transform.localEulerAngles = new Vector3(0, 0, cardTextureList[i].RotationAngle); //角度
            }
      


        }



    }
}
