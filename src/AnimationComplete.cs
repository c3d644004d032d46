/*
 * Closes WaitingWnd when one exists, then opens LadderWnd and shows its battle panel.
 */
using UnityEngine;

public class animationComplete : MonoBehaviour
{
    Animation anim;

    void Start()
    {
    }

    public void complete()
    {
        if (WaitingWnd.Exist)
        {
            WaitingWnd.Instance.Close(true);
        }
        LadderWnd.Instance.Open();
        LadderWnd.Instance.showBattlePanel();
    }
}
