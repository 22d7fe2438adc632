/*
 * Drives the menu scene through scripted commands and checks what it shows, plays and saves: the
 * title's fade, the menu, the sliders and their stored settings, help pages, quitting, the
 * backdrop and its meteors, resizing and screenshots. Each test starts from the scene SceneTest
 * has just loaded, advances time with Run or RunUntil, then reads objects by name and the last GUI
 * frame's drawings. Tests that write itsPrefs call Scene.Load afterwards, since settings are read
 * when the scene loads.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void TitlePlaysFadesAndOpensTheMenuWithSavedSettings()
    {
        Run("wait 0.2");
        Assert.True(Find("TitleScreen").GetComponent<AudioSource>().isPlaying);
        // With no saved settings, backdrop alpha and listener volume both start at 0.8.
        Assert.Equal(0.8f, Alpha("BackdropPlane"));
        Assert.Equal(0.8f, AudioListener.volume);
        // Timeline: the title is fully opaque at 1.2 s, fading by 1.5 s and gone by 3 s, which is
        // why other tests open with wait 3.
        Run("wait 1");
        Assert.Equal(1, Alpha("TitleScreen"));
        Run("wait 0.3");
        Assert.True(Alpha("TitleScreen") < 1);
        Run("wait 1.5");
        Assert.Null(Find("TitleScreen"));
        Assert.Equal("Ver. 1.0.0", Drawn("Ver.").content);
        // The menu draws five best records, the three spheres' titles in this order and two
        // sliders.
        Assert.Equal(5, GUI.LastFrame.Count(d => d.style == "Hiscore"));
        Assert.Equal(new[] { "終了", "スタート", "ヘルプ" }, GUI.LastFrame.Where(d => d.style == "SphereTitle").Select(d => d.content));
        Assert.Equal(2, GUI.LastFrame.Count(d => d.kind == "slider"));

        // The reload reads these two keys as the starting backdrop alpha and volume.
        File.WriteAllText(itsPrefs, "BackdropIntensity=0.4\nAudioVolumeLevel=0.6\n");
        Scene.Load();
        Run("wait 0.2");
        Assert.Equal(0.4f, Alpha("BackdropPlane"));
        Assert.Equal(0.6f, AudioListener.volume);
    }

    [Fact]
    public void SlidersSetAndSaveBackdropAndVolume()
    {
        // Slider 1 drives the backdrop and slider 2 the volume; at volume 0 the VolumeOff icon is
        // drawn.
        Run("wait 3", "slide 1 0.3", "slide 2 0", "wait 0.1");
        Assert.Equal(0.3f, Alpha("BackdropPlane"), 3);
        Assert.Equal(0, AudioListener.volume);
        Assert.NotNull(Drawn("VolumeOff"));
        Assert.NotNull(Drawn("BackdropOn"));

        // Restart ends the run, which writes the settings, then reloads, so the file holds the
        // slider value and the new run shows it.
        Restart();
        Assert.Contains("BackdropIntensity=0.3", File.ReadAllText(itsPrefs));
        Run("wait 3");
        // Slider values are drawn with two decimals, 0.3 as 0.30 and 0 as 0.00.
        Assert.Equal(new[] { "0.30", "0.00" }, GUI.LastFrame.Where(d => d.kind == "slider").Select(d => d.content));
        Assert.NotNull(Drawn("VolumeOff"));
    }

    /// <summary>
    /// Returns the help buttons that exist, always in this listed order, so an equality check tests
    /// which are present regardless of creation order.
    /// </summary>
    static string[] Buttons() =>
        new[] { "CloseButton", "NextButton", "PrevButton", "LastButton", "TopButton" }.Where(b => Find(b) != null).ToArray();

    static string Page() => Find("HelpText").GetComponent<TextMesh>().text;

    [Fact]
    public void HelpTurnsPagesAndShowsOnlyButtonsThatLeadSomewhere()
    {
        // Opening help removes the start sphere; the first page's text is there at 0.5 s, its
        // buttons only a second later.
        Run("wait 3", "click HelpSphere", "wait 0.5");
        Assert.Null(Find("StartSphere"));
        Assert.StartsWith("【操作方法】", Page());
        Assert.Empty(Buttons());
        Run("wait 1");
        Assert.Equal(new[] { "CloseButton", "NextButton", "LastButton" }, Buttons());

        Run("click NextButton");
        Assert.StartsWith("【ビーム出力】", Page());
        // A middle page shows all five buttons, while the first page lacks PrevButton and
        // TopButton and the last lacks NextButton and LastButton.
        Assert.Equal(5, Buttons().Length);
        Run("click LastButton");
        Assert.StartsWith("【得点】", Page());
        Assert.Equal(new[] { "CloseButton", "PrevButton", "TopButton" }, Buttons());
        Run("click PrevButton");
        Assert.Equal(5, Buttons().Length);
        Run("click TopButton");
        Assert.StartsWith("【操作方法】", Page());
        Assert.Equal(new[] { "CloseButton", "NextButton", "LastButton" }, Buttons());

        // Help is closed on the second page, and reopening shows that page again rather than the
        // first.
        Run("click NextButton", "click CloseButton", "wait 1");
        Assert.Null(Find("HelpScreen"));
        Assert.NotNull(Find("StartSphere"));
        Run("click HelpSphere", "wait 0.5");
        Assert.StartsWith("【ビーム出力】", Page());
    }

    [Fact]
    public void QuitShowsTheByeScreenAndEndsTheRun()
    {
        // Quitting shows ByeScreen at full backdrop; after 3.3 s the run has quit, the backdrop is
        // transparent, the cannon is gone and ByeScreen is hidden but still found.
        Run("wait 3", "click QuitSphere", "wait 0.3");
        Assert.NotNull(Find("ByeScreen"));
        Assert.Equal(0.8f, Alpha("BackdropPlane"));
        Run("wait 3");
        Assert.True(World.HasQuit);
        Assert.Equal(0, Alpha("BackdropPlane"));
        Assert.Null(Find("Cannon"));
        Assert.False(Find("ByeScreen").GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void BackdropScrollsItsTexture()
    {
        Run("wait 0.1");
        var theMesh = Find("BackdropPlane").GetComponent<MeshFilter>().mesh;
        Assert.Equal(4, theMesh.vertices.Length);
        var theFirst = theMesh.uv[0].y;
        Run("wait 5");
        Assert.NotEqual(theFirst, theMesh.uv[0].y);
        Assert.Equal(0.375f, System.Math.Abs(theMesh.uv[0].y - theMesh.uv[2].y), 3);
    }

    /// <summary>
    /// Steps up to 80 s, 4800 frames at 60 per second, until the meteor emitter holds a particle;
    /// returns that time, or -1 when none came.
    /// </summary>
    static float FirstMeteor()
    {
        var theMeteors = Find("MeteorGenerator").GetComponent<ParticleEmitter>();
        return RunUntil(() => theMeteors.particleCount > 0, 80) ? Time.time : -1;
    }

    [Fact]
    public void MeteorsComeAfterThirtyToSixtySecondsInTheBackdropIntensity()
    {
        var theTime = FirstMeteor();
        Assert.InRange(theTime, 30, 60.1f);
        Assert.Equal(0.8f, Find("MeteorGenerator").GetComponent<ParticleAnimator>().colorAnimation[1].r);
        // After 0.6 s the emitter is polled again for at most 20.1 s, and the next positive count
        // must fall 10 to 21 s after the first.
        Run("wait 0.6");
        Assert.True(RunUntil(() => Find("MeteorGenerator").GetComponent<ParticleEmitter>().particleCount > 0, 20.1f));
        Assert.InRange(Time.time - theTime, 10, 21);

        File.WriteAllText(itsPrefs, "BackdropIntensity=0.1\n");
        Scene.Load();
        Assert.Equal(-1, FirstMeteor());
    }

    [Fact]
    public void ResizeScalesAndCentresTheGuiLayout()
    {
        Run("wait 3");
        // At 1600x1200 the values double, x 639 to 1278 and width 240; at 1600x600 the width is
        // back to 120 and x gains 400, so the layout is centred rather than stretched.
        Assert.Equal(639, Drawn("ビーム出力").rect.x);
        Run("resize 1600 1200", "wait 0.1");
        var theRect = Drawn("ビーム出力").rect;
        Assert.Equal((1278f, 1152f, 240f, 44f), (theRect.x, theRect.y, theRect.width, theRect.height));
        theRect = Drawn("SignBoard").rect;
        Assert.Equal((40f, 40f, 240f, 420f), (theRect.x, theRect.y, theRect.width, theRect.height));
        Run("resize 1600 600", "wait 0.1");
        theRect = Drawn("ビーム出力").rect;
        Assert.Equal((1039f, 120f), (theRect.x, theRect.width));
    }

    [Fact]
    public void CaptureWritesOneScreenshotForEachOfTheNextFrames()
    {
        var theDesktop = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
        // capture 3 writes one desktop file per frame for the three frames after the current one,
        // named by frame count; frame plus 4 must have no file.
        Run("wait 0.1", "capture 3");
        var theFrame = Time.frameCount;
        Run("wait 0.1");
        var theFiles = Enumerable.Range(theFrame + 1, 3).Select(f => Path.Combine(theDesktop, $"ScreenShot{f}.png")).ToArray();
        try
        {
            // Each file must begin with the same fixed four-byte signature.
            Assert.All(theFiles, f => Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(f).Take(4)));
            Assert.False(File.Exists(Path.Combine(theDesktop, $"ScreenShot{theFrame + 4}.png")));
        }
        finally
        {
            // The files are removed even when an assertion fails.
            foreach (var theFile in theFiles) File.Delete(theFile);
        }
    }
}
