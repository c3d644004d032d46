/*
 * Two seconds after the component starts, closes the message box window if one exists.
 */
using UnityEngine;

public class AutoClose : MonoBehaviour
{
    void Start()
    {
        Invoke("CloseMessageBox", 2f);
    }

    void CloseMessageBox()
    {
        if (Window<MessageBoxWnd>.Exist)
        {
            Window<MessageBoxWnd>.Instance.Close(true);
        }
    }
}
