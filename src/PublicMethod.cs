/*
 * Shared helpers for Unity scenes. They collect a GameObject's direct children or a named
 * component under each child, and run coroutines that show an object or call an action after a
 * delay. They also load an atlas picture from local storage into a texture, fetching it over FTP
 * first when the local copy is not complete.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;

//这是一个工具类
public class PublicMethod : AbsBehaviour<PublicMethod>
{
    public sbyte isOpen = 0;
    public int type_active = 0;

    /// <summary>
    /// 获得该父物体下的所有子物体
    /// </summary>
    public List<GameObject> Get_Obj_List(GameObject go)
    {
        // Iterating a Transform visits only its immediate children, so grandchildren are left out;
        // an object with no children gives an empty list.
        List<GameObject> list = new List<GameObject>();
        foreach (Transform child in go.transform)
        {
            list.Add(child.gameObject);
        }
        return list;
    }


    /// <summary>
    /// 从父亲获取固定名称的孩子
    /// </summary>
    public List<T> Get_Obj_List<T>(GameObject go, string childName) where T : Component
    {
		List<T> temp = new List<T>();
		try
		{
			foreach (Transform child in go.transform)
            {
				// FindChild returns null when a child has no child named childName, and
				// GetComponent then throws. The catch logs this and returns the components
				// gathered so far. A found object without T adds null.
				temp.Add(child.FindChild(childName).GetComponent<T>());
            }
		}
        catch (Exception e)
        {
			Log4NetUitl.unityLogError("PublicMethod.cs:72,Error:" + e.Message);
        }
		
        return temp;
    }

    /// <summary>
    /// 延时出现游戏的函数
    /// </summary>
    public IEnumerator Delay(GameObject go, float t)
    {
        // Waits only when the object starts inactive; an active or null object ends the coroutine
        // at once. The second null check covers destruction during the wait, since destroyed Unity
        // objects compare equal to null.
        if (go != null)
        {
            if (go.activeSelf == false)
            {
                yield return new WaitForSeconds(t);
                if (go != null)
                {
                    go.SetActive(true);
                }
            }
        }

    }

    //第零类延时方法体
    public System.Collections.IEnumerator AwakeShow(System.Action show, float t)
    {
        // Runs only when started as a coroutine; show is invoked once, after t seconds of scaled
        // game time.
        yield return new WaitForSeconds(t);
        show();
    }

    //查询本地是否存在
    public Texture2D DownPointLists(string atlasID, string picName, int type)
    {


        string file = picName;
        // Type 0 appends Global.ATLAS_IMAGE_FORMAT to the name, and other types use picName
        // unchanged.
        if (type == 0)
        {//假如是0 ，则证明是圆形图片
            file = picName + Global.ATLAS_IMAGE_FORMAT;
        }
        string path = Global.getAtlasDataPath();
        DirectoryInfo dir = new DirectoryInfo(path);
        if (!dir.Exists)
        {
            System.IO.Directory.CreateDirectory(path);
        }
        // Only a file that U.IsPictureComplete rejects is fetched, through an FtpFactory built
        // from "UploadPoint" and atlasID, into the same directory the texture is then read from.
        bool isOk = U.IsPictureComplete(path + "/" + file);
        if (!isOk)
        {
            Log4NetUitl.unityLog("不存在");
            FtpFactory ftp = new FtpFactory(Global.FtpUrl, "UploadPoint", atlasID, Global.FtpUser, Global.FtpPwd);
            if (ftp != null)
            {
                ftp.GetSingleFiles(path + "/", file, atlasID);
            }
            else
            {
                Window<MessageBoxWnd>.Instance.Show("没有打开下载器");
            }
        }
        // LoadImage resizes the texture to the decoded image, so 400x600 is only its starting
        // size.
        Texture2D tempTex = new Texture2D(400, 600, TextureFormat.RGB24, false);
        byte[] byteTexture = U.ReadPNG(path + "/" + file);
        tempTex.LoadImage(byteTexture);
        return tempTex;
    }
}
