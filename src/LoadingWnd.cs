/*
 * Shows the loading window prefab; opening runs two empty setup hooks, and ThisClose lets other
 * code close it through Close(true).
 */
using UnityEngine;
using LitJson;
using log4net;

public class LoadingWnd : Window<LoadingWnd>
{
    override public string PrefabName
    {
        get
        {
            return "LoadingWnd";
        }
    }

    protected override bool OnOpen()
    {
        Init();
        BtnClickInit();
        return base.OnOpen();
    }

    void BtnClickInit()
    {
    }

    void Init()
    {
    }


    public void ThisClose()
    {
        Close(true);
    }
}
