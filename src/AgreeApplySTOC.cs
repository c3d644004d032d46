	/// <summary>
	/// Reads a success flag, then one member record through GangRole_Struct.toRead. The record is
	/// parsed whatever the flag says, but it reaches TeamManager.AgreeApply only on success.
	/// </summary>
	public class AgreeApplySTOC : LinkReadAndWritePacket
	{
		private bool isSuccess;
		private GangRole_Struct gangRole;
		public AgreeApplySTOC(int code, byte[] readData):base(code,readData)
		{
		}

		public override void process()
		{
			isSuccess = readBoolean ();
			gangRole = new GangRole_Struct ();
			gangRole.toRead(this);
			logic();
		}

		private void logic()
		{
			if (isSuccess) 
			{
				Singleton<TeamManager>.Instance.AgreeApply (gangRole);
			}
		}
			
	}
