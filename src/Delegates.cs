using Assets.Script.IO.Event;
using UnityEngine;

/// <summary>
/// Handler of a dispatched event (EventDispatch).
/// </summary>
public delegate void ListenerW(EventW ev);

/// <summary>
/// Receives a role's head icon once it is loaded (U.getRoleIcon); returns whether it used it.
/// </summary>
public delegate bool updateIconDel(long roleId, Texture2D icon);
