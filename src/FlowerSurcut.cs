/*
 * Get/set holder for one flower ranking row: rank, sex, role name, flower counts, a time string
 * and a user name. It has no packet reading.
 */
using UnityEngine;

public class FlowerSurcut {

	/// <summary>
	/// Every field starts with a fixed default, so a fresh instance shows non-empty values in each
	/// property before any setter runs.
	/// </summary>
	private int rankNum = 10;

	private sbyte sex = 1;

	private string rolaName = "列夫托尔斯泰";

	private int flowerNum = 100;

	private string time = "10:10:10";

	private string userName = "暴龙巴卡尔";

	private int flowerN = 99;

	public int RankNum {
		get { return rankNum; }
		set { rankNum = value; }
	}

	public sbyte Sex {
		get { return sex; }
		set { sex = value; }
	}

	public string RolaName {
		get { return rolaName; }
		set { rolaName = value; }
	}

	public int FlowerNum {
		get { return flowerNum; }
		set { flowerNum = value; }
	}

	public string Time {
		get { return time; }
		set { time = value; }
	}

	public string UserName {
		get { return userName; }
		set { userName = value; }
	}

	public int FlowerN {
		get { return flowerN; }
		set { flowerN = value; }
	}
}
