/*
 * Drives one row of an upload ranking list. Awake looks up the row's child widgets by name and
 * wires the add button and the portrait to click handlers. updateUI writes the rank, its color and
 * medal, the name and the header id. SetPhoto picks a default portrait and fills the ID and upload
 * labels. The click handlers and RankPhoto later parse those label texts back, so both fill
 * methods must run first. RankPhoto swaps in a downloaded portrait once headerArrays is set.
 */
using UnityEngine;

public class RankMessageUI : MonoBehaviour
{
	public bool istrue;

	public GameObject mTypeSprite;
	public GameObject mBtnPersonageMessage;
	public GameObject mMedal;
	public UITexture mHeadPortrait;
	public GameObject mNameLabel;
	public GameObject mBtnAdd;
	public GameObject mNumberLabel;
	public GameObject mRankingLable;
	public GameObject mPersonageMessageUI;
	public string mIntegralRank;
	public UISprite mIntegralShow;
	public UILabel PlayID;
	public int headerLentch= 0;
	public byte[] headerArrays;
	public string personageName;

	public UILabel mHandle;

	private UILabel mUploadLabel;
	private GameObject mUploadRankLabel;

	private string url = string.Empty;
	void Awake()
	{
		url = Player.Ip;

		// Each child must exist under exactly these names; FindChild returns null for a missing
		// one, and the following GetComponent or gameObject access then throws.
		PlayID = transform.FindChild("ID").GetComponent<UILabel>();
		mBtnAdd = transform.FindChild("BtnAdd").gameObject;
		mTypeSprite = transform.FindChild("TypeSprite").gameObject;
		mTypeSprite.SetActive(false);
		mRankingLable = transform.FindChild("RankingLabel").gameObject;
		mMedal = transform.FindChild("Medal").gameObject;
		mHeadPortrait = transform.FindChild("HeadPortrait").GetComponent<UITexture>();
		mNameLabel = transform.FindChild("NameLabel").gameObject;
		mNumberLabel = transform.FindChild("NumberLabel").gameObject;
		mNumberLabel.SetActive(false);
		mHandle = transform.FindChild("Handle").GetComponent<UILabel>();

		mUploadRankLabel = transform.FindChild("UploadRankLabel").gameObject;
		mUploadRankLabel.SetActive(true);

		mUploadLabel = mUploadRankLabel.transform.FindChild("UploadLabel").GetComponent<UILabel>();

		BtnInit();
	}
	
	private void BtnInit()
	{
		UIEventListener.Get(mBtnAdd).onClick = BtnAddClick;
		UIEventListener.Get(mHeadPortrait.gameObject).onClick = OpenSeeUIClick;
	}

	private void OpenSeeUIClick(GameObject go)
	{
		// The ID comes from the "ID" label under the portrait's parent, so the portrait must be a
		// direct child of the row and that label must already hold a number.
		long openID = long.Parse(go.transform.parent.FindChild("ID").GetComponent<UILabel>().text);
		
		// Clicking your own portrait shows a message and sends no request.
		if (openID == Player.RoleID)
		{
			Window<MessageBoxWnd>.Instance.Show("您不能查看自己", MessageBoxWnd.StyleExt.Alpha);
			return;
		}

		GetPlayerInfoByIdCTOS mBtnAddCTOS = new GetPlayerInfoByIdCTOS(openID);
		LinkWriteOnlyPacket.writePacket(Player.Ip, mBtnAddCTOS.getWriteData());
	}
	
	private void BtnAddClick(GameObject go)
	{
		AbsBehaviour<PublicMethod>.Instance.type_active = 2;
		// long.Parse and sbyte.Parse need the labels that SetPhoto and updateUI fill. If they hold
		// text that is not a number, they throw.
		User.Select_reiend_id = long.Parse(PlayID.text);
		User.Handle = sbyte.Parse(mHandle.text);
		User.Friend_name = mNameLabel.GetComponent<UILabel>().text;

		Log4NetUitl.unityLog(User.Select_reiend_id+"选择ID",null);

		// The ranking window is hidden, and SeePersonalWnd is opened only when it does not exist
		// yet, so repeated clicks do not reopen it.
		if (User.Select_reiend_id != Player.RoleID) 
		{
			Window<UploadRankingWnd>.Instance.Hide();
			if (!Window<SeePersonalWnd>.Exist)
			{
				Window<SeePersonalWnd>.Instance.Open();
			}
		}
		else
		{
			Window<MessageBoxWnd>.Instance.Show("您不能查看自己", MessageBoxWnd.Style.OK);
		}
	}
	
