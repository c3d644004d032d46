/*
 * Tracks trigger contacts on this object's collider to decide whether the upload action may go
 * ahead. Enter and exit events record the other object's name in two lists and flip uploadOnpoint,
 * with the object named show handled the opposite way from all others. isSuccess first removes
 * exited names from the enter list. It then judges only the first remaining name that is not show,
 * allowing BackGround while YinDaoWnd exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class UploadOnTrigger : MonoBehaviour 
{
    public bool uploadOnpoint; //新手引导
    private List<string> inputList = new List<string>();
    private List<string> outList = new List<string>();
    #region 碰撞检测-判断上传裁剪成功
    void OnTriggerEnter(Collider other)
    {
        // Every contact is recorded, duplicates included, so repeated entries by one object add
        // one entry each.
        inputList.Add(other.gameObject.name);
        if (other.gameObject.name == "show")
        {
            uploadOnpoint = false;
        }
        else
        {
            uploadOnpoint = true;
        }
    }
    void OnTriggerExit(Collider other)
    {
        outList.Add(other.gameObject.name);

        if (other.gameObject.name == "show")
        {
            uploadOnpoint = true;
        }
        else
        {
            uploadOnpoint = false;
        }
    }
    /// <summary>
    /// 判断是否可以点击上传按钮
    /// </summary>
    /// <returns></returns>
    public bool isSuccess()
    {
        bool isEffective = true;
        // Each non-show exit removes one matching entry, since List.Remove drops only the first
        // occurrence; exits of show remove nothing.
        for (int i = 0; i < outList.Count; i++)
        {
            string str = outList[i];
            if (!str.Equals("show"))
            {
                inputList.Remove(str);
            }
        }
        outList.Clear();
        // The first non-show name decides the result. It passes only when YinDaoWnd exists and the
        // name is BackGround; for example, [show, BackGround, X] with YinDaoWnd open returns true.
        for (int j = 0; j < inputList.Count; j++)
        {
            string str = inputList[j];
            if (!str.Equals("show"))
            {
                if (Window<YinDaoWnd>.Exist)
                {
                    if (!str.Equals("BackGround"))
                    {
                        isEffective = false;
                    }
                }
                else
                {
                    isEffective = false;
                }
                break;
            }
        }
        return isEffective;
    }
    #endregion
}
