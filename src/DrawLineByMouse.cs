/*
 * Records mouse-drawn strokes and draws them as GL lines after the camera this script sits on
 * renders. Update appends each left-button sample in 0 to 1 screen units, with a flag marking the
 * start of a new stroke. OnPostRender draws a segment between consecutive samples unless the later
 * sample starts a stroke. Holding the right button captures the screen to a PNG-encoded file
 * through a coroutine, and Start requests webcam permission.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class DrawLineByMouse : MonoBehaviour {
    public Material mat;
    public Color lineColor;
    Vector2 _lastMousePos;
    Vector2 _curMousePos;
    bool _canDrawLine = false;
    bool _mouseButtonHaveUp = false;
    /// <summary>
    /// The sample positions and breakFlagList run in parallel: Update writes entry i of each list
    /// together.
    /// </summary>
    public System.Collections.Generic.List<Vector2> vertexPosList = new System.Collections.Generic.List<Vector2>();

    public System.Collections.Generic.List<bool> breakFlagList = new System.Collections.Generic.List<bool>();

    public Transform startTrans;
    public Transform endTrans;
    public string deviceName;
    WebCamTexture tex;
    void Start() {


        StartCoroutine(test());

    }
    // Update is called once per frame
    void Update() {
        if(Input.GetMouseButton(1)) {
            StartCoroutine(getTexture2d());
        } else if(Input.GetMouseButton(0)) {
            // Dividing by the screen size gives 0 to 1 coordinates, which match the GL.LoadOrtho
            // space used in OnPostRender.
            _curMousePos = new Vector2((float)(Input.mousePosition.x / Screen.width), (float)(Input.mousePosition.y / Screen.height));
            // _lastMousePos is updated only in OnPostRender, so a sample within 0.001 of the last
            // rendered position is dropped.
            if(Vector3.Distance(_lastMousePos, _curMousePos) > 0.001f) {
                vertexPosList.Add(_curMousePos);
                // The flag is true for the first sample after a release, which starts a new
                // stroke, and is cleared once it has been used.
                breakFlagList.Add(_mouseButtonHaveUp);
                _mouseButtonHaveUp = false;
                _canDrawLine = true;
            }
        } else {
            if(vertexPosList.Count > 1) {
                // The flag is set on release only after at least two samples exist.
                _mouseButtonHaveUp = true;
            }
        }
    }

    public void asdasfas() {
        // Renders the camera into a temporary RenderTexture and reads it back into a CPU texture
        // through RenderTexture.active. It then resets the camera target and the active target
        // before encoding a PNG and writing it to a file.
        RenderTexture rt = new RenderTexture(Screen.width, Screen.height, 0);
        GetComponent<Camera>().targetTexture = rt;
        GetComponent<Camera>().Render();

        RenderTexture.active = rt;
        Texture2D screenShot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        screenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenShot.Apply();
        GetComponent<Camera>().targetTexture = null;
        RenderTexture.active = null;
        Destroy(rt);
        byte[] bytes = screenShot.EncodeToPNG();
        File.WriteAllBytes("E:/zhaocha/client/My2DProject.png", bytes);

    }

    IEnumerator getTexture2d() {
        yield return new WaitForEndOfFrame();//等待渲染线程结束
        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);

        // Reads the whole screen into the texture, and Apply uploads it before encoding.
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0, true);
        tex.Apply();
        byte[] imagebytes = tex.EncodeToPNG();
        byte[] bytes = tex.EncodeToPNG();
        File.WriteAllBytes("E:/zhaocha/client/My2DProject.jpg", imagebytes);
        Destroy(tex);
    }

    IEnumerator test() {
        yield return Application.RequestUserAuthorization(UserAuthorization.WebCam);
    }
    void OnPostRender() {
        if(!mat)
            return;
        if(vertexPosList.Count < 2)
            return;

        GL.PushMatrix();
        mat.SetPass(0);//开始  
        GL.LoadOrtho();//创建一个标准的2d视觉区域  
        GL.Begin(GL.LINES);
        GL.Color(lineColor);
        int vertexCount = vertexPosList.Count;
        // Segment i joins samples i and i+1 and is skipped when sample i+1 starts a new stroke.
        // Example: flags [f,f,t,f] draw only segments 0-1 and 2-3.
        for(int i = 0; i < vertexCount - 1; ++i) {
            if(breakFlagList[i + 1])
                continue;


            GL.Vertex(new Vector3(vertexPosList[i].x, vertexPosList[i].y, 0));
            GL.Vertex(new Vector3(vertexPosList[i + 1].x, vertexPosList[i + 1].y, 0));
        }

        // The last position is taken here once per rendered frame, and it is the reference for
        // Update's distance check.
        _lastMousePos = _curMousePos;
        _canDrawLine = false;

        GL.End();//结束  
        GL.PopMatrix();//把所有的绘制恢复到渲染之前。  

    }

}
