namespace Assets.Script.IO.Event
{
    /// <summary>
    /// Holds the event name strings and a single shared dispatcher.
    /// </summary>
    public class EventManager
    {
		/// <summary>
		/// 删除好友是到选好友界面事件
		/// </summary>
        public static string DeletFriedEvent = "deletFriedEvent";
		/// <summary>
		/// This has the same string as DeletFriedEvent, so dispatching either one reaches the same
		/// listener.
		/// </summary>
		public static string DeletFssssriedEvent = "deletFriedEvent";
		/// <summary>
		/// 删除记录
		/// </summary>
		public static string DeletRecordEvent = "deletRecordEvent";
		
		/// <summary>
		/// 上传添加背景
		/// </summary>
		public static string MyUploadAdd = "myUploadAdd";
		/// <summary>
		/// 下载完比赛数据
		/// </summary>
		public static string MyUploadDate = "myUploadDate";
		/// <summary>
		/// 下载图片完成
		/// </summary>
		public static string MyUploadTexture = "myUploadTexture";
		/// <summary>
		/// 刷新分享邮件点
		/// </summary>
		public static string MyUploadPoint = "myUploadPoint";
		
		/// <summary>
		/// 先把自己创建一个
		/// </summary>
        private static EventDispatch _ins;

        /// <summary>
        /// The dispatcher is created on first use. There is no lock, so this relies on being
        /// reached from one thread.
        /// </summary>
        public static EventDispatch Ins 
        {
            get
            {
                if (_ins == null)
                {
                    _ins = new EventDispatch();
                }

                return _ins;
            }
        }
    }
}
