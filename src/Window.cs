using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Base of every window. One instance per window type, created on first use. Open loads the view
/// Resources/PrefabName as a template, puts a copy of it under the UI root ("Anchor") and registers
/// the window with WindowsManager; Close destroys the copy and the instance. Hidden windows still exist.
/// </summary>
public abstract class Window<T> : IWindow where T : Window<T>
{
    private static T sInstance;

    /// <summary>
    /// The live view of the window, null while the window is closed.
    /// </summary>
    protected GameObject mWndObject;

    /// <summary>
    /// The language type the view was last localized for; Show localizes again when it changed.
    /// </summary>
    private int mLanguageType;

    /// <summary>
    /// The one window of this type. Windows may keep their constructor non-public.
    /// </summary>
    public static T Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = (T)Activator.CreateInstance(typeof(T), true);
            }
            return sInstance;
        }
    }

    /// <summary>
    /// Whether the window is open (shown or hidden) and its view is not destroyed.
    /// </summary>
    public static bool Exist
    {
        get { return sInstance != null && sInstance.IsOpen; }
    }

    /// <summary>
    /// Name of the view under Resources, also the name of the live copy.
    /// </summary>
    public abstract string PrefabName { get; }

    public GameObject WndObject
    {
        get { return mWndObject; }
    }

    private bool IsOpen
    {
        get { return mWndObject != null; }
    }

    public string getPrefabName()
    {
        return PrefabName;
    }

    public void close()
    {
        Close();
    }

    /// <summary>
    /// Opens the window. An open window is shown again instead of being opened twice.
    /// </summary>
    public void Open()
    {
        if (IsOpen)
        {
            Show();
            return;
        }
        GameObject template = Resources.Load(PrefabName) as GameObject;
        if (template == null)
        {
            Debug.LogError("Window view not found: " + PrefabName);
            return;
        }
        GameObject anchor = GameObject.Find("Anchor");
        GameObject wnd;
        if (anchor != null)
        {
            wnd = (GameObject)Object.Instantiate(template, anchor.transform);
        }
        else
        {
            wnd = (GameObject)Object.Instantiate(template);
        }
        wnd.name = PrefabName;
        if (!wnd.activeSelf)
        {
            wnd.SetActive(true);
        }
        mWndObject = wnd;
        mLanguageType = Global.localizationType;
        WindowsManager.AddWindow(this);
        // OnOpen may close the window again (e.g. a lobby that hands over to the guide).
        OnOpen();
    }

    public void Close()
    {
        Close(false);
    }

    /// <summary>
    /// Closes the window: OnClose runs while the view is still there, then the view is destroyed.
    /// close_sound asks for the close click; the view carries no sound of its own, so it only
    /// matters to windows that play one in OnClose.
    /// </summary>
    public void Close(bool close_sound)
    {
        if (!IsOpen)
        {
            mWndObject = null;
            return;
        }
        OnClose();
        GameObject wnd = mWndObject;
        mWndObject = null;
        // The next Instance is a new window, its fields as declared (WindowsManager keeps the old
        // one until it clears its registry).
        if (sInstance == this)
        {
            sInstance = null;
        }
        if (wnd != null)
        {
            // Deactivated at once so that nothing finds or shows it before the frame-end destroy.
            wnd.SetActive(false);
            Object.Destroy(wnd);
        }
    }

    /// <summary>
    /// Shows the view (opening the window when it is not open).
    /// </summary>
    public void Show()
    {
        if (!IsOpen)
        {
            Open();
            return;
        }
        mWndObject.SetActive(true);
        if (mLanguageType != Global.localizationType)
        {
            mLanguageType = Global.localizationType;
            onChangeLanguageType();
        }
        OnShow();
    }

    /// <summary>
    /// Hides the view; the window stays open.
    /// </summary>
    public void Hide()
    {
        if (!IsOpen)
        {
            return;
        }
        mWndObject.SetActive(false);
        OnHide();
    }

    protected virtual bool OnOpen()
    {
        return true;
    }

    protected virtual bool OnClose()
    {
        return true;
    }

    protected virtual bool OnShow()
    {
        return true;
    }

    protected virtual bool OnHide()
    {
        return true;
    }

    /// <summary>
    /// Runs when the view is shown again after the language type changed.
    /// </summary>
    protected virtual void onChangeLanguageType()
    {
    }

    /// <summary>
    /// Finds a descendant of the view by name, inactive ones included; null when absent.
    /// </summary>
    public GameObject Control(string name)
    {
        return Control(name, mWndObject);
    }

    /// <summary>
    /// Finds a descendant of parent by name (breadth first, first match), inactive ones included.
    /// </summary>
    public GameObject Control(string name, GameObject parent)
    {
        if (parent == null || name == null)
        {
            return null;
        }
        Queue<Transform> queue = new Queue<Transform>();
        queue.Enqueue(parent.transform);
        while (queue.Count > 0)
        {
            Transform current = queue.Dequeue();
            for (int i = 0; i < current.childCount; i++)
            {
                Transform child = current.GetChild(i);
                if (child.name == name)
                {
                    return child.gameObject;
                }
                queue.Enqueue(child);
            }
        }
        return null;
    }

    public static Object Instantiate(Object original)
    {
        return Object.Instantiate(original);
    }

    public static TT Instantiate<TT>(TT original) where TT : Object
    {
        return Object.Instantiate<TT>(original);
    }

    public static void Destroy(Object obj)
    {
        Object.Destroy(obj);
    }

    public static void Destroy(Object obj, float t)
    {
        Object.Destroy(obj, t);
    }

    public static void DestroyObject(Object obj)
    {
        Object.DestroyObject(obj);
    }
}
