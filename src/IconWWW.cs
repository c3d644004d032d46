/*
 * Requests avatar images over WWW for each queued id. UwwwLoad starts one coroutine per id. Each
 * coroutine posts a GetOpenHeadCTOS packet, built from Type and the id, to Player.Ip. It hands the
 * reply bytes to HttpHandler.messageReceived, or on error destroys the object and shows a
 * load-failure message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IconWWW : AbsBehaviour<IconWWW> {
    public List<long> ArrUrlid = new List<long>();
    public int Type;
    private int _num;
    public void UwwwLoad()
    {
        for (int i = 0; i < ArrUrlid.Count; i++)
        {
            StartCoroutine(LoadImgID(ArrUrlid[i]));
        }
        _num = ArrUrlid.Count;
    }

    #region 封包方式请求头像
    private IEnumerator LoadImgID(long id)
    {
        // Type is cast to short for the packet, so values outside the short range wrap.
        var getUploadImg = new GetOpenHeadCTOS((short)Type, id);
        var www = new WWW(Player.Ip, getUploadImg.getWriteData());
        yield return www;
        if (www.error != null)
        {
            UnityEngine.Object.Destroy(gameObject);
            Window<MessageBoxWnd>.Instance.Show("资源加载失败");
        }
        else
        {
            if (www.isDone)
            {
                HttpHandler.messageReceived(www.bytes);
            }
        }
    }
    #endregion
}
