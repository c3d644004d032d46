/*
 * Serializes packet code 2101 at construction, with a single type byte as its whole body.
 */
using System.IO;
using System.IO.Compression;
using UnityEngine;

/// <summary>
/// 1是守护鲜花，2是作品鲜花，3是某个玩家的鲜花
/// </summary>
public class GetFlowersDataCTOS : LinkWriteOnlyPacket
{	
	private  sbyte typeData;
	public GetFlowersDataCTOS (sbyte typeDatas) : base(2101)
	{
		typeData = typeDatas;
		logic();
	}
	
	private void logic()
	{
		try		
		{
			writeByte(typeData);
		}catch(System.IO.IOException ex){}
	}
}
