/*
 * Tracks completed tutorial guide keys in memory and syncs them with the server as one
 * '#'-terminated string. Local completions go through setGuide, which records a key once and
 * uploads the whole list. Server replies are parsed by getGuideNoviceSTOC, which feeds each key
 * back through setGuide without re-uploading. The initial request is sent only while the list is
 * still empty.
 */
using System.Collections.Generic;
using log4net;

public class GuideManager : Singleton<GuideManager>
{
    private string novice;
    private List<string> guideList = new List<string>();
    //设置引导
    public void setGuide(string guide, bool isServer = false)
    {
        if (getGuide(guide))
        {
            guideList.Add(guide);
        }
        else {
        }
        if (!isServer) { updateGuideNoviceCTOS(); }
    }
    //判断引导是否已经完成
    public bool getGuide(string guide) {
        // Returns true when the key is absent from the list, so setGuide adds only keys not yet
        // recorded.
        return guideList.Find(str => { return str == guide; }) == null;
    }
    //读取数据
    public void getGuideNoviceCTOS() {
        if (guideList == null || guideList.Count <= 0)
        {
            GetGuideNoviceCTOS packet = new GetGuideNoviceCTOS();
            LinkWriteOnlyPacket.writePacket(Player.Ip, packet.getWriteData());
        }
        else {
        }
    }
    //读取数据返回
    public void getGuideNoviceSTOC(string novice)
    {
        if (novice.Contains("#"))
        {
            string[] noviceArr = novice.Split('#');
            // The last split element is skipped because the string ends with '#', e.g. "a#b#"
            // splits into a, b and an empty entry; a reply with no '#' adds nothing.
            for (int i = 0; i < noviceArr.Length-1; i++) {
                setGuide(noviceArr[i],true);
            }
        }
    }
    //更新数据
    public void updateGuideNoviceCTOS() {
        novice = string.Empty;
        for (int i = 0; i < guideList.Count; i++) {
            novice += guideList[i] + "#";
        }
        UpdateGuideNoviceCTOS packet = new UpdateGuideNoviceCTOS(novice);
        LinkWriteOnlyPacket.writePacket(Player.Ip, packet.getWriteData());
    }
}
