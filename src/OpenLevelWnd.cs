/*
 * Plays the main or the ladder unlock animation and closes itself once the completion callback has
 * fired more than three times. Both animation objects feed one shared counter, and OnClose sets a
 * guide flag chosen by whether MainAnim is active.
 */
using UnityEngine;

public class OpenLevelWnd : Window<OpenLevelWnd> {
    private GameObject MainAnim;
    private GameObject LadderAnim;
    private int animCount = 0;
    public override string PrefabName
    {
        get
        {
            return "OpenLevelWnd";
        }
    }

    protected override bool OnOpen()
    {

        MainAnim = Control("MainAnim");
        LadderAnim = Control("LadderAnim");
        addAnimEvent();

        return base.OnOpen();
    }

    public void OpenMain()
    {
        MainAnim.SetActive(true);
    }
    public void OpenLadder()
    {
        LadderAnim.SetActive(true);
    }
    public void addAnimEvent() 
    {
        Animation ani = MainAnim.GetComponent<Animation>();
        AnimationEvent animationEvent = new AnimationEvent();
        // At 1.5 seconds into the "DianJi" clip, this event calls executeCompleteEvent on
        // MainAnim's scripts.
        animationEvent.time = 1.5f;
        animationEvent.functionName = "executeCompleteEvent";
        ani.GetClip("DianJi").AddEvent(animationEvent);
        //动画完成监听
        AnimationCompleteEvent animationCompleteEvent = MainAnim.AddComponent<AnimationCompleteEvent>();
        animationCompleteEvent.setCompleteEvent(yindaoAnimEvent);
        AnimationCompleteEvent animationCompleteEvent2 = LadderAnim.AddComponent<AnimationCompleteEvent>();
        animationCompleteEvent2.setCompleteEvent(yindaoAnimEvent);
    }

    public void yindaoAnimEvent() 
    {
        // Completions from MainAnim and LadderAnim add to the same count; the fourth call closes
        // the window.
        this.animCount++;
        Log4NetUitl.unityLog("============="+animCount);
        if (animCount > 3) 
        {
            Close(true);
        }
    }

    override protected bool OnClose()
    {
        // If MainAnim is active, the "mainAnim" guide flag is set to false; otherwise, including
        // when neither animation was opened, the "ladderAnim" flag is.
        if (MainAnim.activeSelf)
        {
            GuideManager.Instance.setGuide("mainAnim",false);
        }
        else 
        {
            GuideManager.Instance.setGuide("ladderAnim",false);
        }
        return base.OnClose();
    }
}
