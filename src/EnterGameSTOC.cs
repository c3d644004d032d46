/*
 * Handles the enter-game reply: process reads the role's profile, currencies, sign-in state, guide
 * data and server addresses in a fixed order, then logic copies them into the static Player and
 * Global state and starts follow-up work such as level setup, the novice guide and push
 * registration.
 */
using System;
using UnityEngine;


public class EnterGameSTOC : LinkReadAndWritePacket
{
    //登录游戏

    /**
     * 角色主键
     */
    private long roleId;
    /**
     * 角色名字
     */
    private String name;
    /**
     * 头部id
     */
    private int header;
    /**
     * 性别1.男2.女
     */
    private sbyte sex;
    /**
     * 角色金钱
     */
    private long money;
    /**
     * 角色金币
     */
    private int gold;
    /**
     * 角色礼券
     */
    private int leaf;
    /**
     * 服务端当前时间（long）
     */
    private long time;
    /**
     * 角色体力
     */
    private int energy;
    /**
     * 当前角色经验
     */
    private int exp;
    /**
     * 当前角色升级的exp
     */
    private int newExp;
    /**
     * 当前角色等级
     */
    private int newLevel;
    /**
     * 战队id
     */
    private long gangId;

    /**
     * 新手信息 id;id;id;属性1#属性2#属性3
     */
    private string guideNovice;
    public  short signSum;
    public  bool isSign;
    private sbyte localizationType;

    private sbyte FirstCharge;
    /**
    * 恭喜领取鲜花成功
    */
    private int flowerNum;
    /**
    * 恭喜购买spacket成功 组图个数
    */
    private int atlasNum;
    /**
    * 恭喜购买spacket成功 美女数
    */
    private int straightNum;
    /**
     * Tomcat URL IP
     */
    private String tomcatUrlIp;
    /**
    * Tomcat URL PORT
    */
    private String tomcatUrlPort;
    /**
     *  FTP URL IP
     */
    private String ftpUrlIp;
    /**
     * FTP URL Port
     */
    private String ftpUrlPort;
    /**
     * FTP 账户
     */
    private String ftpUser;
    /**
     * FTP 密码
     */
    private String ftpPS;

    public EnterGameSTOC(int code, byte[] readData) : 
            base(code, readData)
    {
        
    }
    /// <summary>
    /// Each read must match the server's field order; skipping or reordering one shifts every field
    /// after it.
    /// </summary>
    public override void process()
    {
        roleId = readLong();
        name = readUTF();
        header = readInt();
        sex = readByte();
        money = readLong();
        gold = readInt();
        leaf = readInt();
        time = readLong();
        energy = readInt();
        exp = readInt();
        newExp = readInt();
        newLevel = readInt();
        gangId = readLong();
        signSum = readShort();
        isSign = readBoolean();
        guideNovice = readUTF();
        localizationType = readByte();
        FirstCharge = readByte();
        flowerNum = readInt();
        atlasNum = readInt();
        straightNum = readInt();
        tomcatUrlIp = readUTF();
        tomcatUrlPort = readUTF();
        ftpUrlIp = readUTF();
        ftpUrlPort = readUTF();
        ftpUser = readUTF();
        ftpPS = readUTF();
        // logic runs before the debug log, so the log line is reached only if applying the state
        // did not throw.
        logic();
        Log4NetUitl.Logs(LevelLog.Debug,"start====");

    }

    public void logic()
    {
        // Fields map onto Player properties under different names, e.g. gold goes to Diamond and
        // leaf goes to Leave.
        Player.RoleID = roleId;
        Player.Sex = sex;
        Player.Diamond = gold;
        Player.Leave = leaf;
        // money is narrowed to int here, so values beyond the int range wrap; RefreshCount below
        // still receives the full long.
        Player.Gode = (int)money;
        Player.Physical = energy;
        Player.Name = name;
        Player.Header = header;
        // time is a long from the server, converted by U.ConvertIntDateTime.
        Player.NowTime = U.ConvertIntDateTime(time);
        Player.NewExp = newExp;
        Player.NewLevel = newLevel;
        Player.TeamId = gangId;
        Player.TotalIntegral = exp;//总积分=exp

        // The counts read as atlasNum and straightNum fill the two ladder fields.
        Player.LadderHighestBatterCount = atlasNum;
        Player.LadderHighestVictoryCount = straightNum;

        Global.tomcatUrlIp = tomcatUrlIp;
        Global.tomcatUrlPort = tomcatUrlPort;
        Global.ftpUrlIp = ftpUrlIp;
        Global.ftpUrlPort = ftpUrlPort;
        Global.FtpUser = ftpUser;
        Global.FtpPwd = ftpPS;
        //更新Exp  等级
        AbsBehaviour<GradeManager>.Instance.setLevelAndExp(exp);
        //请求新手引导
        Singleton<GuideManager>.Instance.getGuideNoviceSTOC(guideNovice);

        Player.SignSum = signSum;
        Player.IsSign = isSign;

        // The login window is flagged and the game state is set to 1 only after the player and
        // global fields above are filled.
        if (Window<GameLoginWnd>.Exist) Window<GameLoginWnd>.Instance.isLogin = true;
        Global.GameState = 1;
        GooglePushManager.SendPushIDToServer();
        GooglePushManager.GoogleSignIn();
        Log4NetUitl.Logs(LevelLog.Debug, localizationType + "||||" + Global.localizationType);
        // A server localization byte that differs from Global.localizationType triggers
        // SendMultilingualTypes; equal values send nothing.
        if (localizationType != Global.localizationType)
        {
            LocalizationUtil.SendMultilingualTypes();
        }
        Player.FirstCharge = FirstCharge;
        // RefreshCount receives money, gold and leaf as read, after Player.FirstCharge is set.
        Player.GetMoneyManager().RefreshCount(money, gold, leaf);
        

    }
}
