/// <summary>
/// Progress callback that receives two float amounts: what was downloaded and what is needed.
/// </summary>
public delegate void ItemDelegate(float downLoaded, float needDownLoad);
