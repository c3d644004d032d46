/*
 * Shows a random selection of up to eight upload entries and sends a battle request for the one
 * the player picks. On open it reads Player.Ip as the target of every packet, binds the buttons,
 * subscribes Brushdata to the MyUploadDate event and sends a GetHomemadeShutCTOS request. When
 * that event fires, Brushdata picks distinct ids from UploadIDArr and asks AssetBundleLoger to
 * load each one. It then either hands off to CWWWTest or calls In, which reads each id's png from
 * persistent storage into a numbered slot. A slot click or the Fast button sends OpenDuplicateCTOS
 * with battle type 4.
 */
using System;
using System.Collections.Generic;
using Assets.Script.Common;
using Assets.Script.IO.Event;
using UnityEngine;

public class UploadPrintWnd : Window<UploadPrintWnd>
{
    private GameObject _mUploadAddBtn;
    private GameObject _mChangeBtn;
    private GameObject _mFastBtn;
    private GameObject _mUploadClose;
    public int Count = 0;

    string url = string.Empty;
    public override string PrefabName
    {
        get { return "UploadPrintWnd"; }
    }
    /// <summary>
    /// Candidate ids sampled by BattleIdRandom; an id listed several times is more likely to be
    /// drawn but is kept at most once.
    /// </summary>
    public List<int> UploadIDArr= new List<int>();

    /// <summary>
    /// DupTempId holds the ids currently shown: on-screen slot n shows DupTempId[n-1], and
    /// UploadBattleOnclick relies on that order.
    /// </summary>
    private List<int> DupTempId=new List<int>();
    private List<string> DupTempUrl=new List<string>();
    protected override bool OnOpen()
    {
        // url is read again on each open and is the address every packet from this window is
        // written to.
        url = Player.Ip;
        Init();
        BtnClickInit();
        return base.OnOpen();
    }
    private void Init()
    {
        _mChangeBtn = Control("ChangeBtn");
        _mFastBtn = Control("FastBtn");
        _mUploadClose = Control("UploadClose");
    }

    /// <summary>
    /// Picks min(8, number of distinct ids in UploadIDArr) distinct ids by redrawing random indices
    /// until enough distinct values are found. With 3 ids, all 3 are taken in random order. Duplicate
    /// ids in UploadIDArr count only once toward the target count.
    /// </summary>
    private void BattleIdRandom()
    {
        DupTempId.Clear();
        DupTempUrl.Clear();
        int index = 0;
        int distinctCount = new HashSet<int>(UploadIDArr).Count;
        if (distinctCount <= 8)
        {
            index = distinctCount;
        }
        else
        {
            index = 8;
        }
        // The loop ends only when index distinct ids have been collected; index never exceeds the
        // distinct count, and when UploadIDArr is empty index is 0, so the loop is skipped.
        while (DupTempId.Count != index)
        {
            int ii = U.URandom(0, UploadIDArr.Count);
            bool isContained = DupTempId.Contains(UploadIDArr[ii]);
            if (!isContained)
            {
                DupTempId.Add(UploadIDArr[ii]);
            }
        }
    }
    private void Brushdata(EventW ev)
    {
        // A new selection is made each time the event fires, replacing the ids from the previous
        // one.
        BattleIdRandom();

       

      
        for (int ii= 0; ii < DupTempId.Count; ii++)
        {
            AssetBundleLoger.IDwwwLoad(DupTempId[ii]);
        }
      

           

        // When the loader object exists, CWWWTest performs the load; otherwise In reads the png
        // files directly.
        if (AssetBundleLoger.Uwwwloadobj != null)
        {
            CWWWTest Uwwwload =  AssetBundleLoger.Uwwwloadobj.GetComponent<CWWWTest>();
            Uwwwload.UwwwLoad();

        }
        else
        {
            In();

        }


      
    }
    public  void In()
    {
        for (int ii = 0; ii < DupTempId.Count; ii++)
        {       
            // Each id maps to the persistent path plus the path gap plus id.png, so id 12 reads
            // 12.png there. The 470x300 size is only initial, because LoadImage resizes the
            // texture to the image.
            Texture2D odUnloadtexture = new Texture2D(470, 300, TextureFormat.RGB24, false);
            string odUnloadPath = AssetBundleLoger.ApplicationPersistentAssets + AssetBundleLoger.GetPathGap();
            string odwwwUrl = odUnloadPath + DupTempId[ii] + ".png";           
            byte[] odbytes = U.ReadPNG(odwwwUrl);
            odUnloadtexture.LoadImage(odbytes);
         
            Control("UploadPrintDekaron" + (ii + 1)).GetComponent<UITexture>().mainTexture = odUnloadtexture;
            // Slot names are built from ii + 1, so the first id fills UploadPrintDekaron1 and
            // binds UploadPrintDekaron1Btn.
            UIEventListener.Get(Control("UploadPrintDekaron" + (ii + 1) + "Btn")).onClick = UploadBattleOnclick;
        }
    }
     

