/*
 * Checks edge rules: how bad script lines are reported, a total too low for the records, damage to
 * freed tentacles and a star that leaves unshot.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : SceneTest
{
    [Fact]
    public void LinesThatAreNoCommandOrNameNoObjectPrintAnErrorAndTheRunGoesOn()
    {
        // Output is captured and restored even if Run throws; each of the four bad lines prints
        // one error, yet the wait still runs to time 0.50, frame 30 at 60 frames per second, with
        // Jump not held.
        var theOutput = new StringWriter();
        var theConsole = Console.Out;
        Console.SetOut(theOutput);
        try
        {
            Run("jump 3", "wait soon", "hold Jump", "click Nowhere", "wait 0.5");
        }
        finally
        {
            Console.SetOut(theConsole);
        }
        var theLines = theOutput.ToString().Split('\n');
        Assert.Equal(4, theLines.Count(l => l.StartsWith("error: ")));
        Assert.Contains("-- time 0.50 frame 30", theLines);
        Assert.False(Input.GetButton("Jump"));
    }

    [Fact]
    public void ATotalBelowTheFiveBestChangesNoRecord()
    {
        // A total of 100 ties the fifth record and does not enter; deleting the file before
        // MenuOpen shows, by its absence afterwards, that nothing was saved.
        File.WriteAllText(itsPrefs, "BestRecord01=500\nBestRecord02=400\nBestRecord03=300\nBestRecord04=200\nBestRecord05=100\n");
        Scene.Load();
        var theRecords = GameObject.FindWithTag("RecordManager");
        theRecords.SendMessage("GameEnd", 100);
        File.Delete(itsPrefs);
        theRecords.SendMessage("MenuOpen");
        Run("wait 0.1");
        Assert.False(File.Exists(itsPrefs));
        Assert.Equal(new[] { "500", "400", "300", "200", "100" }, GUI.LastFrame.Where(d => d.style == "Hiscore").Select(d => d.content));
    }

    [Fact]
    public void TentaclesTakeTwiceTheDamageOnceFreeAndAStarThatBurnsOutScoresNothing()
    {
        Run("wait 3", "click StartSphere", "wait 0.5");
        var theBoss = UnityEngine.Object.Instantiate(Scene.Prefabs["Enemy5"], new Vector3(-10, 20, 0), Quaternion.identity);
        Run("wait 0.1");
        var theTentacle = theBoss.transform.Find("Trunk").Find("Tentacle1").GetComponent<EnemyTentacleControl>();
        var theLife = theTentacle.itsLife;
        // An attached tentacle loses 1 per hit, and 2 once its parent is cleared, so 3 in all.
        theTentacle.SendMessage("OnParticleCollision", Find("Cannon"));
        Assert.Equal(theLife - 1, theTentacle.itsLife);
        theTentacle.transform.parent = null;
        theTentacle.SendMessage("OnParticleCollision", Find("Cannon"));
        Assert.Equal(theLife - 3, theTentacle.itsLife);

        // A star left alone for 4 s removes itself, adding no score and no invasion.
        var theStar = UnityEngine.Object.Instantiate(Scene.Prefabs["Star"], new Vector3(10, 10, 0), Quaternion.identity);
        Run("wait 4");
        Assert.False(theStar);
        Assert.Equal("得点：0", Drawn("得点").content);
        Assert.Equal("侵入：0", Drawn("侵入").content);
    }
}
