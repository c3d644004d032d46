/// <summary>
/// Reads one boolean from the reply, logs it, and shows an alpha-styled message box with a success
/// text when it is true and a failure text when it is false.
/// </summary>
public class SetCommonPointSTOC : LinkReadAndWritePacket {
		
		private bool isDown;
		public SetCommonPointSTOC (int code,byte[] readData) :base(code,readData){
		}
		 public override void process() {
			isDown=readBoolean();
			logic();
		}
		private void logic() {
			Log4NetUitl.unityLog(isDown+"ddd");
			if(isDown){
				Window<MessageBoxWnd>.Instance.Show("添加成功",MessageBoxWnd.StyleExt.Alpha);
			}else{
				Window<MessageBoxWnd>.Instance.Show("添加失败",MessageBoxWnd.StyleExt.Alpha);
			}
		}
}