    private void UploadBattleOnclick(GameObject go)
    {
        int battleID = 0;
        // The button name selects the index into DupTempId; a name outside the eight cases leaves
        // battleID at 0, and that value is still sent.
        switch (go.name)
        {
            case "UploadPrintDekaron1Btn":
                battleID = DupTempId[0];
                break;
            case "UploadPrintDekaron2Btn":
                battleID = DupTempId[1];
                break;
            case "UploadPrintDekaron3Btn":
                battleID = DupTempId[2];
                break;
            case "UploadPrintDekaron4Btn":
                battleID = DupTempId[3];
                break;
            case "UploadPrintDekaron5Btn":
                battleID = DupTempId[4];
                break;
            case "UploadPrintDekaron6Btn":
                battleID = DupTempId[5];
                break;
            case "UploadPrintDekaron7Btn":
                battleID = DupTempId[6];
                break;
            case "UploadPrintDekaron8Btn":
                battleID = DupTempId[7];
                break;
        }

        // The request is built from the values just stored on Player; _mFastBtnOnClick uses the
        // same battle type 4.
        Player.CurrentId = battleID;
        Player.Battletype = 4;
        OpenDuplicateCTOS ods = new OpenDuplicateCTOS((sbyte)Player.Battletype, Player.CurrentId);
        LinkWriteOnlyPacket.writePacket(url, ods.getWriteData());
    }

  
    private void BtnClickInit()
    {
        UIEventListener.Get(_mUploadClose).onClick = _mUploadCloseOnClick;
        // Brushdata runs whenever MyUploadDate is dispatched, including when the Change button
        // dispatches it.
        EventManager.Ins.addEventListener(EventManager.MyUploadDate, Brushdata);
        GetHomemadeShutCTOS odhs = new GetHomemadeShutCTOS();
        LinkWriteOnlyPacket.writePacket(url, odhs.getWriteData());
        UIEventListener.Get(_mChangeBtn).onClick = _mChangeBtnOnClick;
        UIEventListener.Get(_mFastBtn).onClick = _mFastBtnOnClick;
    }

    private void _mChangeBtnOnClick(GameObject go)
    {
        // Dispatching the same event that fills the slots makes Change draw a new random set.
        EventManager.Ins.dispatchEvent(new EventW(EventManager.MyUploadDate));

    }

    public void _mFastBtnOnClick(GameObject go)
    {
        // Returns without sending anything when no ids have been picked yet.
        if (DupTempId.Count==0)
            return;
        int index= DupTempId[U.URandom(0, DupTempId.Count)];
        Player.CurrentId = index;
        Player.Battletype = 4;
        OpenDuplicateCTOS ods = new OpenDuplicateCTOS((sbyte)Player.Battletype, Player.CurrentId);
        LinkWriteOnlyPacket.writePacket(url, ods.getWriteData());
    }
    private void _mUploadCloseOnClick(GameObject go)
    {
        Close();
        // Closing this window brings GameStartWnd back with Show.
        Window<GameStartWnd>.Instance.Show();
    }
    private void _mUploadAddOnClick(GameObject go)
    {
        if (!Window<UploadChooseWnd>.Exist)
        {
            Window<UploadChooseWnd>.Instance.Open();
        }

    }

    private void SendProto(EventW ev)
    {
        if (!Window<UploadChooseWnd>.Exist)
        {
            Window<UploadChooseWnd>.Instance.Open();
        }
    }

}
