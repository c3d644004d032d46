/*
 * Binds one mail row's labels and delete button by child name, and Init must run before any of the
 * fields are used. Clicking delete parses the mail id from the hidden ID label under the button
 * and sends an EmailCTOS request with code 2 to Player.Ip.
 */
using UnityEngine;

public class EmailMessageWnd: MonoBehaviour {
   
    public UILabel mName;
    public UILabel ID;
    public UILabel mRi;
    public UILabel mShi;
    public UILabel mFen;
    public UILabel mNum;
    public UILabel mIconName;
    public UILabel mRedeemCode;
    public GameObject mDelBtn;

	// Use this for initialization
    public void Init() {
        mName = transform.Find("Name").GetComponent<UILabel>();
        mRi = transform.Find("Ri").GetComponent<UILabel>();
        mShi = transform.Find("Shi").GetComponent<UILabel>();
        mFen = transform.Find("Fen").GetComponent<UILabel>();
        mNum = transform.Find("Num").GetComponent<UILabel>();
        mIconName = transform.Find("IconName").GetComponent<UILabel>();
        mRedeemCode = transform.Find("Redeemcode").GetComponent<UILabel>();
        mDelBtn = transform.Find("DelBtn").gameObject;
        ID = mDelBtn.transform.FindChild("ID").GetComponent<UILabel>();
        UIEventListener.Get(mDelBtn).onClick = mDelBtnClick;
    }

    private void mDelBtnClick(GameObject go) {
        // long.Parse throws if the ID label is empty or not a number, so whatever fills the row
        // must set it before the button is clicked.
        long id = long.Parse(go.transform.FindChild("ID").GetComponent<UILabel>().text);
        EmailCTOS email = new EmailCTOS(2, id);
        LinkWriteOnlyPacket.writePacket(Player.Ip,email.getWriteData());
    }
}
