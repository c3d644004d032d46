/*
 * Counts down a level's time limit by draining a UI slider on every physics step. At zero it opens
 * the failure window, unless ladder mode is set or the window is already open, then removes this
 * component.
 */
using UnityEngine;
using System.Threading;
using log4net;
using LitJson;

public class UploadGameTime : MonoBehaviour
{
    public UISlider Slider;
    public float Timer;
    public bool Start;//是否开始游戏

    private bool Ladder = false;
    public void Init(UISlider slider, float timer, bool start, bool ladder)
    {
        this.Slider = slider;
        this.Timer = timer;
        this.Start = start;
        this.Ladder = ladder;
    }

    void FixedUpdate()
    {
        if (!Start) return;
        Slider.value -= Time.deltaTime / (Timer);
        if (Slider.value <= 0)
        {
            if (!Window<LevelFailureWnd>.Exist && !this.Ladder)
            {
                Window<LevelFailureWnd>.Instance.Open();
            }
            Destroy(this);
        }
    }
}
