/*
 * Holds one process-wide copy of the current player's data and of a viewed player's data, since
 * every field and property is static and there is no instance state. Code elsewhere writes and
 * reads these values directly through the static properties. Each size or count is stored apart
 * from the collection or array it sits beside, so assigning one never changes the other. The only
 * logic is in Autographnew, which substitutes a placeholder when the stored text is empty.
 */
using System.Collections.Generic;

/// <summary>
/// 玩家的信息
/// </summary>
public class User
{
    #region 新属性
    /// <summary>
    /// Static, so one value is shared by every caller; a new assignment replaces it for all
    /// readers.
    /// </summary>
    private static string friend_name;//留言关系的对象

    /// <summary>
    /// 新的属性
    /// </summary>
     public static string Friend_name
    {
        get { return User.friend_name; }
        set { User.friend_name = value; }
    }

    /// <summary>
    /// Backing value for Select_reiend_id; zero until it is first assigned.
    /// </summary>
    private static long select_reiend_id;//留言条件中ID

    public static long Select_reiend_id
    {
        //获取或赋值
        get { return User.select_reiend_id; }
        set { User.select_reiend_id = value; }
    }

    #endregion


    private static string attackname;//对话框被访的玩家名称

    public static string Attackname
    {
        get { return attackname; }
        set { attackname = value; }
    }
    
    private static long roleId;

    public static long RoleId
    {
        get { return roleId; }
        set { roleId = value; }
    }

    /// <summary>
    /// 被查看玩家的社团
    /// </summary>
    public static long ClubId { get; set; }

    public static string ClubName { get; set; }

  
    private static string autograph;

    /// <summary>
    /// Kept apart from voiceRedis; setting VoiceRedis does not update this size, and the reverse is
    /// also true.
    /// </summary>
    private static int voiceRedisSize;

    private static byte[] voiceRedis;

    public static byte[] VoiceRedis
    {
        get { return User.voiceRedis; }
        set { User.voiceRedis = value; }
    }
  

    public static string Autograph
    {
        get{ return autograph; }
        set{ autograph = value;}
    }

    public static int VoiceRedisSize
    {
        get { return voiceRedisSize; }
        set { voiceRedisSize = value; }
    }

    private static int forumMapSize;

    public static int ForumMapSize
    {
        get { return User.forumMapSize; }
        set { User.forumMapSize = value; }
    }

    /// <summary>
    /// Starts as an empty list, so reading ForumMap before any assignment gives zero items rather
    /// than null. The setter accepts any list, null included, and replaces this shared instance for
    /// every caller.
    /// </summary>
    private static List<Forum_Struct> forumMap = new List<Forum_Struct>();

    public static List<Forum_Struct> ForumMap
    {
        get { return forumMap; }
        set { forumMap = value; }
    }

    private static int photoMapSize;

    public static int PhotoMapSize
    {
        get { return photoMapSize; }
        set { photoMapSize = value; }
    }

    /// <summary>
    /// Keyed by string; Dictionary.Add throws on a duplicate key, while the indexer overwrites the
    /// existing entry.
    /// </summary>
    private static Dictionary<string, byte[]> photoMap = new Dictionary<string, byte[]>();

    public static Dictionary<string, byte[]> PhotoMap
    {
        get { return photoMap; }
        set { photoMap = value; }
    }

    private static int matchListSize;

    public static int MatchListSize
    {
        get { return User.matchListSize; }
        set { User.matchListSize = value; }
    }

    private static List<Match_Struct> matchList = new List<Match_Struct>();

    public static List<Match_Struct> MatchList
    {
        get { return User.matchList; }
        set { User.matchList = value; }
    }


    /// <summary>
    /// A short holds -32768 to 32767, so an int count must be cast before assignment and larger
    /// values wrap.
    /// </summary>
    private static short matchCount;

    public static short MatchCount
    {
        get { return User.matchCount; }
        set { User.matchCount = value; }
    }

    private static int fabulousCount;

    public static int FabulousCount
    {
        get { return User.fabulousCount; }
        set { User.fabulousCount = value; }
    }

    
    
    /// <summary>
    /// These counters are also short, with the same range limit as matchCount.
    /// </summary>
    private static short itemCount;
    private static short friendCount;
    private static short maxRanking;
    private static int gamelogincode;
    private static int exp;

    private static int mcheckpoint;
    private static int dekaronCount;

    public static int DekaronCount
    {
        get { return User.dekaronCount; }
        set { User.dekaronCount = value; }
    }

    private static int photofeiendsize;

    public static int Photofeiendsize
    {
        get { return User.photofeiendsize; }
        set { User.photofeiendsize = value; }
    }

    private static byte[] photofriend;

    public static byte[] Photofriend
    {
        get { return User.photofriend; }
        set { User.photofriend = value; }
    }

    public static short ItemCount
    {
        get { return User.itemCount; }
        set { User.itemCount = value; }
    }

    public static short FriendCount
    {
        get { return User.friendCount; }
        set { User.friendCount = value; }
    }

    public static short MaxRanking
    {
        get { return User.maxRanking; }
        set { User.maxRanking = value; }
    }

    public static int Gamelogincode
    {
        get { return User.gamelogincode; }
        set { User.gamelogincode = value; }
    }

    public static int Exp
    {
        get { return User.exp; }
        set { User.exp = value; }
    }

      public static int Mcheckpoint
    {
        get { return User.mcheckpoint; }
        set { User.mcheckpoint = value; }
    }
    public static string Autographnew {
        get
        {
            // Only an exact empty string selects the placeholder. For example, after the setter
            // stores "", the getter returns the placeholder; after it stores null, the getter
            // returns null.
            if (autographnew == string.Empty)
            {
                return "这个人很懒，所以没有签名！";
            }
            return User.autographnew;
        }
        set
        {
            User.autographnew = value; ;
        }
    }

    /// <summary>
    /// Starts empty, so the getter returns the placeholder until a non-empty value is set.
    /// </summary>
    private static string autographnew=string.Empty;

    /// <summary>
    /// sbyte limits Handle to -128 through 127.
    /// </summary>
    private static sbyte handle;

    public static sbyte Handle
    {
        get { return handle; }
        set { handle = value; }
    }

	/// <summary>
	///自定义关卡id
	/// </summary>
	private static int checkPointID;

	/// <summary>
	/// Stored separately from Mcheckpoint; changing one int leaves the other as it was.
	/// </summary>
	public static int CheckPointID {
		get {
			return checkPointID;
		}

		set {
			checkPointID = value;
		}
	}
}
