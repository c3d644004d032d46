/*
 * Each test starts a game run, attaches one editor component to a scene object by path with
 * Scene.Place, advances game time with run.Wait and checks the component's effect. The check times
 * sit just before and just after the moment the component should act. Make builds the child
 * objects the components act on.
 */
using PlayerHost;
using UnityEngine;
using Xunit;

/// <summary>
/// Components the editor places on objects, put on them with the player stand-in's place command.
/// </summary>
public class PlacedComponentTests
{
    /// <summary>
    /// Creates an empty object under parent, so Scene.Place and run.Active can reach it by its path
    /// below that parent.
    /// </summary>
    static GameObject Make(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    [Fact]
    public void AutoCloseClosesTheMessageBoxAfterTwoSeconds()
    {
        using (GameRun run = new GameRun(""))
        {
            Window<MessageBoxWnd>.Instance.Show("Sure?");
            Assert.NotNull(Scene.Place("MessageBoxWnd", "AutoClose"));
            // The checks at 1.8 s and then 2.2 s bracket the two-second close, so the test fails
            // if the box closes early or stays open.
            run.Wait(1.8f);
            Assert.True(Window<MessageBoxWnd>.Exist);
            run.Wait(0.4f);
            Assert.False(Window<MessageBoxWnd>.Exist);
        }
    }

    [Fact]
    public void DestoryInTimeDestroysItsObjectAfterItsLifetime()
    {
        using (GameRun run = new GameRun(""))
        {
            Make("Effect", Scene.Find("Anchor").transform);
            ((DestoryInTime)Scene.Place("Effect", "DestoryInTime")).Lifetime = 1f;
            // The lifetime is set right after placing; the checks at 0.8 s and 1.2 s bracket that
            // one second.
            run.Wait(0.8f);
            Assert.True(run.Active("Effect"));
            run.Wait(0.4f);
            Assert.False(run.Active("Effect"));
        }
    }

    [Fact]
    public void AdaptionStretchesTheAnchorByTheDesignRatioOverTheScreenRatio()
    {
        using (GameRun run = new GameRun(""))
        {
            // A 4:3 design shown on the stand-in's 1280x720 screen.
            Scene.Find("UI Root").GetComponent<UIRoot>().manualWidth = 960;
            Scene.Place("UI Root", "Adaption");
            // One short wait lets the component apply its scale; x is compared to four decimal
            // places because 4/3 is not exact in float, and y must stay 1.
            run.Wait(0.1f);
            Assert.Equal(4f / 3f, Scene.Find("UI Root/Camera/Anchor").transform.localScale.x, 4);
            Assert.Equal(1f, Scene.Find("UI Root/Camera/Anchor").transform.localScale.y);
        }
    }

    [Fact]
    public void AutoCenterByPointsSpringsToTheNearestPoint()
    {
        using (GameRun run = new GameRun(""))
        {
            GameObject strip = Make("Strip", Scene.Find("Anchor").transform);
            strip.AddComponent<UIPanel>();
            UIScrollView scroll = strip.AddComponent<UIScrollView>();
            // Starting at x = -130 puts the strip 70 from the point -200 and 130 from the point 0,
            // so -200 is the nearest.
            strip.transform.localPosition = new Vector3(-130, 0, 0);
            AutoCenterByPoints center = (AutoCenterByPoints)Scene.Place("Strip", "AutoCenterByPoints");
            // The fields the editor fills; enabling again recenters as the object is shown.
            center.mDrag = scroll;
            center.points = new[] { Vector3.zero, new Vector3(-200, 0, 0), new Vector3(-400, 0, 0) };
            center.enabled = false;
            center.enabled = true;
            // Two seconds give the spring time to settle on the point.
            run.Wait(2f);
            Assert.Equal(new Vector3(-200, 0, 0), strip.transform.localPosition);
        }
    }

    [Fact]
    public void PointByPointShowsTheChildSpritesOneByOneInNameOrderThenHidesThem()
    {
        using (GameRun run = new GameRun(""))
        {
            GameObject dots = Make("Dots", Scene.Find("Anchor").transform);
            // The children are created out of name order (P2, P1, P3), so seeing P1 shown first
            // proves the component orders by name and not by child order.
            foreach (string name in new[] { "P2", "P1", "P3" })
            {
                Make(name, dots.transform).AddComponent<UISprite>();
            }
            Scene.Place("Dots", "PointByPoint");
            // A step takes a little over 0.4 s: three shown, then all hidden on the fourth.
            run.Wait(2.1f);
            Assert.False(run.Active("Dots/P1") || run.Active("Dots/P2") || run.Active("Dots/P3"));
            // At 2.6 s the cycle has started again, and only P1, the first name, is visible.
            run.Wait(0.5f);
            Assert.True(run.Active("Dots/P1"));
            Assert.False(run.Active("Dots/P2") || run.Active("Dots/P3"));
        }
    }
}
