/*
 * Builds packet code 811 with an empty body.
 */
using UnityEngine;
using System.IO;
using Assets.Script;
using Assets.Script.IO.Event;

public class IsReceiveTaskCTOS: LinkWriteOnlyPacket
{
	public IsReceiveTaskCTOS ():base(811)
	{
		logic();
	}

	private void logic()
	{
		
		try		
		{

		}catch(System.IO.IOException ex){}
	}
	/// <summary>
	/// Builds the packet and writes it to the address in Player.Ip in a single call.
	/// </summary>
	public static void sendIsREceiverTaskCTOS()
	{
		IsReceiveTaskCTOS invitation = new IsReceiveTaskCTOS();
		LinkWriteOnlyPacket.writePacket(Player.Ip, invitation.getWriteData());
	}
}
