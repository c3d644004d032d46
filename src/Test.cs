/*
 * A MonoBehaviour that receives platform callbacks. An image from the iOS album arrives as base64,
 * is saved, compressed, loaded as a texture and announced to the upload window that matches
 * Player.androidCode. Language codes set Global.localizationType and fire callBack, and push
 * registration and Google or Huawei login IDs go on to GooglePushManager and GameLoginWnd. Awake
 * publishes the component as the static instance, Start subscribes to the iOS picker and OnDestroy
 * unsubscribes. It also offers getRandoms, which returns a sorted set of distinct random integers.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using LitJson;
using System;
using System.Collections.Generic;


public class Test : MonoBehaviour
{
    // 获取实例  
    public static Test Instance
    {
        get
        {
            return _instance;
        }

    }
    // 唯一实例  
    public static Test _instance = null;


    /// <summary>
    /// Filled by LoadTexture with the most recently loaded image.
    /// </summary>
    public Texture texture =null;
	/// <summary>
	/// Static and shared by every Test component; initlocalization invokes it after changing the
	/// language.
	/// </summary>
	public static Action callBack = null;
    private void Awake()
    {
        // Overwrites any earlier instance, so the last component to wake wins.
        _instance = this;
    }

    void Start()
    {
        // Subscribes only if IOSAlbumCamera exists when Start runs.
        if (IOSAlbumCamera.Instance)
        {
            Debug.Log("绑定IOS相册返回监听");
            IOSAlbumCamera.Instance.CallBack_PickImage_With_Base64 += callIOSBackImageBase64;
        }

    }
    void OnDestroy()
    {
        if (IOSAlbumCamera.Instance)
        {
            // Removes the handler so the picker no longer calls into this destroyed component.
            IOSAlbumCamera.Instance.CallBack_PickImage_With_Base64 -= callIOSBackImageBase64;
        }
    }

    /// <summary>
    /// 苹果设备返回图片的回调函数
    /// </summary>
    /// <param name="imageBase64"></param>
    private void callIOSBackImageBase64(string imageBase64)
    {
        Debug.Log("苹果设备返回图片的回调函数");
        // saveImageDisk returns the stored file name, which messgae resolves under
        // persistentDataPath.
        string name=ImageIosManager.saveImageDisk(imageBase64);
        messgae(name);
    }
    private void NotSelImage(string str){
 
    }

	void Dekaron(string str){

		// Shows str in MessageBoxWnd with its default style, whereas messgaess passes the OK
		// style.
		Window<MessageBoxWnd>.Instance.Show( str);
	}

    void messgaess(string str)
    {
        Window<MessageBoxWnd>.Instance.Show(str, MessageBoxWnd.Style.OK);
    }

    void messgae(string str)
    {
        Player.Filename = str;
        Debug.Log("上传图片名称" + Player.Filename);
        string picPath = Application.persistentDataPath + "/" + str;
		Log4NetUitl.Logs (LevelLog.Debug,"====test======Player.androidCode  : "+Player.androidCode);
        // Codes 1 and 3 compress with the default argument, codes 2 and 4 pass 3, and any other
        // code passes 2.
        switch (Player.androidCode)
        {
            case 1: CompressUtil.GetPicThumbnail(picPath); break;
            case 2: CompressUtil.GetPicThumbnail(picPath, 3); break;
            case 3: CompressUtil.GetPicThumbnail(picPath); break;
            case 4: CompressUtil.GetPicThumbnail(picPath, 3); break;
            default: CompressUtil.GetPicThumbnail(picPath, 2); break;
        }
        // StartCoroutine runs LoadTexture only up to its first yield, so texture is assigned on a
        // later frame, after the events below have fired.
        StartCoroutine(LoadTexture(str));
        Debug.Log(picPath + "地址" + Application.persistentDataPath);
        Player.FilePath = picPath;
        // Code 1 notifies UploadPointWnd, code 2 notifies UploadRecordWnd, and every other code,
        // including 3 and 4, notifies UserinformationWnd; each event is sent only while that
        // window exists.
        switch (Player.androidCode)
        {
            case 1:
                if (Window<UploadPointWnd>.Exist)
			    {
                    Assets.Script.IO.Event.EventManager.Ins.dispatchEvent(new Assets.Script.IO.Event.EventW(Assets.Script.IO.Event.EventManager.MyUploadPoint));
			    }
                break;
            case 2:
                if (Window<UploadRecordWnd>.Exist)
                {
                    Assets.Script.IO.Event.EventManager.Ins.dispatchEvent(new Assets.Script.IO.Event.EventW(Assets.Script.IO.Event.EventManager.MyUploadAdd));
                }
                break;
            default:
                if (Window<UserinformationWnd>.Exist)
                {
                    Assets.Script.IO.Event.EventManager.Ins.dispatchEvent(new Assets.Script.IO.Event.EventW(Assets.Script.IO.Event.EventManager.MyUploadTexture));
                }
                break;
        }
    }

    //不重复随机数,从1开始生成随机数，个数不包括0   
    public static int[] getRandoms(int sum, int max)
    {
        // Only max - 1 nonzero values lie in [0, max), so sum is capped there. For example, sum 5
        // with max 4 becomes 3 and yields [1, 2, 3]; a non-negative sum with max of 1 or less
        // gives an empty array.
        if (sum > max - 1)
        {
            sum = Math.Max(max - 1, 0);
        }
        int[] array = new int[sum];
        int arrays = 0;
        System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
        System.Random ran = new System.Random();
        int k = 0;
        //生成所有的随机数
        while (hashtable.Count < sum)
        {
            // Draws from 0 to max - 1 and rejects zeros and repeats, so the loop ends once sum
            // distinct values have been kept.
            int val = ran.Next(max);//此处定义你所需随机数的范围   

            if (!hashtable.ContainsValue(val) && val != 0)
            {
                hashtable.Add(val, val);
                array[arrays] = val;
                arrays++;
            }
            k++;
        }
        //进行冒泡排序，将数据默认从小到大进行排序

        int temp;
        for (int x = 0; x < array.Length - 1; x++)
        {
            for (int j = 0; j < array.Length - x - 1; j++)
            {
                if (array[j] > array[j + 1])
                {
                    temp = array[j];
                    array[j] = array[j + 1];
                    array[j + 1] = temp;
                }
            }
        }
        return array;
    }

    void message_openGameStart()
    {


    }

    IEnumerator LoadTexture(string name)
    {
         string path = "file://" + Application.persistentDataPath + "/" + name;
         Debug.Log(path + "路径");
          WWW www = new WWW(path);
        // Blocks the calling frame until the request reports done, before the coroutine first
        // yields.
        while (!www.isDone)
        {
        } 
        yield return www;
        texture = www.texture;
       
    }

    public void Log4Net(string message)
    {
        Log4NetUitl.Logs(LevelLog.Debug, message);
    }

    public void initlocalization(string language) {
        Log4NetUitl.Logs(LevelLog.Debug, "---initlocalization---language-" + language);
        // lastType is kept only for the log line below.
        int lastType = Global.localizationType;
        // Null or empty input returns early, so localizationType stays unchanged and callBack is
        // not invoked.
        if (language == null || language.Equals(string.Empty)) {
            return;
        }
        // Matching is case-sensitive: CN or Chinese sets 3, TW or HK sets 1, and anything else,
        // such as "cn" or "EN", sets 2.
        switch (language) {
            case "CN":
            case "Chinese":
				Global.localizationType = 3;
                break;
            case "TW":
            case "HK":
                Global.localizationType = 1;
                break;
            default:
				Global.localizationType = 2;
                break;
        }

        // Lets an open GameLoginWnd run ReadUserLoca with the new setting.
        if (Window<GameLoginWnd>.Exist) {
            Window<GameLoginWnd>.Instance.ReadUserLoca();
        }



        Log4NetUitl.Logs(LevelLog.Debug, "=====end=====" + Global.localizationType + "====lastType====" + lastType + "===callBack==="+(Test.callBack==null)); 
        // Fires only after localizationType has been updated, so the handler sees the new value.
        if (Test.callBack != null) {
            Test.callBack();
        }
        
    }


    public void SendPushRegId(string regId) {
        // A null or empty ID is ignored, so any regId already stored is kept.
        if (!string.IsNullOrEmpty(regId)) {
            Log4NetUitl.Logs(LevelLog.Debug, "---initlocalization---regId-" + regId);
            GooglePushManager.regId = regId;
            
        }
    }

    public void GoogleLoginBack(string playerId) {
        Log4NetUitl.Logs(LevelLog.Debug, "Google游戏登录成功");
        // Sets loginSuccess before handing playerId to GameLoginWnd.GoogleRegion.
        GooglePushManager.loginSuccess = true;
        Window<GameLoginWnd>.Instance.GoogleRegion(playerId);
        
    }

    public void HuaweiLoginBack(string playerId) {
        // A null or empty ID is logged and dropped without reaching GameLoginWnd.
        if (string.IsNullOrEmpty(playerId)) {
            Log4NetUitl.Logs(LevelLog.Debug, "华为登录id为null");
            return;
        }
        Log4NetUitl.Logs(LevelLog.Debug, "unity华为登录");
        Window<GameLoginWnd>.Instance.HwRegion(playerId);
    }
}
