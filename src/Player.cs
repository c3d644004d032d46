/*
 * Holds the signed-in player's session state as process-wide static fields behind mostly plain
 * get/set properties, so any code can read or replace a value without an instance. A few members
 * add behaviour: NewLevel only rises and reports each rise, EnemyCheckpointIDArr sorts what it is
 * given, FilePath and Filename switch source in the Windows editor, and Autograph supplies
 * placeholder text when empty. Prop ids map to counters both for reads in getCountForPropId and
 * for decrements in CutPropCount. Socket packets are queued by addLinkReadAndWrite and run by
 * checkLinkReadAndWrite, and helper managers are held here, some built at class load and others on
 * first request.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class Player
{
	/// <summary>
	/// Starts at 1, so Sex reads 1 until something assigns it.
	/// </summary>
	static sbyte sex = 1;
	static int gameserver;
	static int level;
	static int header;
	static string pwdkey = null;
	static long userId = 0L;
	static long roleID = 0L;
	static string name = null;
	static string ip;
	static int currentId;
	static string socketIP;
	static string fightKey;
	static int gode;
	static int leave;
	static int diamond;
	static int physical;
	static int glass;
	static int star;
	static int expX2;
	static int clock;
	static int bubble;
	static int puk;
	static int magnifier;
	static int shield;
	static int iphone;
	static int refrigerator;
	static int jinmo;
	static int flowers;
	/// <summary>
	/// Collections initialised here start empty rather than null, so their getters can be
	/// enumerated before anything is assigned.
	/// </summary>
	static Dictionary<int, GoodsMall_Struct> mallMap = new Dictionary<int, GoodsMall_Struct> ();
	static Dictionary<string, string> langerArr = new Dictionary<string, string> ();
	static long enemyid;
	static List<int> playerCheckpointIDArr = new List<int> ();
	static List<UploadFlower_Struct> enemyCheckpointIDArr = new List<UploadFlower_Struct> ();
	static int mallMapSize;
	static bool emailRedDot;
	/// <summary>
	/// Starts true, unlike the other flags, which default to false.
	/// </summary>
	static bool rewardWnd = true;
	static int battletype;
	static int entrystatus;
	static string filePath;
	static List<LinkReadAndWritePacket> linkReadAndWriteArray = new List<LinkReadAndWritePacket> ();
	static DateTime nowTime;
	static string autograph = string.Empty;
	static bool isback;
	static byte[] voiceArrays;
	static bool isback_head;
	static byte[] voice_audio;
	static bool is_back_audoio;
	static int imageNum;
	/// <summary>
	/// Unlike most collections here this map starts null, so LifesMap reads null until it is
	/// assigned.
	/// </summary>
	static Dictionary<string, byte[]> lifesMap;
	static bool ispicturelife;
	static string filename;
	static bool isdel_picture;
	static string roleName;
	static short funumSize;
	static List<Forum_Struct> contentList = new List<Forum_Struct> ();
	static bool isforme;
	static int fabulousCount;
	static short itemCount;
	static short maxRank;
	static bool isHaveEvent;
	static int mapid;
	static int lifeid;
	static int mcheckpoint;
	static int dek;
	/// <summary>
	/// Starts at 1 rather than the default 0.
	/// </summary>
	static int currentss = 1;
	static int totalIntegral;
	static int matchListSize;
	static List<Match_Struct> matchList = new List<Match_Struct> ();
	static int ladderHighestBatterCount;
	static int ladderHighestVictoryCount;
	static int ladderVictoryCount;
	static int allVictoryCount;
	static int newExp = 0;
	/// <summary>
	/// Starts at 1, the same floor the NewLevel getter applies.
	/// </summary>
	static int newLevel = 1;
	static long teamId;
	static long clubId;
	static string clubName;
	static bool isSign;
	static short signSum;
	/// <summary>
	/// These three managers stay null until their get method first runs; the four after androidCode
	/// are built when the class is first used.
	/// </summary>
	static PlayerSelfPointManager playerSelfPointManager = null;
	static PlayerSelfCardManager payerSelfCardManager = null;
	static LadderViewDataManager ladderViewDataManager = null;
	static int giveFlowerNum;
	static int flowerNum;
	static int followType;
	static sbyte firstCharge;
	static bool isXianHua;
	/// <summary>
	/// The one public field, read and written directly with no property.
	/// </summary>
	public static int androidCode = 0;
	static KnapsackManager knapsackManager = new KnapsackManager ();
	static MoneyManager moneyManager = new MoneyManager ();
	static ResourceDownLoader resourceDownLoader = new ResourceDownLoader ();
	static GetUploadManager getUploadManager = new GetUploadManager ();
	static sbyte newOpen = 0;
	/// <summary>
	/// An empty array, not null, so EnemyVoice.Length reads 0 before any assignment.
	/// </summary>
	static byte[] enemyVoice = new byte[0];
	static int enemyLevel;

	public static sbyte Sex
	{
		get{ return sex; }
		set{ sex = value; }
	}

	public static int Gameserver
	{
		get{ return gameserver; }
		set{ gameserver = value; }
	}

	/// <summary>
	/// Separate from NewLevel; nothing in this class keeps the two in step.
	/// </summary>
	public static int Level
	{
		get{ return level; }
		set{ level = value; }
	}

	public static int Header
	{
		get{ return header; }
		set{ header = value; }
	}

	public static string Pwdkey
	{
		get{ return pwdkey; }
		set{ pwdkey = value; }
	}

	public static long UserId
	{
		get{ return userId; }
		set{ userId = value; }
	}

	public static long RoleID
	{
		get{ return roleID; }
		set{ roleID = value; }
	}

	public static string Name
	{
		get{ return name; }
		set{ name = value; }
	}

	public static string Ip
	{
		get{ return ip; }
		set{ ip = value; }
	}

	public static int CurrentId
	{
		get{ return currentId; }
		set{ currentId = value; }
	}

	public static string SocketIP
	{
		get{ return socketIP; }
		set{ socketIP = value; }
	}

	public static string FightKey
	{
		get{ return fightKey; }
		set{ fightKey = value; }
	}

	public static int Gode
	{
		get{ return gode; }
		set{ gode = value; }
	}

	public static int Leave
	{
		get{ return leave; }
		set{ leave = value; }
	}

	public static int Diamond
	{
		get{ return diamond; }
		set{ diamond = value; }
	}

	public static int Physical
	{
		get{ return physical; }
		set{ physical = value; }
	}

	public static int Glass
	{
		get{ return glass; }
		set{ glass = value; }
	}

	public static int Star
	{
		get{ return star; }
		set{ star = value; }
	}

	public static int ExpX2
	{
		get{ return expX2; }
		set{ expX2 = value; }
	}

	public static int Clock
	{
		get{ return clock; }
		set{ clock = value; }
	}

	public static int Bubble
	{
		get{ return bubble; }
		set{ bubble = value; }
	}

	public static int Puk
	{
		get{ return puk; }
		set{ puk = value; }
	}

	public static int Magnifier
	{
		get{ return magnifier; }
		set{ magnifier = value; }
	}

	public static int Shield
	{
		get{ return shield; }
		set{ shield = value; }
	}

	public static int Iphone
	{
		get{ return iphone; }
		set{ iphone = value; }
	}

	public static int Refrigerator
	{
		get{ return refrigerator; }
		set{ refrigerator = value; }
	}

	public static int Jinmo
	{
		get{ return jinmo; }
		set{ jinmo = value; }
	}

	public static int Flowers
	{
		get{ return flowers; }
		set{ flowers = value; }
	}

	public static Dictionary<int, GoodsMall_Struct> MallMap
	{
		get{ return mallMap; }
		set{ mallMap = value; }
	}

	public static Dictionary<string, string> LangerArr
	{
		get{ return langerArr; }
		set{ langerArr = value; }
	}

	public static long EnemyId
	{
		get{ return enemyid; }
		set{ enemyid = value; }
	}

	public static List<int> PlayerCheckpointIDArr
	{
		get{ return playerCheckpointIDArr; }
		set{ playerCheckpointIDArr = value; }
	}

	public static List<UploadFlower_Struct> EnemyCheckpointIDArr
	{
		get{ return enemyCheckpointIDArr; }
		// The setter sorts the list it receives in place by ascending FlowerNum, so the caller's
		// own list is reordered too: FlowerNum values 5, 1, 3 come back as 1, 3, 5. Items added
		// later through the getter are not re-sorted, and assigning null throws when Sort is
		// called.
		set{
			enemyCheckpointIDArr = value;
			enemyCheckpointIDArr.Sort ((x, y) => x.FlowerNum.CompareTo (y.FlowerNum));
		}
	}

	public static int MallMapSize
	{
		get{ return mallMapSize; }
		set{ mallMapSize = value; }
	}

	public static bool EmailRedDot
	{
		get{ return emailRedDot; }
		set{ emailRedDot = value; }
	}

	public static bool RewardWnd
	{
		get{ return rewardWnd; }
		set{ rewardWnd = value; }
	}

	public static int Battletype
	{
		get{ return battletype; }
		set{ battletype = value; }
	}

	public static int Entrystatus
	{
		get{ return entrystatus; }
		set{ entrystatus = value; }
	}

	public static string FilePath
	{
		get{
			// In the Windows editor Global.ImgPath is returned and the stored path is ignored; the
			// setter still stores it for other platforms.
			if (Application.platform == RuntimePlatform.WindowsEditor) {
				return Global.ImgPath;
			}
			return filePath;
		}
		set{ filePath = value; }
	}

	public static void addLinkReadAndWrite (LinkReadAndWritePacket linkReadAndwrite)
	{
		// Locks the list itself, the same object checkLinkReadAndWrite locks, so an append and a
		// removal there never run at once.
		lock (linkReadAndWriteArray) {
			linkReadAndWriteArray.Add (linkReadAndwrite);
		}
	}

	public static void checkLinkReadAndWrite ()
	{
		if (linkReadAndWriteArray.Count < 1) {
			return;
		}
		// Drains the queue in insertion order. Each pass reads index i, runs its socketProcess,
		// removes it and steps i back, so i stays at 0. Count is re-read on every pass, so packets
		// queued while one is processing also run in this call. Reading and removing are each
		// locked, but socketProcess runs outside the lock.
		for (int i = 0; i < linkReadAndWriteArray.Count; i++) {
			LinkReadAndWritePacket packet;
			lock (linkReadAndWriteArray) {
				packet = linkReadAndWriteArray [i];
			}
			packet.socketProcess ();
			lock (linkReadAndWriteArray) {
				linkReadAndWriteArray.RemoveAt (i);
			}
			i--;
		}
	}

	internal static int getCountForPropId (int propId)
	{
		// Ids fall into the groups 1 to 4, 101 to 109 and 201 to 202, each returning the current
		// counter, so 105 returns Bubble. Any other id, including 110, returns 0.
		switch (propId) {
		case 1:
			return Gode;
		case 2:
			return Diamond;
		case 3:
			return Leave;
		case 4:
			return Physical;
		case 101:
			return Glass;
		case 102:
			return Star;
		case 103:
			return ExpX2;
		case 104:
			return Clock;
		case 105:
			return Bubble;
		case 106:
			return Puk;
		case 107:
			return Magnifier;
		case 108:
			return Shield;
		case 201:
			return Iphone;
		case 202:
			return Refrigerator;
		case 109:
			return Jinmo;
		default:
			return 0;
		}
	}

	public static DateTime NowTime
	{
		get{ return nowTime; }
		set{ nowTime = value; }
	}

	public static string Autograph
	{
		get{
			// Only the empty string gives the fixed placeholder text; a null value is not equal to
			// string.Empty and is returned as null.
			if (autograph == string.Empty) {
				return "这个人很懒，所以没有签名！";
			}
			return autograph;
		}
		set{ autograph = value; }
	}

	public static bool Isback
	{
		get{ return isback; }
		set{ isback = value; }
	}

	public static byte[] VoiceArrays
	{
		get{ return voiceArrays; }
		set{ voiceArrays = value; }
	}

	public static bool Isback_head
	{
		get{ return isback_head; }
		set{ isback_head = value; }
	}

	public static byte[] Voice_audio
	{
		get{ return voice_audio; }
		set{ voice_audio = value; }
	}

	public static bool Is_back_audoio
	{
		get{ return is_back_audoio; }
		set{ is_back_audoio = value; }
	}

	public static int ImageNum
	{
		get{ return imageNum; }
		set{ imageNum = value; }
	}

	public static Dictionary<string, byte[]> LifesMap
	{
		get{ return lifesMap; }
		set{ lifesMap = value; }
	}

	public static bool Ispicturelife
	{
		get{ return ispicturelife; }
		set{ ispicturelife = value; }
	}

	public static string Filename
	{
		get{
			// In the Windows editor the name is derived from FilePath through the U helpers, so
			// there it follows Global.ImgPath; elsewhere the stored filename is returned.
			if (Application.platform == RuntimePlatform.WindowsEditor) {
				return U.GetFileName (U.FormatDir (FilePath), true);
			}
			return filename;
		}
		set{ filename = value; }
	}

	public static bool Isdel_picture
	{
		get{ return isdel_picture; }
		set{ isdel_picture = value; }
	}

	public static string RoleName
	{
		get{ return roleName; }
		set{ roleName = value; }
	}

	public static short FunumSize
	{
		get{ return funumSize; }
		set{ funumSize = value; }
	}

	public static List<Forum_Struct> ContentList
	{
		get{ return contentList; }
		set{ contentList = value; }
	}

	public static bool Isforme
	{
		get{ return isforme; }
		set{ isforme = value; }
	}

	public static int FabulousCount
	{
		get{ return fabulousCount; }
		set{ fabulousCount = value; }
	}

	public static short ItemCount
	{
		get{ return itemCount; }
		set{ itemCount = value; }
	}

	public static short MaxRank
	{
		get{ return maxRank; }
		set{ maxRank = value; }
	}

	public static bool IsHaveEvent
	{
		get{ return isHaveEvent; }
		set{ isHaveEvent = value; }
	}

	public static int Mapid
	{
		get{ return mapid; }
		set{ mapid = value; }
	}

	public static int Lifeid
	{
		get{ return lifeid; }
		set{ lifeid = value; }
	}

	public static int Mcheckpoint
	{
		get{ return mcheckpoint; }
		set{ mcheckpoint = value; }
	}

	public static int Dek
	{
		get{ return dek; }
		set{ dek = value; }
	}

	public static int Currentss
	{
		get{ return currentss; }
		set{ currentss = value; }
	}

	public static int TotalIntegral
	{
		get{ return totalIntegral; }
		set{ totalIntegral = value; }
	}

	public static int MatchListSize
	{
		get{ return matchListSize; }
		set{ matchListSize = value; }
	}

	public static List<Match_Struct> MatchList
	{
		get{ return matchList; }
		set{ matchList = value; }
	}

	public static int LadderHighestBatterCount
	{
		get{ return ladderHighestBatterCount; }
		set{ ladderHighestBatterCount = value; }
	}

	public static int LadderHighestVictoryCount
	{
		get{ return ladderHighestVictoryCount; }
		set{ ladderHighestVictoryCount = value; }
	}

	public static int LadderVictoryCount
	{
		get{ return ladderVictoryCount; }
		set{ ladderVictoryCount = value; }
	}

	public static int AllVictoryCount
	{
		get{ return allVictoryCount; }
		set{ allVictoryCount = value; }
	}

	public static string ASSET_BUNDLE_PATH
	{
		// Built again on each read from Application.persistentDataPath, with a trailing '/' so
		// callers can append a file name directly.
		get{ return Application.persistentDataPath + "/"; }
	}

	public static int NewExp
	{
		get{ return newExp; }
		set{ newExp = value; }
	}

	public static int NewLevel
	{
		get{
			// Any stored value below 1 reads as 1.
			if (newLevel < 1) {
				return 1;
			}
			return newLevel;
		}
		set{
			// Only a higher value is stored, so the level never goes down through this setter.
			// With 5 stored, assigning 3 changes nothing and sends no report, while assigning 7
			// stores 7 and passes it to TalkingDataHelper.Instance.UpgradeLevel. OpenLevelManager
			// seeds its tracked level from this value.
			if (value > newLevel) {
				newLevel = value;
				TalkingDataHelper.Instance.UpgradeLevel (newLevel);
			}
		}
	}

	public static long TeamId
	{
		get{ return teamId; }
		set{ teamId = value; }
	}

	public static long ClubId
	{
		get{ return clubId; }
		set{ clubId = value; }
	}

	public static string ClubName
	{
		get{ return clubName; }
		set{ clubName = value; }
	}

	public static bool IsSign
	{
		get{ return isSign; }
		set{ isSign = value; }
	}

	public static short SignSum
	{
		get{ return signSum; }
		set{ signSum = value; }
	}

	public static PlayerSelfPointManager getPlayerSelfPointManager ()
	{
		// Created on the first call and the same instance returned afterwards; the two getters
		// below follow this pattern.
		if (playerSelfPointManager == null) {
			playerSelfPointManager = new PlayerSelfPointManager ();
		}
		return playerSelfPointManager;
	}

	public static PlayerSelfCardManager getPlayerSelfCardManager ()
	{
		if (payerSelfCardManager == null) {
			payerSelfCardManager = new PlayerSelfCardManager ();
		}
		return payerSelfCardManager;
	}

	public static LadderViewDataManager getLadderViewManager ()
	{
		if (ladderViewDataManager == null) {
			ladderViewDataManager = new LadderViewDataManager ();
		}
		return ladderViewDataManager;
	}

	public static int GiveFlowerNum
	{
		get{ return giveFlowerNum; }
		set{ giveFlowerNum = value; }
	}

	public static int FlowerNum
	{
		get{ return flowerNum; }
		set{ flowerNum = value; }
	}

	public static int FollowType
	{
		get{ return followType; }
		set{ followType = value; }
	}

	public static sbyte FirstCharge
	{
		get{ return firstCharge; }
		set{ firstCharge = value; }
	}

	public static bool IsXianHua
	{
		get{ return isXianHua; }
		set{ isXianHua = value; }
	}

	internal static void CutPropCount (int itemId, int count)
	{
		// Subtracts count from the counter chosen by itemId, using the same ids as
		// getCountForPropId plus 110, which also reduces Star. Unknown ids change nothing. Nothing
		// bounds the result, so Gode 3 minus 5 leaves -2, and a negative count adds to the
		// counter.
		try {
			switch (itemId) {
			case 1:
				Gode -= count;
				break;
			case 2:
				Diamond -= count;
				break;
			case 3:
				Leave -= count;
				break;
			case 4:
				Physical -= count;
				break;
			case 101:
				Glass -= count;
				break;
			case 102:
				Star -= count;
				break;
			case 103:
				ExpX2 -= count;
				break;
			case 104:
				Clock -= count;
				break;
			case 105:
				Bubble -= count;
				break;
			case 106:
				Puk -= count;
				break;
			case 107:
				Magnifier -= count;
				break;
			case 108:
				Shield -= count;
				break;
			case 201:
				Iphone -= count;
				break;
			case 202:
				Refrigerator -= count;
				break;
			case 109:
				Jinmo -= count;
				break;
			case 110:
				Star -= count;
				break;
			}
		} catch (Exception ex) {
			Log4NetUitl.unityLogError ("==ex.Message===" + ex.Message, null);
			// The message is logged, then the bare throw rethrows the same exception with its
			// original stack trace.
			throw;
		}
	}

	public static KnapsackManager GetKanpsackManager ()
	{
		// Returns the instance built at class load; no code here reassigns these four fields, so
		// each getter returns the same object every time.
		return knapsackManager;
	}

	public static MoneyManager GetMoneyManager ()
	{
		return moneyManager;
	}

	public static ResourceDownLoader GetResourceDownLoader ()
	{
		return resourceDownLoader;
	}

	public static GetUploadManager GetGetUploadManager ()
	{
		return getUploadManager;
	}

	public static sbyte NewOpen
	{
		get{ return newOpen; }
		set{ newOpen = value; }
	}

	public static byte[] EnemyVoice
	{
		get{ return enemyVoice; }
		set{ enemyVoice = value; }
	}

	public static int EnemyLevel
	{
		get{ return enemyLevel; }
		set{ enemyLevel = value; }
	}
}
