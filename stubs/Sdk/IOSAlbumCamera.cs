// Stand-in for the native iOS photo-album plugin: there is no album here, so nothing is ever picked.
using System;
using UnityEngine;

/// <summary>
/// The album component the game adds to "MainScript". Opening the album only logs that no album
/// exists; a picked image (base64 text) reaches CallBack_PickImage_With_Base64 only when a caller
/// (a test) invokes that delegate itself.
/// </summary>
public class IOSAlbumCamera : MonoBehaviour
{
    public static IOSAlbumCamera Instance;

    /// <summary>
    /// Receives a picked image as base64 text.
    /// </summary>
    public Action<string> CallBack_PickImage_With_Base64;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public static void iosOpenPhotoAlbums(bool allowsEditing)
    {
        Debug.Log("[album stand-in] iosOpenPhotoAlbums(" + allowsEditing + "): no photo album on this device; nothing picked");
    }
}
