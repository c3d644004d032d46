/*
 * On Start, calls InitXiaomi.Instance.InitMi with "MiInit" and the ID and key stored in Global.
 */
using UnityEngine;

public class MI : MonoBehaviour
{
    void Start()
    {
        InitXiaomi.Instance.InitMi("MiInit", Global.miID, Global.mipkey);
    }

}
