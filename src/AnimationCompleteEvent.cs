/*
 * Holds one callback registered through setCompleteEvent and fires it from executeCompleteEvent;
 * firing when none is registered does nothing.
 */
using System;
using UnityEngine;

public  class AnimationCompleteEvent : MonoBehaviour
{
    private Action compEvent;

    public  void setCompleteEvent(Action compEvent)
    {
        this.compEvent = compEvent;
    }

    public void executeCompleteEvent()
    {
        if (compEvent == null) return;
        compEvent();
    }

    void OnDestroy()
    {
        Log4NetUitl.unityLog("==AnimationCompleteEvent==OnDestroy===") ;
    }
}
