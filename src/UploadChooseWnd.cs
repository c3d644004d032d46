/*
 * Shows a small chooser menu with close, upload and record buttons. The two action buttons close
 * this menu, hide UploadPrintWnd and open either UploadWnd or UploadRecordWnd. Init must look up
 * the controls before BtnInit attaches the handlers.
 */
using Assets.Script.IO.Event;
using UnityEngine;

public class UploadChooseWnd : Window<UploadChooseWnd > {

    private GameObject _upCloseBtn;//关闭按钮
    private GameObject _upUploadWndBtn;//申请调色板按钮
    private GameObject _uploadRecordBtn;//申请记录按钮
    #region Private Function
    public override string PrefabName
    {
        get
        {
            return "UploadChooseWnd";
        }
    }
    protected override bool OnOpen()
    {
        Init();
        BtnInit();
        return base.OnOpen();
    }
    private void Init()
    {
        _upCloseBtn = Control("ChooseUICloseBtn");
        _upUploadWndBtn = Control("ChooseUIUploadWndBtn");
        _uploadRecordBtn = Control("ChooseUIRecordBtn");
    }

    private void BtnInit()
    {
        UIEventListener.Get(_upCloseBtn).onClick = OnCloseBtn;
        UIEventListener.Get(_upUploadWndBtn).onClick = OnUploadWndBtn;
        UIEventListener.Get(_uploadRecordBtn).onClick = OnRecordBtn;

    }
    private void OnRecordBtn(GameObject go)
    {
        // Does nothing while a record window already exists, whereas the upload button opens its
        // window without checking.
        if (!UploadRecordWnd.Exist)
        {
            Close();
            UploadPrintWnd.Instance.Hide();
            UploadRecordWnd.Instance.Open();
        }
    }
    private void OnUploadWndBtn(GameObject go)
    {
        Close();
        UploadPrintWnd.Instance.Hide();
        UploadWnd.Instance.Open();
    }

    private void OnCloseBtn(GameObject go)
    {
        Close();
    }
    /// <summary>
    /// Does the same steps as the upload button, but only when no UploadWnd exists yet.
    /// </summary>
    private void SendProto(EventW ev)
    {
        if (!UploadWnd.Exist)
        {
            Close();
            UploadPrintWnd.Instance.Hide();
            UploadWnd.Instance.Open();
        }
    }
    #endregion
}
