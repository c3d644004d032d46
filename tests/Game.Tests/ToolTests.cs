/*
 * Covers editor components and build tools that run outside the lobby flow: table download and
 * unzip, mouse line drawing, the asset bundle version file, the version-code image and the
 * sensitive-word filter. Tests that depend on background threads, such as the download and the WWW
 * word list, poll with Frames. Tests that write into StreamingAssets under the test base directory
 * delete it in finally, so later runs start empty.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using PlayerHost;
using UnityEngine;
using Xunit;

/// <summary>Components placed in scenes by the editor, and the project's tools.</summary>
public class ToolTests
{
    /// <summary>
    /// Advances the scene in 0.1 s steps, with a 20 ms real sleep each, until done returns true or
    /// 150 steps pass. That gives background work at most about 15 s of game time and 3 s of real
    /// time. It returns without failing either way, so the caller's asserts are what report a
    /// timeout.
    /// </summary>
    private static void Frames(Func<bool> done)
    {
        for (int i = 0; i < 150 && !done(); i++)
        {
            Scene.Wait(0.1f);
            System.Threading.Thread.Sleep(20);
        }
    }

    [Fact]
    public void DownProgressViewDownloadsTheTableZipsFromTheResourceServerUnzipsThemAndSavesTheVersions()
    {
        using (GameRun run = new GameRun(""))
        {
            string files = Path.Combine(run.Persistent, "served");
            Directory.CreateDirectory(files);
            // Each zip holds one text file named after it, containing "rows of NAME", so each
            // unzipped file can be checked by its content.
            foreach (string name in new[] { "Table_0921_01", "Table_0921", "Table" })
            {
                using (ZipOutputStream zip = new ZipOutputStream(File.Create(Path.Combine(files, name + ".zip"))))
                {
                    zip.PutNextEntry(new ZipEntry(name + ".txt"));
                    byte[] text = System.Text.Encoding.UTF8.GetBytes("rows of " + name);
                    zip.Write(text, 0, text.Length);
                }
            }
            run.Server.FilesFolder = files;

            Assert.NotNull(Scene.Place("MainScript", "DownProgressView"));
            string unzipped = Path.Combine(run.Persistent, "Table", "Table.txt");
            string version = Path.Combine(run.Persistent, "v.txt");
            // v.txt appears once the downloader has finished, so the test uses it as the end
            // signal.
            Frames(() => File.Exists(version));

            Assert.Equal("rows of Table", File.ReadAllText(unzipped));
            Assert.True(File.Exists(Path.Combine(run.Persistent, "Table_0921_01", "Table_0921_01.txt")));
            Assert.Equal("0.0.0", File.ReadAllText(Path.Combine(run.Persistent, "Version.txt")));

            // A second start finds the three files complete and counts each of them once.
            File.Delete(version);
            // Both the downloaded count and the total reach 3 on this second start, one for each
            // file.
            Scene.Place("MainScript", "DownProgressView");
            Frames(() => File.Exists(version));
            DownLoader loader = GlobalInstance.GetResourceDownManager().GetDownLoader();
            Assert.Equal(new[] { 3, 3 }, new[] { loader.downFileCount, loader.fileAllLength });
        }
    }

    [Fact]
    public void DrawLineByMouseKeepsTheHeldMousePathAsScreenFractionsAndBreaksAtAReleasedButton()
    {
        using (GameRun run = new GameRun(""))
        {
            DrawLineByMouse draw = (DrawLineByMouse)Scene.Place("Camera", "DrawLineByMouse");
            draw.mat = new Material((Shader)null); // the line material the editor assigns
            // On the 1280x720 screen, (640,360) maps to (0.5,0.5), (320,180) to (0.25,0.25) and
            // (1280,720) to (1,1).
            Vector3[] held = { new Vector3(640, 360, 0), new Vector3(320, 180, 0), Vector3.zero, new Vector3(1280, 720, 0) };
            foreach (Vector3 point in held)
            {
                // one frame a step; the zero point stands for a released button
                EngineHost.MouseButton = point == Vector3.zero ? -1 : 0;
                EngineHost.MousePosition = point;
                // Each Frame call runs one update with the mouse state set above.
                EngineHost.Frame(Scene.FrameTime);
            }
            EngineHost.MouseButton = -1;

            // The released frame adds no vertex; it only sets the break flag on the next kept
            // point, which is why the third flag is true.
            Assert.Equal(new[] { new Vector2(0.5f, 0.5f), new Vector2(0.25f, 0.25f), new Vector2(1f, 1f) }, draw.vertexPosList.ToArray());
            Assert.Equal(new[] { false, false, true }, draw.breakFlagList.ToArray());
        }
    }

    [Fact]
    public void CZalviNoWritesTheVersionFileWithEachAssetBundlesMd5()
    {
        string streaming = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StreamingAssets");
        Directory.CreateDirectory(Path.Combine(streaming, "maps"));
        // Only the .assetbundle file should appear in version.txt; notes.txt checks that other
        // files are skipped.
        File.WriteAllText(Path.Combine(streaming, "maps", "m1.assetbundle"), "abc");
        File.WriteAllText(Path.Combine(streaming, "notes.txt"), "not a bundle");
        try
        {
            using (GameRun run = new GameRun(""))
            {
                Scene.Place("MainScript", "CZalviNo");
                run.Wait(0.1f);
                // Each line holds the bundle's path relative to StreamingAssets with forward
                // slashes, a comma and the lowercase hex MD5 of its content, and ends with a
                // newline.
                Assert.Equal("maps/m1.assetbundle,900150983cd24fb0d6963f7d28e17f72\n",
                    File.ReadAllText(Path.Combine(streaming, "version.txt")));
            }
        }
        finally
        {
            Directory.Delete(streaming, true);
        }
    }

    [Fact]
    public void VersionCodeUtilDrawsTheCodeImageSizedByItsLines()
    {
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
        // The longer line, "build 12", has 8 characters and there are 2 lines; at 22 pixels each,
        // the image is 176 by 44.
        VersionCodeUtil.CreateValidateGraphic(file, new[] { "v1.0.3", "build 12" }, true);
        using (System.Drawing.Image image = System.Drawing.Image.FromFile(file))
        {
            Assert.Equal(8 * 22, image.Width);
            Assert.Equal(2 * 22, image.Height);
        }
        File.Delete(file);
    }

    [Fact]
    public void SensitivTestMasksAListedWordTypedIntoItsInput()
    {
        string streaming = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StreamingAssets");
        Directory.CreateDirectory(streaming);
        // Words in the list are separated by the "、" mark.
        File.WriteAllText(Path.Combine(streaming, "Senticaswords.txt"), "坏词、骂人");
        try
        {
            using (GameRun run = new GameRun(""))
            {
                run.Click("LoginButton");
                Scene.Place("LoginID", "SensitivTest");
                int frames = 0;
                Frames(() => ++frames > 10); // the word list arrives through WWW on its own thread
                run.Type("LoginID", "你是坏词");
                // The two characters of the listed word become two asterisks, while the rest of
                // the text stays as typed.
                Assert.Equal("你是**", Scene.Find("LoginID").GetComponent<UIInput>().value);
            }
        }
        finally
        {
            Directory.Delete(streaming, true);
        }
    }
}
