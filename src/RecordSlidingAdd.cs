/*
 * Once Init supplies a GameObject, each physics tick checks its UIScrollView: at local y of 200 or
 * more a press sets _down, and a later release while its SpringPanel is enabled clears both flags
 * and ends the checks.
 */
using UnityEngine;


public class RecordSlidingAdd : MonoBehaviour
{

    bool yes = false;
    GameObject sadsa;
    bool _down;

    public RecordSlidingAdd()
    {
    }
    public void Init(GameObject sad)
    {
        sadsa = sad;
        yes = true;
    }


void FixedUpdate()
{
    if (!yes) return;
    SpringPanel Mix = sadsa.GetComponent<SpringPanel>();
    if (sadsa.GetComponent<UIScrollView>().transform.localPosition.y < 200) return;
    if (sadsa.GetComponent<UIScrollView>().MPressed)
    {
        _down = true;
    }
    if (Mix != null && Mix.enabled && !sadsa.GetComponent<UIScrollView>().MPressed && _down)
    {
        yes = false;
        _down = false;
    }
}
}
