/*
 * Defines NewL rows keyed by ID, with fields such as CurWnd, Steps, VoicePrompt, DirectControl and
 * Animation, and NewLManager, which serves them under the table name NewL.
 */
using ProtoBuf;
[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class NewL : ITableItem {
		public int ID;
		public string Desc;
        public string CurWnd;
		public int Counts;
		public int Steps;
		public int Local;
		public string VoicePrompt;
		public string DirectControl;
		public string Animation;
        public int Time;

    public int Key() {
		return ID;
        }
    }

public class NewLManager : TableManager<NewL, NewLManager>
{
    public NewLManager()
        : base()
    { }

    public override string TableName()
    {
        return "NewL";
         }
     }
