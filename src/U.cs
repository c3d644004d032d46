/*
 * Static helpers for the game client, mostly working on shared static state and the Player values.
 * The level download flow checks for a local .assetbundle first, otherwise waits on a WWW request,
 * writes the bytes to a .zip, extracts it into the same folder and deletes the zip. Every
 * extracted path goes through a containment check. Other groups manage a repeating tween chain, an
 * animated waiting label, icon callbacks kept in a list until one accepts a reply, a cache of
 * followed role ids, stored login strings, and time and layout arithmetic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using UnityEngine;
using System.IO; 
using ICSharpCode.SharpZipLib.Zip; 
using System.Collections;

using System.Diagnostics;

using System.Security.Cryptography; 
public static class U 
{

	/// <summary>
	/// Reads the whole file as raw bytes, whatever its format, and returns null only when the path
	/// does not exist. IsPictureComplete and IsCompleteJPG use it to get the trailing bytes of an
	/// image.
	/// </summary>
	public static byte[] ReadPNG(string path)
    {
        if (!File.Exists(path))
        {
            return null;
        }
        FileStream files = new FileStream(path, FileMode.Open, FileAccess.Read);
        files.Seek(0, SeekOrigin.Begin);
        byte[] bytes = new byte[files.Length];
        files.Read(bytes, 0, (int)files.Length);
        files.Close();
        files.Dispose();
        files = null;
        return bytes;
    }   
    /// <summary>
    /// Builds the request from the current Player.Battletype, CurrentId and EnemyId, so those must
    /// be set first; GameRunWww sets CurrentId and Battletype before any load.
    /// </summary>
    public static void GameRunEu()
    {
        OpenHomemadeShutCTOS openHomemadeShutCTOS=new OpenHomemadeShutCTOS((sbyte)(Player.Battletype),Player.CurrentId,Player.EnemyId);
        LinkWriteOnlyPacket.writePacket(Player.Ip, openHomemadeShutCTOS.getWriteData());
    }
    
    /// <summary>
    /// 获取图片格式
    /// </summary>
    /// <param name="url"></param>
    /// <returns></returns>
    public static string Pictureformat(string url)
    {
        // Returns the text after the last dot. For example, "maps/a.b.png" gives "png"; a string
        // with no dot comes back whole.
        string[] strUrl=url.Split('.');

        return strUrl[strUrl.Length - 1];
    }

    /// <summary>
    /// 加载关卡
    /// </summary>
    /// <param name="url"></param>
    /// <returns></returns>
	public static bool UWWWLoad(string url)
	{
        // Returns true at once if <name>.assetbundle is already in the target folder, with no
        // network use. Otherwise it downloads blocking on the calling thread, writes <name>.zip,
        // extracts it into the same folder and deletes the zip. Error paths show a message box;
        // write and extraction failures are rethrown after the message.
        try
        {
            string name = GetFileName(url);
            string targetPath = Assets.Script.Common.AssetBundleLoger.ApplicationPersistentAssets + Assets.Script.Common.AssetBundleLoger.GetPathGap();
            string mainpath = targetPath + name + ".zip";
            //如果关卡没有文件夹创建一个
            if (!Directory.Exists(targetPath))
            {
                Directory.CreateDirectory(targetPath);
            }
            //如果本地有关卡文件就加载本地文件
            if (File.Exists(targetPath + name + ".assetbundle"))
            {
                return true;
            }
            // The loading window is opened only when a download is actually needed, because the
            // early return above skips it.
            if (!Window<LoadingWnd>.Exist)
            {
                Window<LoadingWnd>.Instance.Open();
            }
            WWW www = new WWW(url);
            Stopwatch sw = new Stopwatch();
            sw.Start();
            byte[] bytes = new byte[]{};
            // This loop spins on the calling thread until the request finishes. After 1 s, a
            // reported error ends the load with false. From 4.5 s on, the bytes received so far
            // are read on each pass, and an empty result ends with false; non-empty data lets the
            // loop keep waiting.
            while (!www.isDone)
            {
                if (sw.ElapsedMilliseconds >= 1000)
                {
                    //首先过滤掉网路断开
                    if (www.error != null)
                    {
                        Window<MessageBoxWnd>.Instance.Show("连接超时---- - 请稍后");
                        sw.Stop();
                        return false;
                    }
                    else if (sw.ElapsedMilliseconds >= 4500)//因为网路这个方法容易超时，从1、2个月前就有数据不能返回，但这里会继续执行，导致程序容易卡死
                    {
                        bytes = www.bytes;
                        if (bytes.Length == 0)
                        {
                            Window<MessageBoxWnd>.Instance.Show("连接超时---- - 请稍后,没有返回数据");
                            sw.Stop();
                            return false;
                        }
                    }
                }
            }
            try
            {
                File.WriteAllBytes(mainpath, www.bytes);
            }
            catch (Exception e)
            {
                Window<MessageBoxWnd>.Instance.Show(e.Message);
                throw;
            }
            //将下载下来的zip关卡在本地解压
            Decompress(mainpath, targetPath);
            sw.Stop();
            Log4NetUitl.unityLog(sw.ElapsedMilliseconds);
            // The zip is removed only after Decompress returns. If extraction throws, the zip
            // stays on disk and the outer catch rethrows.
            File.Delete(mainpath);
        }
        catch (Exception e)
        {
            Window<MessageBoxWnd>.Instance.Show(e.Message);
            throw;
        }

        return true;
	}
    /// <summary>
    /// 使用Http下载---在玩家添加自定义关卡时使用
    /// </summary>
    public static void GameRunWww()
    {
        // Chooses the next level to challenge: the first UploadId in EnemyCheckpointIDArr that is
        // not already in PlayerCheckpointIDArr. It only starts one load per call, then stops the
        // loop through isTrue.
        bool isTrue = false;
        if (Player.EnemyCheckpointIDArr.Count==0)
        {
            UpLoadGameErrorcode();
            return;
        }
        // The scan starts at the player's own list length, not at zero. For example, with 2 player
        // ids and enemy ids [a,b,c,d], it tries c and then d. If both are already in the player
        // list, or the enemy list is empty, the deleted-level message is shown instead.
        int index = Player.PlayerCheckpointIDArr.Count;
        while (!isTrue)
        {
            if (index >= Player.EnemyCheckpointIDArr.Count)
            {
                UpLoadGameErrorcode();
                return;
            }
            int id = Player.EnemyCheckpointIDArr[index].UploadId;
            index++;
            bool isAdd = Player.PlayerCheckpointIDArr.Contains(id);
            if (!isAdd)
            {
                Player.CurrentId = id;
                //米安关卡类型为4
                Player.Battletype = 4;
                Assets.Script.Common.AssetBundleLoger.IDwwwLoad(id);
                if (Assets.Script.Common.AssetBundleLoger.Uwwwloadobj != null)
                {
                    CWWWTest uwww = Assets.Script.Common.AssetBundleLoger.Uwwwloadobj.GetComponent<CWWWTest>();
                    uwww.UwwwLoad();
                }
                isTrue = true;
            }
        }
    }
    /// <summary>
    /// Instantiates the LoadingWnd prefab under the scene object named "Anchor" with zero local
    /// position and unit scale, and attaches a CWWWTest. Returns null if the prefab did not load.
    /// </summary>
    public static GameObject LoadGameObject()
    {
        GameObject child = (GameObject)GameObject.Instantiate(Resources.Load("LoadingWnd")) as GameObject;
        GameObject anchor = GameObject.Find("Anchor");
        if (child != null)
        {
            child.transform.parent = anchor.transform;
            child.transform.localPosition = Vector3.zero;
            child.transform.localScale = Vector3.one;
            child.AddComponent<CWWWTest>();
        }
        return child;
    }
    public static void UpLoadGameErrorcode()
    {
        Window<MessageBoxWnd>.Instance.ShowUp("你要挑战的关卡已删除");
    }
    /// <summary>
    /// Takes the segment after the last '/' and, unless isSuffix is set, cuts it at the first dot.
    /// For example, "maps/level1.v2.zip" gives "level1", or "level1.v2.zip" with isSuffix true.
    /// </summary>
    public static string GetFileName(string path,bool isSuffix=false)
    {
        string[] paths1 = path.Split('/');
        string pathUrl = paths1[paths1.Length - 1];
        string[] patharrs = pathUrl.Split('.');
        string name = string.Empty;
        if (isSuffix)
        {
            name = pathUrl;
        }
        else
        {
            name = patharrs[0];
        }
        return name;
    }
    /// <summary>
    /// Normalizes backslashes first, then keeps everything up to and including the last '/'. For
    /// example, "a\\b\\c.txt" gives "a/b/"; with no slash, LastIndexOf gives -1 + 1 = 0, so the
    /// result is "".
    /// </summary>
    public static string GetPathDir(string path)
    {
        path = FormatDir(path);
        string str = path.Substring(0, path.LastIndexOf('/') + 1);
        return str;
    }

    /// <summary>
	/// 更换目录符
	/// </summary>
	/// <param name="sourceDir"></param>
	/// <returns></returns>
	public static string FormatDir(string sourceDir)
	{
		return sourceDir.Replace('\\', '/');
	}
    /// <summary>
    /// 文件解压
    /// </summary>
    /// <param name="GzipFile">需要解压的文件</param>
    /// <param name="targetPath">解压后存储路径</param>
  
    public static void Decompress(string GzipFile, string targetPath)
    {
        // Streams every zip entry into targetPath. Directory entries become folders; file entries
        // get their parent folders created and are then copied. Each path passes through
        // GetEntryPath, so one entry resolving outside targetPath throws and stops extraction,
        // leaving the entries already written in place.
        string newPath = targetPath;
        if (!Directory.Exists(newPath))
        {
            Directory.CreateDirectory(newPath);
        }
        string strDirectory = newPath;
        byte[] bytes = new byte[1];
        int size = 0;
        ZipEntry theEntry = null;
        
        using (ZipInputStream s = new ZipInputStream(File.OpenRead(GzipFile)))
        {  
            while ((theEntry = s.GetNextEntry()) != null)
            {
                 
                if (theEntry.IsDirectory)//创建文件夹
                { 
                    string entryDir = GetEntryPath(strDirectory, theEntry.Name);
                    if (!Directory.Exists(entryDir))
                    {
                        Directory.CreateDirectory(entryDir);  

                    }
                }
                else if (theEntry.Name != String.Empty)//创建文件
                {
                    string entryFile = GetEntryPath(strDirectory, theEntry.Name);
                    if (theEntry.Name.Contains("/"))
                    {
                        // Keeps the entry name up to its last '/', so "maps/sub/a.bin" gives the
                        // folder "maps/sub/" to create before the file is opened.
                        string directoryName = theEntry.Name.Remove(theEntry.Name.LastIndexOf("/") + 1);
                        string entryDir = GetEntryPath(strDirectory, directoryName);
                        if (!Directory.Exists(entryDir))
                        {
                            Directory.CreateDirectory(entryDir);  
                        }
                    }
                    using(FileStream writer = File.Create(entryFile))
                    {
                        // Copies the current entry in 2048-byte chunks until Read returns 0, which
                        // marks the end of that entry, not of the whole zip.
                        while (true)
                        {
                            bytes = new byte[2048];
                            size = s.Read(bytes, 0, bytes.Length);
                            if (size <= 0)
                                break;
                            writer.Write(bytes, 0, size);
                        }
                         
                        writer.Close(); 
                        
                    } 
                } 
            }
             
            s.Close();
        }
    }
    /// <summary>
    /// Resolves both the base folder and base+entry to absolute paths and requires the second to
    /// start with the first. The path returned is the plain concatenation, so baseDir needs its own
    /// trailing separator. For example, base "/data/lv/" with "maps/a.bin" gives
    /// "/data/lv/maps/a.bin". With "../x", the path resolves to "/data/x", outside the root, so it
    /// throws.
    /// </summary>
    private static string GetEntryPath(string baseDir, string entryName)
    {
        string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
        // Appending the separator makes the prefix test exact: root "/data/lv/" no longer matches
        // a sibling such as "/data/lv2/file".
        if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
        {
            root += Path.DirectorySeparatorChar;
        }
        string full = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "./" + entryName : baseDir + entryName);
        if (!full.StartsWith(root, StringComparison.Ordinal))
        {
            throw new IOException("Zip entry is outside the target folder: " + entryName);
        }
        return baseDir + entryName;
    }
    public static string PlayerIcon()
    {
        string path = string.Empty;
         return path;
    }
    /// <summary>
    /// 获取机器人头像
    /// </summary>
    /// <param name="robotId"></param>
    /// <returns></returns>
    public static string RobotIcon(int robotId)
    {
        string path = string.Empty;
 
        return path;
    }
    /// <summary>
    /// 获取最大最小的随机数
    /// </summary>
    /// <param name="min"></param>
    /// <param name="max"></param>
    
    /// <returns></returns>
    public static int URandom(int min, int max)
    {
        // Each call makes a new Random seeded from 4 cryptographic bytes, so calls made close
        // together do not share a clock-based seed. max is exclusive, and min greater than max
        // throws ArgumentOutOfRangeException.
        System.Random random = new System.Random(U.GetRandomSeed());

        int num = random.Next(min, max);

        return num;
    }
    /// <summary>
    /// 初始化随机子  
    /// </summary>
    
    /// <returns></returns>
    private static int GetRandomSeed()
    {
        byte[] bytes = new byte[4];
        System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider();
        rng.GetBytes(bytes);
        return BitConverter.ToInt32(bytes, 0);
    }
    //加载CD时间
    public static void GameItemcD(GameObject objParent,float time)
    {
        // A prefab made by Instantiate is named with a "(Clone)" suffix, so this lookup finds the
        // counter added by an earlier call. That counter is re-initialised with the new time
        // instead of a second one being added, placed 16 units below the parent.
        Transform ts = objParent.transform.FindChild("GameItemCD(Clone)");
        if (ts != null)
        {
            GameItemCD gameItem = ts.gameObject.GetComponent<GameItemCD>();
            gameItem.CDTime = time;
            gameItem.Init();
        }
        else
        {
            GameObject child = (GameObject)GameObject.Instantiate(Resources.Load("GameItemCD")) as GameObject;
            if (child != null)
            {
                child.transform.parent = objParent.transform;
                child.transform.localPosition = new Vector3(0.0f, -16.0f, 0.0f);
                child.transform.localScale = Vector3.one;
                GameItemCD gameItem = child.AddComponent<GameItemCD>();
                gameItem.CDTime = time;
                gameItem.Init();
            }
        }
       

       
    }
    #region 特殊字体
    /// <summary>
    /// 获取不同的特殊字体
    /// </summary>
    /// <param name="special"></param>
    /// <param name="specialType"></param>
    /// <returns></returns>
    public static string getSpecialFont(string special,int specialType)
    {
        // Wraps the text in NGUI markup: 1 bold, 2 italic, 3 underline, 4 a color tag that "[-]"
        // closes. Any other type returns the text unchanged.
        switch (specialType)
        {
            case 1:
                return "[b]" + special + "[/b]";
            case 2:
                return "[i]" + special + "[/i]";
            case 3:
                return "[u]" + special + "[/u]";
            case 4:
                return "[330033]" + special + "[-]";
            default:
                return special;
        }

    }    
    #endregion
    #region 公用方法

 
    /// <summary>
    /// State for the single tween chain driven by startPlayTweener and playTweener. Starting a new
    /// chain overwrites it, so only one chain runs at a time.
    /// </summary>
    private static int mCount = 0;
    private static bool mIsBack = false;
    private static bool mBacking = false;
    private static UITweener mPlayingTweener;
    private static EventDelegate.Callback callAction = null;
   //开始按钮的移动控制
    public static void startPlayTweener(UITweener tweener, int count, bool isBack = false, EventDelegate.Callback action = null)
    {
        // count is the number of plays, or of forward-and-back round trips when isBack is set.
        // action is attached only once the last play has been scheduled.
        callAction = action;
        mPlayingTweener = tweener;
        mCount = count;
        mIsBack = isBack;
        mBacking = false;
        playTweener();
    }
    public static void playTweener()
    {

        // In back mode each call flips mBacking: odd calls play forward, even calls play in
        // reverse and consume one count. For example, count 2 gives forward, reverse (1 left),
        // forward, reverse (0 left). Without back mode, each call restarts from the beginning and
        // consumes one count.
        if (mIsBack)
        {
            mBacking = !mBacking;

            if (mBacking)
            {
                mPlayingTweener.PlayForward();
            }
            else
            {

                mPlayingTweener.PlayReverse();
                mCount--;
            }
        }
        else
        {
            mPlayingTweener.ResetToBeginning();
            mPlayingTweener.PlayForward();
            mCount--;
        }


        // While counts remain, the finish callback points back here to chain the next step. On the
        // last step the callbacks are cleared, so the chain ends, and action runs when that last
        // play finishes.
        if (mCount > 0)
        {
            mPlayingTweener.SetOnFinished(playTweener);
        }
        else
        {
            mPlayingTweener.onFinished.Clear();
            if (callAction != null)
            {
                mPlayingTweener.SetOnFinished(callAction);
                callAction = null;
            }
        }
    }
    #region 转换时间
    /// <summary>
    /// 服务端返回的是long型的时间转换为 DateTime类型
    /// </summary>
    /// <param name="d"></param>
    /// <returns></returns>
    public static DateTime ConvertIntDateTime(long d)
    {
        // d is milliseconds after the Unix epoch; the epoch is moved to local time before d is
        // added. For example, d = 1000 gives one second after local-time epoch.
        System.DateTime time = System.DateTime.MinValue;
        time = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).AddMilliseconds(d);
        return time;
    }
    /// <summary>
    /// 将DateTime类型转换为Long类型时间
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static long ConvertDateTimeInt(DateTime time)
    {
        System.DateTime startTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0, 0));
        // A tick is 100 ns, so dividing by 10000 gives milliseconds. For example, one second after
        // the epoch is 10,000,000 ticks, which gives 1000.
        long t = (time.Ticks - startTime.Ticks) / 10000;   //除10000调整为13位      
        return t;
    }
    #endregion


    #region    等待字一直变化

    /// <summary>
    /// One flag shared by every running dots animation, so stopForText ends all of them, not just
    /// the latest.
    /// </summary>
    private static bool isStopFor = false;
    /// <summary>
    /// 开始动画
    /// </summary>
    /// <param name="label"></param>
    /// <param name="str"></param>
    public static void startForText(UILabel label,string str)
    {
        string str1 = str + ".";
        string str2 = str + "..";
        string str3 = str + "...";
        // The flag is set before the coroutine starts, because forText checks it on entry and
        // would exit at once if it were false.
        isStopFor = true;
        CoroutinesManager.Instance.startCorutines(forText(label, str1, str2, str3));
    }
    /// <summary>
    /// 停止动画
    /// </summary>
    public static void stopForText()
    {
        isStopFor = false;
    }
    /// <summary>
    /// 等待字循环
    /// </summary>
    /// <returns></returns>
    private static IEnumerator forText(UILabel mWaitLab,string str1,string str2,string str3)
    {
        // The flag and label are checked only at the top of each 1.5 s cycle. After a stop, the
        // current cycle can still set the label up to twice before the loop ends.
        while (isStopFor && mWaitLab!=null)
        {
            mWaitLab.text = str1;
            yield return new WaitForSeconds(0.5f);
            mWaitLab.text = str2;
            yield return new WaitForSeconds(0.5f);
            mWaitLab.text = str3;
            yield return new WaitForSeconds(0.5f);
        }
    }
    #endregion
    #region  字符串分割



    /// <summary>
    /// 字符分割2
    /// </summary>
    /// <param name="str"></param>
    /// <param name="split"></param>
    /// <param name="index"></param>
    /// <param name="split1"></param>
    /// <returns></returns>
    public static string[] SplitString(string str,char split,int index,char split1)
    {
        // Splits by split, takes the piece at index, then splits that piece by split1. For
        // example, "a,b#c" with ',', 1, '#' gives ["b","c"]. An index past the first split's
        // length throws.
        string[] strs = SplitString(str, split);
        return SplitString(strs[index], split1);
    }
    /// <summary>
    /// 字符分割
    /// </summary>
    /// <param name="str"></param>
    /// <param name="split"></param>
    /// <returns></returns>
    public static string[] SplitString(string str, char split)
    {

        string[] strs = str.Split(split);

        return strs;

    }
    #endregion
    #endregion
    private static Dictionary<long, Texture2D> IconDic = new Dictionary<long, Texture2D>();

    #region 玩家头像

    //头像访问队列 将要访问的ID队列
    private static List<updateIconDel> delList = new List<updateIconDel>();
    //编程队列
    private static List<IEnumerator> icons = new List<IEnumerator>();
    //添加头像
    //更新头像
    //单例创建，外部调存头像基类，根据Map

    public static void getRoleIcon(long roleId, updateIconDel del)
    {
        // The callback is queued before the request starts, so it is already waiting in delList
        // when a reply reaches addRoleIcon.
        if (del != null)
        {
            delList.Add(del);
        }
        CoroutinesManager.Instance.startCorutines(getIcon(roleId));

    }
    /// <summary>
    /// 清空记录请求UI
    /// 切换场景的时候必须调用这个
    /// </summary>
    public static void ClearDelList()
    {
        delList.Clear();
    }
    /// <summary>
    /// 获取头像
    /// </summary>
    /// <param name="roleId"></param>
    /// <returns></returns>
    private static IEnumerator getIcon(long roleId)
    {
        // No request is sent unless a LadderWnd or WaitingWnd is open; a callback queued by
        // getRoleIcon then stays in delList.
        if (!Window<LadderWnd>.Exist && !Window<WaitingWnd>.Exist)
        {
            yield break;
        }
        GetOpenHeadCTOS getIconClient = new GetOpenHeadCTOS(12, roleId);
       
        WWW www = new WWW(Player.Ip, getIconClient.getWriteData());

        yield return www;
        // The reply is handed to HttpHandler, and any exception it throws is logged rather than
        // escaping the coroutine.
        try
        {
            HttpHandler.messageReceived(www.bytes);
        }
        catch (Exception e)
        {
            Log4NetUitl.unityLogError("Error Message:" + e.Message); ;
        }
        www = null;
        yield break;
    }
    /// <summary>
    /// 添加新头像
    /// </summary>
    /// <param name="roleId"></param>
    public static void addRoleIcon(long roleId,byte[] headerArray)
    {
        Texture2D icon = null;
        // Empty or null image data yields a null texture, which is still offered to the callbacks.
        // LoadImage resizes the texture to the decoded image.
        if (headerArray != null && headerArray.Length > 0)
        {
            icon = new Texture2D(120, 128, TextureFormat.RGB24, false);
            icon.LoadImage(headerArray);
            
        }


        int index = -1;
        // Callbacks are tried in queue order, and only the first one returning true is removed.
        // Callbacks that return false stay for later replies.
        for (int i = 0, len = delList.Count; i < len; i++)
        {
            if (delList[i](roleId, icon))
            {
                index = i;
                break;
            }
        }
        if (index != -1)
        {
            delList.RemoveAt(index);
        }
    }
    #endregion
    #region 计算一组数的中间位置

    /// <summary>
    /// 计算一组数的中间位置
    /// </summary>
    /// <param name="index">当前数的位置</param>
    /// <param name="count">总共有几个数字</param>
    /// <param name="distance">每个数之间相偏移多少</param>
    /// <returns></returns>
    public static float getCenterPosition(int index, int count, float distance)
    {

        // Simplifies to (2·index − count + 1)·distance, spreading items evenly around zero. For
        // example, count 3 and distance 10 give −20, 0 and 20 for indices 0, 1 and 2; count 2
        // gives −10 and 10.
        return (index - count + (index + 1)) * distance;
    }
    /// <summary>
    /// 得到一组数在某个方向上从中间开始400为三个
    /// </summary>
    /// <param name="index"></param>
    /// <param name="count"></param>
    /// <param name="distance"></param>
    /// <param name="type">1 xTrue 2 yTrue 3 x&y</param>
    /// <returns></returns>
    public static Vector3 getCenterPosition(int index, int count, Vector3 distance, byte type)
    {
        // Type 1 centers x only, 2 y only, and 3 both; z is always passed through. Any other type
        // returns distance unchanged.
        Vector3 vector3 = Vector3.one;
        if (type == 1)
        {
            return new Vector3(getCenterPosition(index, count, distance.x), distance.y, distance.z);
        }
        else if (type == 2)
        {
            return new Vector3(distance.x, getCenterPosition(index, count, distance.y), distance.z);
        }
        else if (type == 3)
        {
            return new Vector3(getCenterPosition(index, count, distance.x), getCenterPosition(index, count, distance.y), distance.z);
        }
        else
        {
            return distance;
        }
    }
    public static Vector3 getCenterPosition(int index, int count, Vector3 distance, byte type, Vector3 offsetPos)
    {
        // The offset is added after centering, so it shifts the whole row.
        return getCenterPosition(index, count, distance, type) + offsetPos;
    }


    #endregion
  
    #region 关注相关
    //关注列表
    private static List<long> followList = new List<long>();
    /// <summary>
    /// Set when a follow query is sent and reset to 0 by setFollow.
    /// </summary>
    public static long followRoleId;//正在内关注的对象ID
    /// <summary>
    /// 判断自己是否关注过roleId
    /// </summary>
    /// <param name="roleId"></param>
    /// <returns></returns>
    public static bool getFollow(long roleId, byte repeat = 0)
    {
        // A cached id returns true with no request. Otherwise one query is sent and the list is
        // checked once more with repeat = 1, which cannot send again. That second check is true
        // only if setFollow already added the id by then.
        if (followList.Contains(roleId))
        {
            return true;
        }
        else if (repeat == 0)
        {
            followRoleId = roleId;
            IsFollowCTOS isFollowCTOS = new IsFollowCTOS(roleId);
           
            LinkWriteOnlyPacket.writePacket(Player.Ip, isFollowCTOS.getWriteData());
            return getFollow(roleId, 1);

        }
        return false;
    }
    /// <summary>
    /// 存储关注过的对象
    /// </summary>
    /// <param name="roleId"></param>
    public static void setFollow(long roleId)
    {
        // Duplicates are skipped, so each id appears once in the list.
        if (!followList.Contains(roleId))
        {
            followList.Add(roleId);
        }
        followRoleId = 0;
    }
    public static void GameFollow(long ID)
    {
        // Sends the same query as getFollow but always sends and ignores the cache.
        IsFollowCTOS isFollowCTOS = new IsFollowCTOS(ID);
        LinkWriteOnlyPacket.writePacket(Player.Ip, isFollowCTOS.getWriteData());
    }
    #endregion

    #region 玩家头像获取
    /// <summary>
    /// 获取默认的男头像
    /// </summary>
    public static Texture2D defaultIcon1
    {
        get
        {
            Texture2D tex2d = new Texture2D(120, 128, TextureFormat.RGB24, false);
            // Returns the texture loaded from Resources, or null if it is not found; defaultIcon2
            // below works the same way with its own asset.
            tex2d = Resources.Load("window_xinzhu_32", typeof(Texture2D)) as Texture2D;
            return tex2d;
        }
    }
    /// <summary>
    /// 获取默认的女头像
    /// </summary>
    public static Texture2D defaultIcon2
    {
        get
        {
            Texture2D tex2d = new Texture2D(120, 128, TextureFormat.RGB24, false);
            tex2d = Resources.Load("window_xinzhu_31", typeof(Texture2D)) as Texture2D;
            return tex2d;
        }
    }
    /// <summary>
    /// 获取默认的头像
    /// </summary>
    /// <param name="headId"></param>
    /// <returns></returns>
    public static Texture2D getDefaultIcon(int headId)
    {
        // Any headId other than 1, including 0, gives defaultIcon2.
        if (headId == 1)
        {
            return defaultIcon1;
        }
        else if (headId == 2)
        {
            return defaultIcon2;
        }

        return defaultIcon2;
    }
    /// <summary>
    /// 获取玩家自己设定的头像，如果没有，则获取默认头像
    /// </summary>
    /// <returns></returns>
    public static Texture2D getPlayerIcon()
    {
        // Player.VoiceArrays is decoded as image data. When it is absent or empty, the default for
        // Player.Sex is used.
        if (Player.VoiceArrays != null && Player.VoiceArrays.Length > 0)
        {
            Texture2D icon = new Texture2D(120, 128, TextureFormat.RGB24, false);
            icon.LoadImage(Player.VoiceArrays);
            return icon;
        }
        return getDefaultIcon(Player.Sex);
    }
    #endregion
    #region 提取一些特殊的方法
    /// <summary>
    /// 赋值下列位置信息
    /// </summary>
    /// <param name="child"></param>
    /// <param name="parent"></param>
    public static void setInitPostion(Transform child,Transform parent)
    {
        // Defaults to zero local position, unit scale and a zero-valued Quaternion.
        setInitPostion(child, parent, Vector3.zero, Vector3.one, new Quaternion());
    }
    public static void setInitPostion(Transform child, Transform parent,Vector3 localPos,Vector3 localScale,Quaternion localRotation)
    {
        child.parent = parent;
        child.localPosition = localPos;
        child.localScale = localScale;
        child.localRotation = localRotation;
    }
     //存储账号密码
    public static void SetAP(string account, string pwd)
    {
        // Stored as plain PlayerPrefs strings; GetAP reads the same two keys back.
        PlayerPrefs.SetString("PlayerID", account);
        PlayerPrefs.SetString("PlayerPwd", pwd);
        
    }
    //获取账号密码
    public static string[] GetAP()
    { 
        // Index 0 is the account and index 1 the password. A key that was never set gives
        // PlayerPrefs' default.
        string[] maps=new string[2];
    
        maps[0]=PlayerPrefs.GetString("PlayerID");
        maps[1] = PlayerPrefs.GetString("PlayerPwd");
        return maps;
    }
    /// <summary>
    /// 存储平台账号密码，返回值
    /// </summary>
    public static void SetPlatform(string account,string pwd)
    {
        PlayerPrefs.SetString("PlatformAccount", account);
        PlayerPrefs.SetString("PlatformPwd", pwd);

    }
    /// <summary>
    /// 获取平台账号密码，返回值
    /// </summary>
    /// <returns></returns>
    public static string[] GetPlatform()
    {
        string[] maps = new string[2];
        maps[0] = PlayerPrefs.GetString("PlatformAccount");
        maps[1] =PlayerPrefs.GetString("PlatformPwd");
        return maps;
    }
    /// <summary>
    ///与分享和回退按钮的特效一致
    ///isTrue 是否允许回退点击
    /// </summary>
    /// <returns></returns>
    public static GameObject createAAnim(GameObject parent, Vector3 pos,bool isTrue, float time = 2f)
    {
        // isTrue picks the prefab pair. When true, the child lives inside the new object and only
        // that child is destroyed after time, so the returned object stays. When false, a separate
        // instance is parented under it and both are destroyed.
        string name = isTrue?"ClickTrue":"ClickFalse";
        string childName =isTrue? "BGSprite":"NotClickFalse";
        GameObject obj = NGUITools.AddChild(parent, Resources.Load<GameObject>(name));
        U.setInitPostion(obj.transform, parent.transform);
        GameObject child = isTrue ? obj.transform.FindChild(childName).gameObject : GameObject.Instantiate(Resources.Load(childName)) as GameObject;
        if (child != null)
        {
            U.setInitPostion(child.transform, obj.transform);
            if (Window<UploadGameRunWnd>.Exist)
            {
                // While an UploadGameRunWnd is open, the effect is moved to that window's "Bottom"
                // control.
                child.transform.position = Window<UploadGameRunWnd>.Instance.Control("Bottom").transform.position;
            }
        }

        if (isTrue)
        {
            UnityEngine.GameObject.Destroy(child, time);
        }
        else
        {
            UnityEngine.GameObject.Destroy(obj, time);
            UnityEngine.GameObject.Destroy(child, time);
        }
        return obj;

    }
    /// <summary>
    /// 图片验证
    /// </summary>
    /// <param name="filePath"></param>
    /// <returns></returns>
    public static bool IsPictureComplete(String filePath)
    {
        try
        {
            // Missing files and files under 2 bytes return false without being deleted. Any
            // exception also returns false.
            byte[] bArray = ReadPNG(filePath);
            if (bArray == null)
            {
                return false;
            }
            if (bArray.Length < 2)
            {
                return false;
            }
            // The decimal text of the last byte is followed by that of the second-to-last byte.
            // For example, a file ending in bytes 7 and 12 gives "127".
            string futtel;
            byte bt = bArray[bArray.Length - 1];
            futtel = bt.ToString();
            bt = bArray[bArray.Length - 2];
            futtel += bt.ToString();
            if (futtel.Equals("13096"))
            {
                return true;
            }
            // A file whose tail does not match is deleted before returning false.
            File.Delete(filePath);
            return false;
        }
        catch
        {
            return false;
        }
    }
    //JPG图片验证
    public static bool IsCompleteJPG(String filePath)
    {
        try
        {
            // Same tail check as IsPictureComplete, with its own expected string; a mismatching
            // file is also deleted.
            byte[] bArray = ReadPNG(filePath);
            if (bArray == null)
            {
                return false;
            }
            if (bArray.Length < 2)
            {
                return false;
            }
            string futtel;
            byte bt = bArray[bArray.Length - 1];
            futtel = bt.ToString();
            bt = bArray[bArray.Length - 2];
            futtel += bt.ToString();
            if (futtel.Equals("217255"))
            {
                return true;
            }
            File.Delete(filePath);
            return false;
        }
        catch (Exception)
        {
            return false;
        }
    }
 
    #endregion

	/// <summary>
	/// 获取商品
	/// </summary>
	/// <param name="shoppingArray"></param>
	/// <param name="propId"></param>
	/// <param name="lookType"></param>
	/// <returns></returns>
	public static Shopping GetShoppingItem(this Shopping[] shoppingArray,int propId,int lookType)
	{
		// Extension method returning the first item whose look equals lookType and whose
		// itemBaseID, before the first '#', equals propId as text. For example, "105#3" matches
		// propId 105. Returns null when none matches.
		Shopping shoppingBean =null;
		for (int i = 0; i < shoppingArray.Length; i++)
		{
			Shopping shopping =shoppingArray[i];
			if (shopping.look == lookType)
			{
				string[] items=shopping.itemBaseID.Split('#');
                if (items[0].Equals(propId.ToString()))
                {
                    shoppingBean = shopping;
                    break;
                }
			}
		}
		return shoppingBean;
	}
    public static void SetShareEvent(GameObject obj,object oibj1)
    {
    }

    private static string debugPath = string.Concat(Application.persistentDataPath, "/debug.txt");

}
