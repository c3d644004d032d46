/*
 * Shows download progress: Start asks the shared download manager to fetch a newline-separated
 * list of archives. Each frame, Update reads the loader's file or byte counters and turns their
 * ratio into the slider value and runAnim's x offset.
 */
using UnityEngine;

public class DownProgressView : MonoBehaviour {

    /// <summary>
    /// True polls file counts, false polls byte counts.
    /// </summary>
    public bool isFileLength = true;
    public UISlider progressSlider;
    public Transform runAnim;

    private float progressWidth ;
    private float runAnimPosY;
    int fileLength ;
    int fileAllLength ;
    long byteLength;
    long byteAllLength ;

    void Start () {
        Debug.Log("开始");
        CalculateWidth();

        GlobalInstance.GetResourceDownManager().DownAllResource("Table_0921_01.zip\nTable_0921.zip\nTable.zip");
    }

    void CalculateWidth(){
        if(progressSlider == null){
            return ;
        }
        progressWidth = progressSlider.backgroundWidget.width;
        runAnimPosY = runAnim.localPosition.y;
    }

    void Update () {
        if(progressSlider == null){
            return ;
        }
        if(isFileLength){
            UpdateFileLength();
        } else {
            UpdateByteLength();
        }
    }

    void UpdateFileLength(){
        fileLength = GlobalInstance.GetResourceDownManager().GetDownLoader().downFileCount;
        fileAllLength = GlobalInstance.GetResourceDownManager().GetDownLoader().fileAllLength;
        // A total below 1 means nothing is known yet, and returning here avoids dividing by zero.
        if(fileAllLength < 1){
            return ;
        }
        // Example: 3 of 12 files gives 0.25, so with a 400-wide background the marker moves to x =
        // 100 and keeps the Y captured at Start.
        float f = (float) fileLength / (float) fileAllLength;

        progressSlider.value = f;
        runAnim.localPosition = new Vector3(f * progressWidth,runAnimPosY);
    }

    void UpdateByteLength(){
        byteLength = GlobalInstance.GetResourceDownManager().GetDownLoader().byteLength;
        byteAllLength = GlobalInstance.GetResourceDownManager().GetDownLoader().byteAllLength;
        if(byteAllLength < 1){
            return ;
        }
        float f = (float) byteLength / (float) byteAllLength;

        progressSlider.value = f;
        runAnim.localPosition = new Vector3(f * progressWidth,runAnimPosY);
    }

	void OnApplicationQuit () {
        GlobalInstance.GetResourceDownManager().OnClose();
    }

}
