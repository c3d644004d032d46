/*
 * Runs a point-shop view and the player's uploaded self-card records, each pairing a data list
 * with a texture cache that background loading fills in. For the shop, loadPointBeanList puts
 * tab-type beans into the shop window. Each bean then either refreshes at once from a static cache
 * keyed by AtlasId or queues a cover download, and finished textures return through
 * addpointTextureDic. For self-cards, PlayerSelfCardManager.open sends its server requests at most
 * once until the flag is set again, then has ViewSelfCardManager request each upload's image.
 * addCardDic turns a reply into a SelfCardTexture2D whose placements each queue an
 * FtpThreadCardRun on the thread pool. That run fetches the PNG if needed and enqueues an
 * FtpThreadCardQueue, which decodes it and calls addCardTextureDic, and that refreshes the record
 * window once per opening until Close clears the shown-id list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 点数商店界面管理逻辑
/// </summary>
public class ViewPointShopManager {

    /// <summary>
    /// Static, so every ViewPointShopManager instance shares it. Keys are AtlasId. Entries are
    /// created only in addpointTextureDic and are never removed here: clearPointTextureDic empties
    /// their contents but keeps the keys.
    /// </summary>
    private static Dictionary<long, PointShopTexture2D> packetTextureDir = new Dictionary<long, PointShopTexture2D>();//静态变量存储已加载资源

    /// <summary>
    /// Holds the tab beans in display order, so a position here is the data index that UpdateItem
    /// uses. Membership also decides whether RefView updates the shop window for an atlas.
    /// </summary>
    private static List<PointShopBean> PointShopBeanShowingList = new List<PointShopBean>();//保存当前显示的对象

    public ViewPointShopManager() {
        
    }

    /// <summary>
    /// 加载点数商店数据列表
    /// </summary>
    /// <param name="pointShopBeanList"></param>
    public void loadPointBeanList(List<PointShopBean> pointShopBeanList) {

        // Must run before the texture loop: RefView only refreshes the shop window for beans
        // already in PointShopBeanShowingList, so cached covers would not appear if this ran
        // second. The list passed in must not be null.
        loadDefaultData(pointShopBeanList);

        // Read once and reused as the save folder for every download queued below.
        string coverSavePath = Global.getCoverDataPath(); //获取Cover存储路径

        for (int i = 0; i < pointShopBeanList.Count; i++) {
            PointShopBean pointShopBean = pointShopBeanList[i];
            if (pointShopBean == null) {
                continue;
            }
            // A cached atlas is pushed to the views at once. Otherwise a style-2 download is
            // queued on the thread pool, so two beans that share an uncached AtlasId each queue
            // one.
            if (packetTextureDir.ContainsKey(pointShopBean.AtlasId)) {
                RefView(packetTextureDir[pointShopBean.AtlasId]);
            } else {
                FtpThreadPointShopRun ftpThreadRun = new FtpThreadPointShopRun(2, coverSavePath, pointShopBean); //下载Cover
                ThreadPoolManager.addThreadPool(ftpThreadRun);
            }
        }

    }

    /// <summary>
    /// 加载默认值数据
    /// </summary>
    /// <param name="pointShopBeanList"></param>
    private void loadDefaultData(List<PointShopBean> pointShopBeanList) {
        // When the window is absent, nothing is filled and PointShopBeanShowingList keeps its
        // contents from the previous call.
        if (PointShopWnd.Exist) {
            PointShopBeanShowingList.Clear();
            int count = 0;
            for (int i = 0; i < pointShopBeanList.Count; i++) {
                //只显示商店的标签类型
                if (IsTab(pointShopBeanList[i])) {
                    // Fills slots 0 through 7, so only the first 8 tabs are drawn now. With 10
                    // tabs, tabs 0–7 go into slots 0–7, all 10 enter the shown list, and
                    // Refresh(10) gets the full count so the rest arrive through UpdateItem while
                    // scrolling.
                    if (count <= 7) { //太多了 用继续滚动加载
                        PointShopWnd.Instance.RefreshData(pointShopBeanList[i], count);
                    }
                    PointShopBeanShowingList.Add(pointShopBeanList[i]);
					count++;
                }
            }
            PointShopWnd.Instance.Refresh(count);
        }
    }

    /// <summary>
    /// 是否是标签显示
    /// </summary>
    /// <param name="pointShopBean"></param>
    /// <returns></returns>
    private bool IsTab(PointShopBean pointShopBean) {
        // A bean counts as a tab only when its Type equals GlobalPointShopManager.TypeTab cast to
        // sbyte. Every other type is left out of the shop list.
        if (pointShopBean.Type == (sbyte)GlobalPointShopManager.TypeTab) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 增加数据
    /// </summary>
    /// <param name="style"></param>
    /// <param name="pointId"></param>
    /// <param name="pointShopBean"></param>
    /// <param name="texture2d"></param>
    public void addpointTextureDic(int style, long pointId, PointShopBean pointShopBean, Texture2D texture2d) {

        // The first texture for an atlas creates the entry around the bean passed in. Later calls
        // reuse that entry, so the stored bean stays the first one seen for that AtlasId.
        if (!packetTextureDir.ContainsKey(pointShopBean.AtlasId)) {
            packetTextureDir.Add(pointShopBean.AtlasId, new PointShopTexture2D(pointShopBean));
        }
        PointShopTexture2D pointShopTexture2D = packetTextureDir[pointShopBean.AtlasId];
        pointShopTexture2D.addpointTextureDic(style, pointId, texture2d);

        // Refreshes after every texture, so the views update piece by piece as downloads finish.
        RefView(pointShopTexture2D);
    }

    /// <summary>
    /// Returns the live static dictionary, not a copy, so changes made by a caller change the
    /// shared cache.
    /// </summary>
    public Dictionary<long, PointShopTexture2D> getPacketTextureDir() {
        return packetTextureDir;
    }

    /// <summary>
    /// Returns the live static list, so a caller that edits it changes what UpdateItem and RefView
    /// see.
    /// </summary>
    public List<PointShopBean> getBeanList() {
        return PointShopBeanShowingList;
    }

    //刷新显示
    private void RefView(PointShopTexture2D pointShopTexture2D) {
        if (pointShopTexture2D == null) {
            return;
        }
        PointShopBean pointShopBean = pointShopTexture2D.getPointShopBean();
        // Updates the shop cover only for beans currently listed as shown, so a download for a
        // bean that has scrolled out of the list does not touch the shop window.
        if (PointShopWnd.Exist && PointShopBeanShowingList.Contains(pointShopBean)) {//刷新已经加载的组
            PointShopWnd.Instance.RefreshCoverTexture(pointShopBean.AtlasId, pointShopTexture2D.getCoverImage());
        }
        // Updates the details window only when its atlas is the one being viewed. A bean whose
        // RoleId differs from Player.RoleID is treated as a gift and gets a 1050-wide panel
        // instead of 920.
        if (PointShowListWnd.Exist && pointShopBean.AtlasId == GlobalPointShopManager.lookPacketId) {//刷新详情界面
            bool isGift = (pointShopBean.RoleId != Player.RoleID);
            int panelWidth = isGift ? 1050 : 920;
            PointShowListWnd.Instance.RefreshPacket(pointShopTexture2D, pointShopBean, isGift, panelWidth);
        }
    }


    /// <summary>
    /// Keeps the dictionary keys. A later loadPointBeanList therefore still takes the cached branch
    /// for these atlases and calls RefView instead of queuing a new download.
    /// </summary>
    public void clearPointTextureDic() {
        PointShopBeanShowingList.Clear();
        foreach (PointShopTexture2D pointShopTexture2D in packetTextureDir.Values) {
            if (pointShopTexture2D == null) {
                continue;
            }
            pointShopTexture2D.clearPointTextureDic();
        }
    }

    /// <summary>
    /// 更新某个Item的数据
    /// 传2个数据因为Transform的序号与数据的序号有可能不一样
    /// 例如： 收藏第1-5项， 技能的时候 Transform用的前5个，数据可能是第3-7项，所以
    /// </summary>
    /// <param name="transformIndex"></param>
    /// <param name="dataIndex"></param>
    public void UpdateItem(int transformIndex, int dataIndex) {
        // Only the upper bound is checked; an index past the end is ignored. Example: with 10
        // shown beans and the list scrolled by three, transformIndex 0 receives dataIndex 3.
        if (dataIndex < PointShopBeanShowingList.Count) { //防止数组越界
            PointShopWnd.Instance.RefreshData(PointShopBeanShowingList[dataIndex], transformIndex);
        }
    }

    //打开套餐详情界面
    public void OpenPoinShowListWnd(long packetId) {
        // Scans the keys for an exact match. An id that has no cache entry does nothing, and a
        // match calls downPoint on that entry and stops.
        foreach (long packetIdInDir in packetTextureDir.Keys) { //先看能不能直接下载
            if (packetIdInDir == packetId) {
                packetTextureDir[packetId].downPoint();
                return;
            }
        }
    }


    //获取某个id的套餐图信息
    public Texture2D getPacketTexture(long packetId) {
        // Returns null for an atlas with no cache entry.
        if (packetTextureDir.ContainsKey(packetId)) {
            return packetTextureDir[packetId].getCoverImage();
        }
        return null;
    }
}
/// <summary>
/// One sticker placement on a self-card. It holds an image id, a local position, an x/y scale and a
/// z rotation from a Print_Struct, plus a texture that is filled in after download.
/// </summary>
public class CardPointBean {
    private long imageId;
    private float xprint;
    private float yprint;
    private float zoom_x;
    private float zoom_y;
    private float rotationAngle;
    private Texture2D texture;
    public CardPointBean() {

    }
    public long ImageId {
        get {
            return imageId;
        }
        set {
            this.imageId = value;
        }
    }
    public float Xprint {
        get {
            return xprint;
        }
        set {
            this.xprint = value;
        }
    }
    public float Yprint {
        get {
            return yprint;
        }
        set {
            this.yprint = value;
        }
    }
    public float Zoom_x {
        get {
            return zoom_x;
        }
        set {
            this.zoom_x = value;
        }
    }
    public float Zoom_y {
        get {
            return zoom_y;
        }
        set {
            this.zoom_y = value;
        }
    }
    public float RotationAngle {
        get {
            return rotationAngle;
        }
        set {
            this.rotationAngle = value;
        }
    }
    public Texture2D Texture {
        get {
            return texture;
        }
        set {
            this.texture = value;
        }
    }
    /// <summary>
    /// Copies every placement field except Texture, which stays unset until
    /// SelfCardTexture2D.addpointTextureDic supplies it.
    /// </summary>
    public void load(Print_Struct print_Struct) {
        this.imageId = print_Struct.ImageId;
        this.xprint = print_Struct.Xprint;
        this.yprint = print_Struct.Yprint;
        this.zoom_x = print_Struct.Zoom_x;
        this.zoom_y = print_Struct.Zoom_y;
        this.rotationAngle = print_Struct.RotationAngle;

    }

}

/// <summary>
/// 下载页面的配置和资源
/// </summary>
public class FtpThreadCardQueue : IThreadQueue {

    private int style;
    private string picNames;
    private string uri;
    private long picName;
    private int cardId;

    /// <summary>
    /// Built by FtpThreadCardRun after its download step. picNames is the file name with ".png",
    /// picName is the same id as a number, and cardId is the UploadId that routes the texture back.
    /// </summary>
    public FtpThreadCardQueue(int style, string picNames, long picName, int cardId,string uri) {
        this.style = style;
        this.picNames = picNames;
        this.uri = uri;
        this.picName = picName;
        this.cardId = cardId;
    }

    public void execute() {
        // Only style 1 is handled; any other style does nothing.
        switch (style) {
            case 1:
                byte[] buffer = U.ReadPNG(uri + "/" + picNames);
                // A missing or empty file ends the job without handing any texture back, so that
                // placement keeps a null Texture.
                if (buffer == null || buffer.Length < 1) {
                    return;
                }
                // The 400x600 RGB24 size is only a starting value: Unity's LoadImage resizes the
                // texture to match the decoded PNG.
                Texture2D coverImage = new Texture2D(400, 600, TextureFormat.RGB24, false);
                coverImage.LoadImage(buffer);
                Player.getPlayerSelfCardManager().getViewManager().addCardTextureDic(cardId, picName, coverImage);
                break;
        }
    }
}

public class FtpThreadCardRun : IThreadRun {

    private int style;
    private string url, picName, atlasID;
    private int cardId;

	//多线程处理
	public FtpThreadCardRun(int style, string url, string atlasID, string picName, int cardId) {
        this.style = style;
        this.url = url;
        this.cardId = cardId;
        this.atlasID = atlasID;
        this.picName = picName;
    }

    /// <summary>
    /// Thread-pool entry point. Only style 1 leads to a download; any other style does nothing.
    /// </summary>
    public void runs(object stateInfo) {
        switch (style) {
            case 1:
                DownUploadPoitn(atlasID, picName, cardId, url);
                break;
        }
    }
    public void DownUploadPoitn(string atlasID, string picName, int cardId, string uri) {
        // Example: picName "1230045" becomes "1230045.png" inside the cover folder.
        string picNames = picName + ".png";

        DirectoryInfo dir = new DirectoryInfo(uri);
        // Creates the save folder on first use, so the completeness check and the FTP write have
        // somewhere to go.
        if (!dir.Exists) {
            Directory.CreateDirectory(uri);
        }

        //检查更新
        bool isDown = U.IsPictureComplete(uri + "/" + picNames);
        // Fetches from the FTP server under "UploadPoint" in the atlasID folder only when the
        // local file is not complete, so a complete local copy skips the network.
        if (!isDown) {
                FtpFactory ftpFactory = new FtpFactory(Global.FtpUrl, "UploadPoint", atlasID, Global.FtpUser, Global.FtpPwd);
                if (ftpFactory != null) {
                    ftpFactory.GetSingleFiles(uri + "/", picNames, atlasID);
                }
        }

        //发给队列
        FtpThreadCardQueue ftpThreadQueue = new FtpThreadCardQueue(style, picNames, (long.Parse(picName)), cardId, uri);
        ThreadQueueManager.addHandleQueue(ftpThreadQueue);

    }

}

//用于处理自主涂鸦的记录表
public class PlayerSelfCardManager {

    /// <summary>
    /// Chooses which window refView refreshes; open overwrites it with the window being opened.
    /// </summary>
    public SelfCardEnum selfCard = SelfCardEnum.UploadRecordWnd;
    private ViewSelfCardManager viewSelfCardManager;//控制自摸卡更新界面管理

    public bool typeUnlocked;//解锁权限
    public sbyte allowUploadNum;//上传权限
    private int selfCardType;
    private string uploadLable;
    private string cardTypeName;
    public bool isuploadtype;
    public List<SelfCardBean> selfCardBeanList = new List<SelfCardBean>();//所有记录表
    /// <summary>
    /// While true, the next open sends the list and player-info requests, then clears it.
    /// AddSelfCardCall sets it back after a successful upload so that fresh data is fetched again.
    /// </summary>
    private bool isselfCardBeanSend = true;//显示请求  是否请求过用 加载排行列表
    public List<UploadFlower_Struct> UpLoadFlowerList;
    public List<GoodsList_Struct> goodsArray = new List<GoodsList_Struct>();
    private GameObject canUploadObj;
    /// <summary>
    /// Also serves as the divisor in GetDJList's frozen-slot arithmetic.
    /// </summary>
    public const int COUNT = 5;//解锁前可生成关卡数量

    public PlayerSelfCardManager() {
        // The view manager keeps this instance so it can look up beans and read selfCard.
        viewSelfCardManager = new ViewSelfCardManager(this);
    }
	#region 设置自定义元素

	//设置记录表员名
	public int SelfCardType {
		get { return selfCardType; }
		set { this.selfCardType = value; }
	}
	//设置自定义标签
	public string UploadLable {
		get { return uploadLable; }
		set { this.uploadLable = value; }
	}
	//给窗口打开状态赋值
	public bool IsselfCardBeanSend {
		get { return isselfCardBeanSend; }
		set { this.isselfCardBeanSend = value; }
	}
	//自定义记录表名
	public string CardTypeName {
		get { return cardTypeName; }
		set { this.cardTypeName = value; }
	}
	#endregion
	//打开排行榜或者赞赏
	public void SendProtocal( sbyte type) {
		// Sends the request type as given; the reply is handled elsewhere.
		GetFlowersDataCTOS getIcoDataCTOS = new GetFlowersDataCTOS( type);
		LinkWriteOnlyPacket.writePacket(Player.Ip, getIcoDataCTOS.getWriteData());
	}
	/// <summary>
	/// 打开自定义图片记录表
	/// </summary>
	/// <param name="selfCard"></param>
	public void open(SelfCardEnum selfCard) {
		this.selfCard = selfCard;
		if (isselfCardBeanSend) {
			GetAllIcoDataCTOS getAllIcoDataCTOS = new GetAllIcoDataCTOS();
			LinkWriteOnlyPacket.writePacket(Player.Ip, getAllIcoDataCTOS.getWriteData());
			GetPlayerInfo();
			isselfCardBeanSend = false;
		}
		// Runs every time, using whatever list is cached, on a new view's cleared list of shown
		// uploads. Fresh server data arrives later through loadCardList.
		viewSelfCardManager.Close(selfCard);
		viewSelfCardManager.loadPointBeanList(selfCardBeanList);
	}
	//初始化记录列表
	public void loadCardList(List<UploadFlower_Struct> icoList) {
		// An empty or null reply leaves the previous records in place. Otherwise the bean list is
		// rebuilt, and UpLoadFlowerList keeps the very list passed in, so later removals also
		// change the caller's list.
		if (icoList == null || icoList.Count < 1) {
			return;
		}
		selfCardBeanList.Clear();
		for (int i = 0; i < icoList.Count; i++) {
			SelfCardBean selfCardBean = new SelfCardBean();
			selfCardBean.load(icoList[i]);
			selfCardBeanList.Add(selfCardBean);
		}
		UpLoadFlowerList = icoList;
	}
	//初始化画面管理
	public ViewSelfCardManager getViewManager() {
		return viewSelfCardManager;
	}
	//获取图片id取所有图像文件
	public SelfCardBean getSelfCardBean(int imageId) {
		// Linear search by UploadId that returns the first match, or null when none matches.
		for (int i = 0; i < selfCardBeanList.Count; i++) {
			SelfCardBean selfCardBean = selfCardBeanList[i];
			if (selfCardBean == null) {
				continue;
			}
			if (selfCardBean.UploadId == imageId) {
				return selfCardBean;
			}
		}
		return null;
	}
	//修改上传类型
	public void UpdateUploadType(sbyte type, int uploadType, string uploadLabel) {
		UpdateUploadTypeCTOS updateUploadTypeCTOS = new UpdateUploadTypeCTOS(type,uploadType,uploadLabel);
		LinkWriteOnlyPacket.writePacket(Player.Ip, updateUploadTypeCTOS.getWriteData());
	}
	//弹出修改类型记录表选择框
	public void GetUploadType() {
		UploadRecordWnd.Instance.GetUploadType(SelfCardType);
	}
	//删除图片
	public void DeletRecord(List<int> _rRDID) {
		// The count is cast to sbyte, so more than 127 ids wrap to a negative number in the
		// packet. The local cleanup below runs without waiting for the server.
		DeleteIcoDataCTOS updateICOCTOS = new DeleteIcoDataCTOS((sbyte)_rRDID.Count, _rRDID);
		LinkWriteOnlyPacket.writePacket(Player.Ip, updateICOCTOS.getWriteData());
		Dictionary<int, SelfCardTexture2D> m_dic = viewSelfCardManager.getCardTextureDir();
		for (int i = 0; i < _rRDID.Count; i++) {
			if (m_dic.ContainsKey(_rRDID[i])) {
				m_dic.Remove(_rRDID[i]);
			}
			for (int j = 0; j < selfCardBeanList.Count; j++) {
				// Stepping j back after each removal keeps the scan on the element that shifted
				// into slot j. UpLoadFlowerList must already have been set by loadCardList.
				if (selfCardBeanList[j].UploadId == _rRDID[i]) {
					selfCardBeanList.Remove(selfCardBeanList[j]);
					j--;
				}
			}
			for (int j = 0; j < UpLoadFlowerList.Count; j++) {
				if (UpLoadFlowerList[j].UploadId == _rRDID[i]) {
					UpLoadFlowerList.Remove(UpLoadFlowerList[j]);
					j--;
				}
			}
		}
        if (UploadRecordWnd.Exist) {
            // Passes the same list object to the window rather than a copy.
            UploadRecordWnd.Instance.UpLoadFlowerList = UpLoadFlowerList;
        }
	}

	public void AddSelfCard(List<Transform> pointTransformList, byte[] backgroudImage) {
		// Both inputs are required; with either one missing nothing is sent.
		if (pointTransformList == null || pointTransformList.Count < 1) {
			return;
		}
		if (backgroudImage == null || backgroudImage.Length < 1) {
			return;
		}
		List<Print_Struct> allPrintLsit = new List<Print_Struct>();
		for (int i = 0; i < pointTransformList.Count; i++) {
			Transform pointTransform = pointTransformList[i];
			if (pointTransform == null) {
				continue;
			}
			// Only active stickers are uploaded. Each transform's name must parse as a long,
			// because it becomes the ImageId. Example: an active child named "1230045" at local
			// (15, -40), scale 1.2 and z angle 30 becomes ImageId 1230045, X 15, Y -40, zoom
			// 1.2/1.2 and rotation 30.
			if (pointTransform.gameObject.activeSelf) {
			Print_Struct print_Struct = new Print_Struct();
			print_Struct.ImageId = long.Parse(pointTransform.name);
			print_Struct.Xprint = pointTransform.transform.localPosition.x;
			print_Struct.Yprint = pointTransform.transform.localPosition.y;
			print_Struct.Zoom_x = pointTransform.transform.localScale.x;
			print_Struct.Zoom_y = pointTransform.transform.localScale.y;
			print_Struct.RotationAngle = pointTransform.transform.localEulerAngles.z;
			allPrintLsit.Add(print_Struct);
			}
		}
		Print_Struct[] print_StructArray = allPrintLsit.ToArray();

		// If every sticker is inactive, an upload with zero prints is still sent with the
		// background.
		UploadPrintCTOS uploadPrintCTOS = new UploadPrintCTOS((sbyte)print_StructArray.Length, print_StructArray, backgroudImage);
		LinkWriteOnlyPacket.writePacket(Player.Ip, uploadPrintCTOS.getWriteData(), true);
	

	}

	public void AddSelfCardCall(sbyte type) {
		// Success also sets IsselfCardBeanSend, so the next open asks the server for the new list.
		// Failure reopens the window without setting it, so cached records are shown.
		if (type == 1) {// 请求 成功回调消息
			MessageBoxWnd.Instance.Show("上传成功",MessageBoxWnd.StyleExt.Alpha);
			if (UploadRecordWnd.Exist) {
                UploadRecordWnd.Instance.Close(true);
			}
			IsselfCardBeanSend = true;
			UploadRecordWnd.Instance.Open();
		} else {
			if (UploadRecordWnd.Exist) {
				UploadRecordWnd.Instance.Close(true);
			}
			UploadRecordWnd.Instance.Open();
			MessageBoxWnd.Instance.Show("上传失败", MessageBoxWnd.StyleExt.Alpha);
		}
	}

	/// <summary>
	/// 关闭界面
	/// </summary>
	public void Close(SelfCardEnum selfCardEnum) {
		// Only the UploadRecordWnd value has any effect in the view manager.
		viewSelfCardManager.Close(selfCardEnum);
	}

    //删除返回
    internal void DeleteIcoDataCall(List<UploadFlower_Struct> icoList,sbyte count) {
        // When the record window is not open, the reply is dropped and allowUploadNum is left
        // unchanged.
        if (UploadRecordWnd.Exist) {
            UpLoadFlowerList = icoList;
            allowUploadNum = count;
            UploadRecordWnd.Instance.De();
        }
    }
    //获得解锁权限返回
    internal void IsUnlocked(bool OnclickYesOrNo) {
        // True asks for confirmation, and pressing OK runs NewMethod to send the unlock request.
        if (OnclickYesOrNo) { 
            MessageBoxWnd.Instance.Show("是否解锁");
            MessageBoxWnd.Instance.OnClickedOk = NewMethod;
        } else {
            if (!UploadWnd.Exist) {

                Log4NetUitl.unityLog("上传关卡发消息前设置回调消息号", null);
                // On iOS and Android the picker is opened first, and SendProto opens UploadWnd
                // when the MyUploadAdd event fires. The iOS log prints androidCode before it is
                // set to 2.
                if (Application.platform == RuntimePlatform.IPhonePlayer) {
                    Log4NetUitl.unityLog("调用IOS相册 消息号： " + Player.androidCode, null);
                    Player.androidCode = 2;
                    Assets.Script.IO.Event.EventManager.Ins.addEventListener(Assets.Script.IO.Event.EventManager.MyUploadAdd, SendProto);
                    IOSAlbumCamera.iosOpenPhotoAlbums(true);
                } else if (Application.platform == RuntimePlatform.Android) {
                    Player.androidCode = 2;
                    Assets.Script.IO.Event.EventManager.Ins.addEventListener(Assets.Script.IO.Event.EventManager.MyUploadAdd, SendProto);
                    API.CallMethod("TakePhoto", "takeSave 0");//上传关卡
                } else {
                    UploadRecordWnd.Instance.Close(true);
                    Player.getPlayerSelfCardManager().Close(SelfCardEnum.UploadRecordWnd);
                    UploadWnd.Instance.Open();
                }
            }
        }
    }

    //上传权限解锁
    public void UnlockedProperty(GameObject _canUploadObj) {
        canUploadObj = _canUploadObj;
        // The request is sent, but the window below is configured straight away from typeUnlocked,
        // allowUploadNum and goodsArray as they stand from earlier replies.
        GetUnlockCTOS unlockCTOS = new GetUnlockCTOS();
        LinkWriteOnlyPacket.writePacket(Player.Ip, unlockCTOS.getWriteData());
        CanUploadWnd canUploadWnd;
        if (typeUnlocked) {
            // Unlocked with no uploads left shows the unlock prompt; every other case shows the
            // remaining count in Shengyu.
            if (allowUploadNum == 0) {
                canUploadWnd = canUploadObj.GetComponent<CanUploadWnd>();
                canUploadWnd.OnclickYesOrNo = true;
                // Each pass overwrites ItemId and ItemNum, so only the last cost item is kept. An
                // empty goodsArray leaves the window's earlier values.
                for (int i = 0; i < goodsArray.Count; i++) {
                    canUploadWnd.ItemId = goodsArray[i].Itemid;
                    canUploadWnd.ItemNum = goodsArray[i].ItemNum;
                }
                canUploadWnd.Init();
            } else {
                canUploadWnd = canUploadObj.GetComponent<CanUploadWnd>();
                canUploadWnd.OnclickYesOrNo = false;
                canUploadWnd.Shengyu = allowUploadNum;
                for (int i = 0; i < goodsArray.Count; i++) {
                    canUploadWnd.ItemId = goodsArray[i].Itemid;
                    canUploadWnd.ItemNum = goodsArray[i].ItemNum;
                }
                canUploadWnd.Init();
            }
        } else {
            canUploadWnd = canUploadObj.GetComponent<CanUploadWnd>();
            canUploadWnd.OnclickYesOrNo = false;
            canUploadWnd.Shengyu = allowUploadNum;
            for (int i = 0; i < goodsArray.Count; i++) {
                canUploadWnd.ItemId = goodsArray[i].Itemid;
                canUploadWnd.ItemNum = goodsArray[i].ItemNum;
            }
            canUploadWnd.Init();
        }
    }

    //解锁时候显示的收费记录
    public void MUnlockRecord(int a,GameObject _canUploadObj) {
        // Remembers the window object so VsUnlockRecord can update it later.
        canUploadObj = _canUploadObj;
        if (goodsArray == null) {
            return;
        }
        // Zero means the unlock prompt is shown; any other value shows the remaining upload count.
        // As in UnlockedProperty, only the last cost item stays in the window.
        if (a == 0) {
            CanUploadWnd canUploadWnd = _canUploadObj.GetComponent<CanUploadWnd>();
            canUploadWnd.OnclickYesOrNo = true;
            for (int i = 0; i < goodsArray.Count; i++) {
                canUploadWnd.ItemId = goodsArray[i].Itemid;
                canUploadWnd.ItemNum = goodsArray[i].ItemNum;
            }
            canUploadWnd.Init();
        } else {
            CanUploadWnd canUploadWnd = _canUploadObj.GetComponent<CanUploadWnd>();
            canUploadWnd.OnclickYesOrNo = false;
            canUploadWnd.Shengyu = allowUploadNum;
            for (int i = 0; i < goodsArray.Count; i++) {
                canUploadWnd.ItemId = goodsArray[i].Itemid;
                canUploadWnd.ItemNum = goodsArray[i].ItemNum;
            }
            canUploadWnd.Init();
        }

    }

    //解锁权限返回
    public void VsUnlockRecord(bool cp) {
        // Acts only on success and only if a window was remembered by UnlockedProperty or
        // MUnlockRecord. Each cost item is logged as consumed, then the window and Player's
        // self-card manager are both set to one remaining upload.
        if (cp) {
            if (canUploadObj != null) {
                for (int i = 0; i < goodsArray.Count; i++) {
                    GoodsList_Struct good = goodsArray[i]; //物品消耗消耗
                    TalkingDataHelper.Instance.XiaoHaoProp(good.Itemid, "解锁消耗", good.ItemNum);
                }
                MessageBoxWnd.Instance.Show("解锁成功");
                CanUploadWnd wnd = canUploadObj.GetComponent<CanUploadWnd>();
                wnd.OnclickYesOrNo = false;
                wnd.Shengyu = 1;
                Player.getPlayerSelfCardManager().allowUploadNum = 1;
                wnd.LabelBool();
            }
        }
    }

    //确认解锁
    private static void NewMethod(GameObject go) {
        UnlockCTOS unlockCTOS = new UnlockCTOS(0);
        LinkWriteOnlyPacket.writePacket(Player.Ip, unlockCTOS.getWriteData());
    }

    private void SendProto(Assets.Script.IO.Event.EventW ev) {

        // The event payload is not read; the event only switches from the record window to the
        // upload window, unless that window is already open.
        if (!UploadWnd.Exist) {
            UploadRecordWnd.Instance.Close(true);
            Close(SelfCardEnum.UploadRecordWnd);
            UploadWnd.Instance.Open();
        }
    }
    /// <summary>
    /// 刷新地图的ui
    /// </summary>
    /// <param name="_recordUIGrid"></param>
    public void RefreshMapUI(GameObject _recordUIGrid) {
        int cc = 0;
        List<UploadFlower_Struct> DJList = GetDJList(ref cc);
        // Integer division sets the unlock threshold. Example: with 12 uploads, 12 / 5 = 2, so two
        // uploads with flowers unlock. cc must start at 0 because GetDJList only adds to it.
        bool unlock = cc >= UpLoadFlowerList.Count / 5;
        List<Transform> UIList = _recordUIGrid.GetComponent<UIGrid>().GetChildList();
        // Each upload takes the first grid child that is still unused. The child is marked used by
        // nulling it in the local list whether it reports a frozen slot or accepts the data, and
        // either outcome ends that upload's search.
        for (int i = 0; i < UpLoadFlowerList.Count; i++) {
            for (int j = 0; j < UIList.Count; j++) {
                if (UIList[j] != null) {
                    UploadMapUIWnd lightUI = UIList[j].GetComponent<UploadMapUIWnd>();
                    if (lightUI != null) {
                        if (lightUI.DongJie(DJList)) { //是否是冻结位
                            UIList[j] = null;
                            break;
                        } else {
                            if (lightUI.RefreshData(UpLoadFlowerList[i], unlock)) {//更新首页  是否是冻结位
                                UIList[j] = null;
                                break;
                            }
                        }
                    }
                }
            }
        }
        // Repositions the grid, then refreshes its parent panel so the changed children are laid
        // out and redrawn.
        _recordUIGrid.GetComponent<UIGrid>().Reposition();
        _recordUIGrid.GetComponentInParent<UIPanel>().Refresh();//grid刷新
    }

    //获取冻结位置列表
    private List<UploadFlower_Struct> GetDJList(ref int cc) {
        List<UploadFlower_Struct> list = new List<UploadFlower_Struct>();
        int count = 0;
        // Uploads with flowers go into the result and add to cc; uploads with none only add to the
        // local count.
        foreach (UploadFlower_Struct uploadList in UpLoadFlowerList) { //清除冻结 List
            if (uploadList.FlowerNum > 0) {
                list.Add(uploadList);
                ++cc;
                continue;
            }
            ++count;
        }

        // Oldest UpdateTime first, so the removals below take the oldest flowered uploads.
        list.Sort((UploadFlower_Struct x, UploadFlower_Struct y) => {
            return x.UpdateTime.CompareTo(y.UpdateTime);
        });

        // Example: 9 uploads without flowers give at = 2 and li = 4; because 6 > 5, at becomes 2 +
        // 4 + 0 = 6. With 7 they give at = 1 and li = 2, and no adjustment.
        int at = count / 4; //第一次冻结位置数量计算
        int li = count % COUNT;
        if (li + at > COUNT) {
            at += li + at / COUNT; //调整冻结位
        }
        // Removes the first min(at, list.Count) entries. For the 9-upload example with three
        // flowered uploads, all three go and an empty list is returned.
        for (int i = list.Count,j = 0; j < i; ++j) { //去掉多余冻结位
            if (at > j) {
                list.RemoveAt(0);
            }
        }

        return list;
    }

    /// <summary>
    /// 设置关卡
    /// </summary>
    /// <param name="UploadId"></param>
    /// <param name="num"></param>
    public void SetUploadFlower(int UploadId,int num) {
        SetUploadFlowerCTOS setUploadFlowerCTOS = new SetUploadFlowerCTOS(UploadId,num);
        LinkWriteOnlyPacket.writePacket(Player.Ip, setUploadFlowerCTOS.getWriteData());
    }

	/// <summary>
	/// 预览地图
	/// </summary>
	internal void PreviewMap() {
        viewSelfCardManager.PreviewMap();
	}

	//点赞数量排序
	public void QuickSortFunction(List<Flowers_Struct> allList, int left, int right) {
		// Sorts in place by FlowersNum, highest first, between inclusive indices; start with (0,
		// Count - 1). An empty list gives right = -1, which returns at once. Equal counts may
		// change order.
		if (allList == null) {
			return;
		}
		if (left > right) {
			return;
		}
		int low, high;
		Flowers_Struct flag = null;
		Flowers_Struct itemNoneType = null;
		flag = allList[left];
		low = left;
		high = right;
		while (low != high) {
			// The right scan runs first, so when low meets high the element there is at least the
			// pivot and can swap with the pivot slot. Example: [3, 5, 1] becomes [5, 3, 1].
			while (allList[high].FlowersNum <= flag.FlowersNum && low < high) {
				high--;
			}
			while (allList[low].FlowersNum >= flag.FlowersNum && low < high) {
				low++;
			}
			if (low < high) {
				itemNoneType = allList[low];
				allList[low] = allList[high];
				allList[high] = itemNoneType;
			}
		}
		allList[left] = allList[low];
		allList[low] = flag;
		//递归调用排序
		QuickSortFunction(allList, left, low - 1);
		QuickSortFunction(allList, low + 1, right);

	}

	/// <summary>
	/// 发送玩家信息
	/// </summary>
	private void GetPlayerInfo() {
		// Sent only from open, together with the record-list request.
		GetPlayerInfoCTOS GetIcoCTOS = new GetPlayerInfoCTOS();
		LinkWriteOnlyPacket.writePacket(Player.Ip, GetIcoCTOS.getWriteData());
	}



}
/// <summary>
/// 记录表存储
/// </summary>
public class SelfCardBean {
    /// <summary>
    /// Mirrors the three fields of an UploadFlower_Struct; load copies them.
    /// </summary>
    private int uploadId;
    private int flowerNum;
    private int updateTime;
    
    public SelfCardBean() {

    }
    public int UploadId {
        get {
            return uploadId;
        }
        set {
            this.uploadId = value;
        }
    }
    public int FlowerNum {
        get {
            return flowerNum;
        }
        set {
            this.flowerNum = value;
        }
    }

    public	int UpdateTime {
        get {
            return updateTime;
        }
        set {
            this.updateTime = value;
        }
    }
    public void load(UploadFlower_Struct uploadFlowerStruct) {
		uploadId = uploadFlowerStruct.UploadId;
		flowerNum = uploadFlowerStruct.FlowerNum;
		updateTime = uploadFlowerStruct.UpdateTime;
	}


}

/// <summary>
/// Cached state for one upload: its bean, its background bytes and its sticker placements, filled
/// in as downloads complete.
/// </summary>
public class SelfCardTexture2D {
    private SelfCardBean selfCardBean;//套餐
    //图片
    private Dictionary<long, CardPointBean> pointTextureDic = new Dictionary<long, CardPointBean>();//已加载好的资源
    /// <summary>
    /// Keeps every placement in the order received, repeated ImageIds included, while the
    /// dictionary keeps only the first placement per ImageId.
    /// </summary>
    private List<CardPointBean> pointTextureList = new List<CardPointBean>();//顺序不能变
    //背景图片
    private byte[] backgroudImange;

    public SelfCardTexture2D(SelfCardBean selfCardBean) {
        this.selfCardBean = selfCardBean;
    }

    //图片坐标数据
    public void addpointStructDic(Print_Struct printArray) {
        // Every placement queues its own download, repeats included. Example: ImageId 1230045
        // gives realIconId 45 and stylePartId 1230000, so the FTP folder is "1230000" and the file
        // is "1230045.png".
        CardPointBean pointStruct = new CardPointBean();
        pointStruct.load(printArray);
        pointTextureList.Add(pointStruct);
        if (!pointTextureDic.ContainsKey(pointStruct.ImageId)) {
            pointTextureDic.Add(pointStruct.ImageId, pointStruct);
        }
        string coverSavePath = Global.getCoverDataPath();//获取Cover存储路径
        int realIconId = (int)(printArray.ImageId % 10000); //分割出最后四位数
        long stylePartId = printArray.ImageId - realIconId; //还原出数字的前怕部分
        FtpThreadCardRun ftpThreadRun = new FtpThreadCardRun(1, coverSavePath, stylePartId + "", printArray.ImageId + "", selfCardBean.UploadId); //下载Cover
        ThreadPoolManager.addThreadPool(ftpThreadRun);

    }
    //图片数据
    public void addpointTextureDic(long pointId, Texture2D texture) {

        // The indexer throws KeyNotFoundException for an id never added, and the null check only
        // covers a stored null. The dictionary entry is the first list entry with that id.
        CardPointBean pointStruct = pointTextureDic[pointId];
        if (pointStruct == null) {
            return;
        }
        pointStruct.Texture = texture;
        for (int i = 0; i < pointTextureList.Count; i++) {
            CardPointBean point = pointTextureList[i];
            if (point == null) {
                continue;
            }
            // Also gives the texture to the next list entry of the same id that still has none.
            // Example: list [A(7), B(7)] with A in the dictionary; the first download sets A, then
            // this loop sets B.
            if (point.ImageId == pointId && point.Texture == null) {
                pointTextureList[i].Texture = texture;
                break;
            }
        }
	}
	//背景图片
	public void setBGImage(byte[] imageArray) {
        // Stores the array reference as given, without copying it.
        backgroudImange = imageArray;
	}

    public SelfCardBean getSelfCardBean() {
        return selfCardBean;
    }

    public byte[] getBackgroudImange() {
        return backgroudImange;
    }

    public Dictionary<long, CardPointBean> getPointTextureDic() {
        return pointTextureDic;
    }

    public List<CardPointBean> getPointTextureList() {
        return pointTextureList;
    }
}

/// <summary>
/// Caches each upload's SelfCardTexture2D by UploadId and tracks which uploads were already set up
/// in the record window during the current opening.
/// </summary>
public class ViewSelfCardManager {

    //已加载数据缓存保存数组
    private Dictionary<int, SelfCardTexture2D> cardTextureDir = new Dictionary<int, SelfCardTexture2D>();

    //展示过的套餐{Id}
    private List<long> ShowCardIdtList = new List<long>();

    private PlayerSelfCardManager playerSelfCardManager;

    /// <summary>
    /// Copied from UploadRecordWnd in refView and handed to RefreshMapUI.
    /// </summary>
    public GameObject _recordUIGrid;

	public ViewSelfCardManager(PlayerSelfCardManager playerSelfCardManager) {
        this.playerSelfCardManager = playerSelfCardManager;
    }

    /// <summary>
    /// 根据套餐列表来显示对应的图片
    /// </summary>
    /// <param name="selfCardBeanList"></param>
    public void loadPointBeanList(List<SelfCardBean> selfCardBeanList) {

        for (int i = 0; i < selfCardBeanList.Count; i++) {
            SelfCardBean bean = selfCardBeanList[i];
            if (bean == null) {
                continue;
            }
            // A cached upload is shown again at once; any other upload asks the server for its
            // image, and nothing is cached until addCardDic runs.
            if (cardTextureDir.ContainsKey(bean.UploadId)) {
                refView(cardTextureDir[bean.UploadId]);
            } else {
                GetUploadIMGCTOS getUploadIMGCTOS = new GetUploadIMGCTOS(bean.UploadId);
                LinkWriteOnlyPacket.writePacket(Player.Ip, getUploadIMGCTOS.getWriteData(), true);

            }
        }
    }
	//把图片加进自摸卡字典
	public void addCardDic(List<Print_Struct> printArray, int imageid, byte[] imageArray) {
		// A new id is cached only if the manager already has a bean for it; otherwise the reply is
		// dropped.
		if (!cardTextureDir.ContainsKey(imageid)) {
			SelfCardBean selfCardBean = playerSelfCardManager.getSelfCardBean(imageid);
			if (selfCardBean == null) {
				return;
			}
			cardTextureDir.Add(imageid, new SelfCardTexture2D(selfCardBean));
		} else {
			// A cached id only takes the new picture: its placements and stickers are already there.
			cardTextureDir[imageid].setBGImage(imageArray);
			return;
		}
		SelfCardTexture2D selfCardTexture2D = cardTextureDir[imageid];
		selfCardTexture2D.setBGImage(imageArray);
		// A new entry is not shown here; refView runs when each sticker texture arrives. With an
		// empty printArray no download is queued, so this path never reaches refView for that
		// upload.
		for (int i = 0; i < printArray.Count; i++) {
			Print_Struct pointStruct = printArray[i];
			if (pointStruct == null) {
				continue;
			}
			selfCardTexture2D.addpointStructDic(pointStruct);
		}

	}

    public void addCardTextureDic(int imageid, long pointId,Texture2D texture) {
		// Textures for an upload that has no cache entry are dropped.
		if (!cardTextureDir.ContainsKey(imageid)) {
			return;
		}
		SelfCardTexture2D cardTextureDic = cardTextureDir[imageid];
		cardTextureDic.addpointTextureDic(pointId, texture);
        // Called after every texture, but ShowCardIdtList lets only the first call per opening run
        // MapPointInit. The object passed there keeps filling in as later downloads land.
        refView(cardTextureDic);
    }

    public Dictionary<int, SelfCardTexture2D> getCardTextureDir() {
        return cardTextureDir;
    }
    //获取S贴图byte
    public byte[] getPointByte(int mapId) {
        // Scans the keys for an exact match; returns null for an unknown map id.
        foreach (int imageId in cardTextureDir.Keys) {
            if (imageId == mapId) { 
                return cardTextureDir[imageId].getBackgroudImange();
            }
        }
        return null;
    }
    //获取S贴图图片
    public List<CardPointBean> getPointTexture(int mapId) {
		// Returns the live placement list, or null when the id has no cache entry.
		foreach (int imageId in cardTextureDir.Keys) {
			if (imageId == mapId) {
				return cardTextureDir[imageId].getPointTextureList();
			}
		}
		return null;
	}
    //刷新显示
    public void refView(SelfCardTexture2D cardTexture) {
        if (cardTexture == null) {
            return;
        }
        // Only the UploadRecordWnd mode refreshes anything; other modes do nothing here.
        switch (playerSelfCardManager.selfCard) {
            case SelfCardEnum.UploadRecordWnd:
                if (UploadRecordWnd.Exist) { //刷新已经加载的组
                    long tempAtlasID = cardTexture.getSelfCardBean().UploadId;

                    // Each upload is set up once per opening of the record window. Opening clears
                    // this list, so the next opening sets them up again.
                    if (!ShowCardIdtList.Contains(tempAtlasID) && cardTexture.getPointTextureDic() != null) {
                        _recordUIGrid = UploadRecordWnd.Instance._recordUIGrid;
                        ShowCardIdtList.Add(tempAtlasID);

                        UploadRecordWnd.Instance.MapPointInit(cardTexture);
                        // Rebuilds the whole map grid from UpLoadFlowerList, not just this
                        // upload's slot.
                        Player.getPlayerSelfCardManager().RefreshMapUI(_recordUIGrid);

                        Log4NetUitl.Logs(LevelLog.Debug, "---ViewSelfCardManager--refView--atlasID-- " + tempAtlasID);
                    }
                }

                break;
        }

    }

	//刷新已经加载的组
	public void PreviewMap() {
		if (MapPrefab.Exist) { //刷新已经加载的组
			// Both lookups use Player.Mapid and may be null when that map is not cached; they are
			// passed on unchanged.
			byte[] tempAtlasID = getPointByte(Player.Mapid);
            List<CardPointBean> temp = getPointTexture(Player.Mapid);
            MapPrefab.Instance.LoadAtack(tempAtlasID);
			MapPrefab.Instance.InitPoint(temp);
		
		}
	}

	//关闭
	public void Close(SelfCardEnum selfCardEnum) {
        switch (selfCardEnum) {
            case SelfCardEnum.UploadRecordWnd:
                // Clearing lets refView set up each upload again the next time the record window
                // opens.
                ShowCardIdtList.Clear();
                break;
        }
       
    }
}
