/*
 * Applies an experience and level update. A level above Player.NewLevel is staged on
 * UpdateNewExpWnd; otherwise Player is updated and GameStartWnd is refreshed.
 */
using System;
using UnityEngine;
using Assets.Script.Common;

public class UpdateNewExpSTOC : LinkReadAndWritePacket
{
	private int newExp;
	private int newLevel;
	
	public UpdateNewExpSTOC (int code, byte[] readData) : base(code, readData) { }
	
	public override void process ()
	{
		newExp = readInt();
		newLevel = readInt();
		logic();
	}
	
	private void logic ()
	{
		// On a level up the Player values stay unchanged here, and the window opens at once only
		// while LadderWnd exists.
		if(newLevel>Player.NewLevel)
		{
			UpdateNewExpWnd.newLevel=newLevel;
			UpdateNewExpWnd.newExp=newExp;
			if(Window<LadderWnd>.Exist)
			{
				UpdateNewExpWnd.OpenWnd(null);
			}
		}else{
			Player.NewLevel=newLevel;
			Player.NewExp=newExp;
			if(Window<GameStartWnd>.Exist)
			{
				Window<GameStartWnd>.Instance.ShowRankIntegral();
			}
		}
	}
	
	public static void setClick (GameObject go) 
	{
		Log4NetUitl.unityLog(string.Format("Object 'go' is {0}", go), null);
		
		if(go == null)	
		{	
			return;
		}
		
		// A null object is ignored; otherwise clicking it opens UpdateNewExpWnd.
		UIEventListener.Get(go).onClick+= UpdateNewExpWnd.OpenWnd;
	}
	
	
	/// <summary>
	/// Runs the same logic as a received packet, using a level and experience supplied by the
	/// caller.
	/// </summary>
	public void setMNData(int level,int exp)
	{
		newLevel=level;
		newExp=exp;
		logic();
	}
}
