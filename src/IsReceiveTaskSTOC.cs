/*
 * Reads four booleans and a match id byte, in the order shown, and always copies the flower flag
 * to Player. If GameStartWnd is open, it refreshes the task, achievement and email markers. It
 * then prompts to open the ladder window when the match id is not -1, or DailyTaskWnd when a task
 * is receivable.
 */
using UnityEngine;
using Assets.Script.Common;
using Assets.Script;
public class IsReceiveTaskSTOC : LinkReadAndWritePacket
{
	private bool isReceiveTask;
	private bool isReceiveChengjiu;
	private sbyte matchId;
	private bool EmailRedDot;
	private bool XianHua;
	/// <summary>
	/// This flag is static, so it is shared by every instance and callback. Both prompts set it to
	/// 1, and their cancel handlers open SignWnd only when it is 2, resetting it to 1 afterwards.
	/// </summary>
	public static byte type;

	public IsReceiveTaskSTOC (int code, byte[] readData) : base(code, readData) { }
	
	public override void process()
	{
		isReceiveTask = readBoolean();
		isReceiveChengjiu = readBoolean();
		matchId = readByte();
		EmailRedDot = readBoolean();
		XianHua = readBoolean();
		logic();
	}
	
	private void logic()
	{
		Player.IsXianHua = XianHua;
		if(Window<GameStartWnd>.Exist)
		{
			Window<GameStartWnd>.Instance.dailyTaskRed(isReceiveTask);
			Window<GameStartWnd>.Instance.IsAchievement = isReceiveChengjiu;
			Window<GameStartWnd>.Instance.AchievementRed();
			// Player.EmailRedDot is updated only while GameStartWnd is open, and it is set before
			// Emailreddot is called.
			Player.EmailRedDot=EmailRedDot;
			Window<GameStartWnd>.Instance.Emailreddot();
			if(matchId != -1)
			{
				type = 1;
				// The match id looks up the activity name in DungeonManager to build the prompt
				// text.
				Window<MessageBoxWnd>.Instance.Show(string.Format("{0}正在开启，快去报名吧！",
				                                                  Singleton<DungeonManager>.Instance.GetItem(matchId).Activity));
				Window<MessageBoxWnd>.Instance.OnClickedOk = delegate(GameObject go) {
					if(!Window<LadderPrepositionWnd>.Exist)
					{
						if(Window<GameStartWnd>.Exist)
							Window<GameStartWnd>.Instance.Hide();
						Window<LadderPrepositionWnd>.Instance.Open();
						// The handler reads this packet's matchId when clicked. If signUpLadder
						// returns true, it also calls singleClick.
						if(Singleton<LadderDataManager>.Instance.signUpLadder(matchId))
							Window<LadderPrepositionWnd>.Instance.singleClick();
					}
				};
				Window<MessageBoxWnd>.Instance.OnClickedCancle = (delegate(GameObject go){
					if(type == 2 && !Window<SignWnd>.Exist)
					{
						Window<SignWnd>.Instance.Open();
						type = 1;
					}
				});
				
			}
			else if(matchId == -1 && isReceiveTask)
			{
				type = 1;
				Window<MessageBoxWnd>.Instance.Show("当前有可领取的任务，是否前往？");
				Window<MessageBoxWnd>.Instance.OnClickedOk = delegate(GameObject go) {
					if(!Window<DailyTaskWnd>.Exist)
					{
						if(Window<GameStartWnd>.Exist)
							Window<GameStartWnd>.Instance.Hide();
						Window<DailyTaskWnd>.Instance.Open();
					}
				};
				Window<MessageBoxWnd>.Instance.OnClickedCancle = (delegate(GameObject go){
					if(type == 2 && !Window<SignWnd>.Exist)
					{
						Window<SignWnd>.Instance.Open();
						type = 1;
					}
				});
			}
		}
	}
}
