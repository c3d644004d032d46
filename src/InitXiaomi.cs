using UnityEngine;

public class InitXiaomi : AbsBehaviour<InitXiaomi>
{
    #region MI调用事件

    /// <summary>
    /// 初始化MI;
    /// </summary>
    /// <param name="method"></param>
    /// <param name="miID"></param>
    /// <param name="miKey"></param>
    public void InitMi(string method, string miID, string miKey)
    {
        Log4NetUitl.unityLog("初始化");
        // The arguments go out in this order, id then key, under the method name the caller gives,
        // such as MiInit.
        AbsBehaviour<AndroidManager>.Instance.CallStaticMethod(method, miID, miKey);
        Log4NetUitl.unityLog("OK");
    }
    /// <summary>
    /// 登录MI;
    /// </summary>
    /// <param name="method"></param>
    /// <param name="gameobject"></param>
    public void LoginMi(string method, string gameobject)
    {
        AbsBehaviour<AndroidManager>.Instance.CallStaticMethod(method, gameobject);
    }
    #endregion
}
