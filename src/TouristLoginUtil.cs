/*
 * Creates guest login credentials and stores them in "Tourist.xml" through XMLDataUtil, keyed by
 * the two names in loginArray.
 */
using System.Collections.Generic;
using UnityEngine;


public static class TouristLoginUtil
{
    private static string fileName = "Tourist.xml";//游客文件
    /// <summary>
    /// These keys are used both when writing and when reading the XML: index 0 holds the user name
    /// and index 1 the password.
    /// </summary>
    public static string[] loginArray = { "username", "pwd" };


    /// <summary>
    /// 产生Guid名字 全球唯一的名字
    /// </summary>
    /// <returns></returns>
    public static string getGuidName()
    {
        string guidNum = "";

        // The N format gives 32 hex digits without hyphens.
        guidNum = System.Guid.NewGuid().ToString("N");

        return guidNum;
    }

    /// <summary>
    /// 产生临时登陆密码
    /// </summary>
    /// <returns></returns>
    public static int getRandomPWD()
    {
        int minNum = 100000;
        int maxNum = 999999;
        int randomNum;
        using (System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
        {
            byte[] buffer = new byte[4];
            rng.GetBytes(buffer);
            uint value = System.BitConverter.ToUInt32(buffer, 0);
            // Taking a random 32-bit value modulo 899999 gives results from 100000 to 999998.
            randomNum = minNum + (int)(value % (uint)(maxNum - minNum));
        }
        return randomNum;
    }

    /// <summary>
    /// 保存游客数据
    /// </summary>
    /// <returns></returns>
    public static bool saveTouristData(string userName,string pwd)
    {
        // A null or empty user name or password returns false and writes nothing.
        if (userName == null || userName.Equals(string.Empty))
        {
            return false;
        }

        if (pwd == null || pwd.Equals(string.Empty))
        {
            return false;
        }

        Dictionary<string, string> map = new Dictionary<string, string>();
        map.Add(loginArray[0], userName);
        map.Add(loginArray[1], pwd);

        XMLDataUtil.WriteXML(fileName,map);

        return true;
    }

    /// <summary>
    /// 读取游客数据
    /// </summary>
    /// <returns></returns>
    public static Dictionary<string, string> getTouristData()
    {

        return XMLDataUtil.ReadXML(fileName,true,loginArray);
    }

    public static void RegisterSaveData(string username, string password)
    {
        // The old file is deleted first, and saveTouristData's result is ignored, so empty
        // arguments leave no guest file at all.
        XMLDataUtil.DeleteFile(fileName);
        saveTouristData(username, password);
    }
}