	public void updateUI(int rank, UploadRankingData_Struct rankingData)
	{
		// Ranks 1 to 3 share a brown color and each gets its own medal sprite; every other rank,
		// including 0 or a negative value, gets blue and a shared medal.
		if (rank == 1)
		{
			mRankingLable.GetComponent<UILabel>().text = rank.ToString();
			mRankingLable.GetComponent<UILabel>().color = new Color(184.0f / 255.0f, 84.0f / 255.0f, 10.0f / 255.0f);
			mMedal.GetComponent<UISprite>().spriteName = "xianhua_03";
		}
		else if (rank == 2)
		{
			mRankingLable.GetComponent<UILabel>().text = rank.ToString();
			mRankingLable.GetComponent<UILabel>().color = new Color(184.0f / 255.0f, 84.0f / 255.0f, 10.0f / 255.0f);
			mMedal.GetComponent<UISprite>().spriteName = "xianhua_04";
		}
		else if (rank == 3)
		{
			mRankingLable.GetComponent<UILabel>().text = rank.ToString();
			mRankingLable.GetComponent<UILabel>().color = new Color(184.0f / 255.0f, 84.0f / 255.0f, 10.0f / 255.0f);
			mMedal.GetComponent<UISprite>().spriteName = "xianhua_05";
		}
		else
		{
			mRankingLable.GetComponent<UILabel>().text = rank.ToString();
			mRankingLable.GetComponent<UILabel>().color = new Color(16.0f / 255.0f, 83.0f / 255.0f, 169.0f / 255.0f);
			mMedal.GetComponent<UISprite>().spriteName = "paihangbang_01";
		}
		
		mNameLabel.GetComponent<UILabel>().text = rankingData.Name;
		// Kept as text so BtnAddClick and RankPhoto can parse it as sbyte; a value outside -128 to
		// 127 makes those parses throw.
		mHandle.text = rankingData.HeaderId.ToString();
	}

	public void SetPhoto(UploadRankingData_Struct rankingData)
	{
		// Header id 1 selects one default portrait and any other id selects the second; RankPhoto
		// repeats this rule.
		if (rankingData.HeaderId == 1)
		{
			Texture2D tex = Resources.Load("window_xinzhu_32", typeof(Texture2D)) as Texture2D;
			mHeadPortrait.mainTexture = tex;
		}
		else
		{
			Texture2D tex = Resources.Load("window_xinzhu_31", typeof(Texture2D)) as Texture2D;
			mHeadPortrait.mainTexture = tex;
		}
			
		mUploadLabel.text = rankingData.Role_victoryCount+"s";
		PlayID.text = rankingData.RoleId.ToString();
	}

	public void RankPhoto()
	{
		// An empty array falls back to the default portrait chosen from mHandle, so updateUI must
		// have run before this.
		if (headerArrays.Length!=0)
		{
			
			// LoadImage resizes the texture to the decoded image, so 120 by 128 is only the
			// starting size.
			Texture2D tex = new Texture2D(120, 128, TextureFormat.RGB24, false);
			tex.LoadImage(headerArrays);
			mHeadPortrait.mainTexture = tex;
		}
		else  
		{
			if (sbyte.Parse(mHandle.text) == 1)
			{
				Texture2D tex = Resources.Load("window_xinzhu_32", typeof(Texture2D)) as Texture2D;
				mHeadPortrait.mainTexture = tex;
			}
			else
			{
				Texture2D tex = Resources.Load("window_xinzhu_31", typeof(Texture2D)) as Texture2D;
				mHeadPortrait.mainTexture = tex;
			}
		}
	}
}
