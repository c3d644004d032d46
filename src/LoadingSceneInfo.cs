/*
 * Plain data holder describing a scene: its id, type, name and one extra integer.
 */
using System;

public class LoadingSceneInfo
{
    public ESceneID ID;
    public ESceneType Type;
    public string Name;
    public int Data;

}
