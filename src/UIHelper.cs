using UnityEngine;

/// <summary>
/// Screen adaption of the UI, designed for 1280x720.
/// </summary>
public class UIHelper
{
    public const float DESIGN_WIDTH = 1280f;
    public const float DESIGN_HEIGHT = 720f;

    /// <summary>
    /// How much wider the screen is than the design, at the design height: 1 at 16:9, more on wider
    /// screens, less on narrower ones. Used to stretch x positions and scales.
    /// </summary>
    public static float UIModify
    {
        get
        {
            if (Screen.width <= 0 || Screen.height <= 0)
            {
                return 1f;
            }
            return ((float)Screen.width / Screen.height) / (DESIGN_WIDTH / DESIGN_HEIGHT);
        }
    }
}
