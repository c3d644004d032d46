/*
 * Holds one match entry read as an int ID, an int count and a double ratio, in that order.
 */
using UnityEngine;

public class Match_Struct {

	//匹配id
	private int matchId;
	
	//匹配数量的末尾
	private int matchCount;
	
	//匹配词条件
	private double victoryRatio;

	public Match_Struct() {
	}

	public int MatchId {
		get { return matchId; }
		set { matchId = value; }
	}

	public int MatchCount {
		get { return matchCount; }
		set { matchCount = value; }
	}

	public double VictoryRatio {
		get { return victoryRatio; }
		set { victoryRatio = value; }
	}

	public void toRead(LinkReadAndWritePacket r) {
		this.matchId = r.readInt ();
		this.matchCount = r.readInt ();
		this.victoryRatio = r.readDouble ();
	}

}
