/*
 * Plays rounds through the same scripted commands and checks the cannon, enemy waves, scoring, the
 * boss and its parts, the round's end and the best records. Periods must run before a round
 * starts, since it changes the EnemyMother prefab the round instantiates. Spawn places enemies
 * directly, and Power and Shown read the figure drawn after the power label. PlayPerfectRound is
 * the shared path to a round's end: it waits for the final pair, zeroes their life and waits for
 * the total.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : SceneTest
{
    /// <summary>
    /// Sets the period on the prefab itself, so it affects only EnemyMother objects created after
    /// the call; 0 gives a round with no regular enemies.
    /// </summary>
    static void Periods(int seconds) => Scene.Prefabs["EnemyMother"].GetComponent<EnemyMotherAction>().itsPeriodTime = seconds;

    static void StartRound() => Run("wait 3", "click StartSphere", "wait 0.5");

    static GameObject Spawn(string name, float x, float y) =>
        Object.Instantiate(Scene.Prefabs[name], new Vector3(x, y, 0), Quaternion.identity);

    static GameObject[] Enemies() => All<GameObject>().Where(o => o.tag == "Enemies").ToArray();

    /// <summary>
    /// The number is the drawing right after the label ビーム出力：; ElementAt throws if the label is not
    /// drawn.
    /// </summary>
    static GUIDrawing Power() => GUI.LastFrame.SkipWhile(d => d.content != "ビーム出力：").ElementAt(1);

    /// <summary>The power shown, and its style.</summary>
    static (int, string) Shown() => (int.Parse(Power().content), Power().style);

    /// <summary>A round with no regular enemies: the final pair is shot down as soon as it comes.</summary>
    static void PlayPerfectRound()
    {
        Periods(0);
        StartRound();
        Assert.True(RunUntil(() => All<EnemyBossControl>().Length == 2, 15));
        foreach (var theBoss in All<EnemyBossControl>()) theBoss.itsLife = 0;
        Assert.True(RunUntil(() => Drawn("総得点") != null, 30));
    }

    [Fact]
    public void TheBeamHeldOnTheStartSphereStartsARound()
    {
        // Holding Fire with the beam on the start sphere for 1.5 s replaces the menu with
        // GameWorldController.
        Run("wait 3", "hold Fire", "wait 1.5");
        Assert.Null(Find("StartSphere"));
        Assert.NotNull(Find("GameWorldController"));
    }

    [Fact]
    public void CannonMovesWithinItsRangeFreezesOnVoidAndDrainsPowerWhileFiring()
    {
        StartRound();
        var theCannon = Find("Cannon").transform;
        // Speed is 8 units per second: 0.5 s left from 18 gives 14; after 4 s right the cannon
        // stops at its limit, 18 to 18.2, and stays there while Void is held.
        Run("axis Horizontal 1", "wait 1");
        Assert.Equal(8, theCannon.position.x, 1);
        Run("wait 3");
        Assert.InRange(theCannon.position.x, 18, 18.2f);
        Run("axis Horizontal -1", "hold Void", "wait 0.5");
        Assert.InRange(theCannon.position.x, 18, 18.2f);
        Run("release Void", "wait 0.5");
        Assert.Equal(14, theCannon.position.x, 0);

        // Firing drains 5 per second, 94 to 49 over 9 s; holding Void stops the beam and restores
        // 10 per second, as does releasing both. 49 is drawn InfoLo, 59 and 69 InfoMd.
        Run("axis Horizontal 0", "hold Fire", "wait 1");
        Assert.True(Find("Cannon").GetComponent<ParticleEmitter>().particleCount > 0);
        Assert.Equal((94, "InfoMd"), Shown());
        Run("wait 9");
        Assert.Equal((49, "InfoLo"), Shown());
        Run("hold Void", "wait 1");
        Assert.Equal((59, "InfoMd"), Shown());
        Assert.Equal(0, Find("Cannon").GetComponent<ParticleEmitter>().particleCount);
        Run("release Void", "release Fire", "wait 1");
        Assert.Equal((69, "InfoMd"), Shown());
    }

    [Fact]
    public void WavesBringTheFourKindsThenTheFinalPair()
    {
        Periods(3);
        Run("wait 3", "click StartSphere");
        Assert.True(RunUntil(() => Find("EnemyMother") != null, 2));
        var theStart = Time.time;
        var theSeen = new List<(GameObject enemy, int kind, float time, Vector3 at)>();
        // Records each new enemy once, its kind taken from the name's sixth character, so Enemy3
        // gives 3; polling stops after two kind-5 enemies or 40 s.
        RunUntil(() =>
        {
            foreach (var theEnemy in Enemies().Where(e => e.name.StartsWith("Enemy") && theSeen.All(s => s.enemy != e)))
                theSeen.Add((theEnemy, theEnemy.name[5] - '0', Time.time - theStart, theEnemy.transform.position));
            return theSeen.Count(s => s.kind == 5) == 2;
        }, 40);

        var theWaves = theSeen.Where(s => s.kind < 5).ToArray();
        Assert.Equal(12, theWaves.Length);
        Assert.InRange(theWaves[0].time, 2, 2.1f);
        Assert.All(theWaves, s => Assert.Equal(30.2f, s.at.y));
        // The enemy at index i comes in period i / 3 and may be of kind 1 to period + 1; enemies 6
        // to 8, for instance, are of kind 1 to 3.
        Assert.All(theWaves.Select((s, i) => (s.kind, period: i / 3)), w => Assert.InRange(w.kind, 1, w.period + 1));
        Assert.Contains(theWaves, s => s.kind > 1);
        var thePair = theSeen.Where(s => s.kind == 5).OrderBy(s => s.at.x).ToArray();
        Assert.All(thePair, s => Assert.Equal(31.5f, s.at.y));
        Assert.InRange(thePair[0].time - theWaves[11].time, 11, 11.1f);

        var theAlive = theWaves.Where(s => s.enemy).ToArray();
        // Regular enemies fall 1 unit per second from their entry height; 0.4 s later the left
        // member of the pair has moved left and the other right.
        Assert.All(theAlive, s => Assert.Equal(s.at.y - (Time.time - theStart - s.time), s.enemy.transform.position.y, 1));
        Run("wait 0.4");
        Assert.True(thePair[0].enemy.transform.position.x < thePair[0].at.x);
        Assert.True(thePair[1].enemy.transform.position.x > thePair[1].at.x);
    }

    [Fact]
    public void HitsScoreCrashesAndInvasionsCount()
    {
        Periods(0);
        StartRound();
        var theEnemy = Spawn("Enemy1", 0, 12);
        var theHeight = 0f;
        Run("hold Fire");
        // The height is kept only while the enemy lives, so it holds the last position before the
        // kill; a kill at height 9.87 would score Floor(98.7), 98.
        Assert.True(RunUntil(() => { if (theEnemy) theHeight = theEnemy.transform.position.y; return !theEnemy; }, 3));
        Run("release Fire", "wait 0.1");
        var theScore = (int)Mathf.Floor(1 * theHeight * 10);
        Assert.Equal("得点：" + theScore, Drawn("得点").content);
        Assert.Equal("Info", Drawn("衝突").style);

        // Enemy2 spawned at y 2.4 crashes into the cannon: 200 is taken off the score, not below
        // 0, and the crash count turns Alart.
        var theCrasher = Spawn("Enemy2", 0, 2.4f);
        Assert.True(RunUntil(() => !theCrasher, 2));
        Run("wait 0.1");
        Assert.Equal("得点：" + System.Math.Max(theScore - 200, 0), Drawn("得点").content);
        Assert.Equal(("衝突：1", "Alart"), (Drawn("衝突").content, Drawn("衝突").style));

        var theInvader = Spawn("Enemy1", 10, 0);
        Assert.True(RunUntil(() => !theInvader, 2));
        Run("wait 0.1");
        Assert.Equal(("侵入：1", "Alart"), (Drawn("侵入").content, Drawn("侵入").style));
    }

    [Fact]
    public void TheBossCarriesTrunkAndTentaclesThenThrowsAShieldedStar()
    {
        Periods(0);
        StartRound();
        var theBoss = Spawn("Enemy5", 0, 20);
        Run("wait 0.1");
        var theTrunk = theBoss.transform.Find("Trunk");
        Assert.Equal(5, theTrunk.childCount);
        var theTentacle = theTrunk.Find("Tentacle1");
        var theSwing = theTentacle.localPosition.y;
        Run("wait 0.2");
        Assert.NotEqual(theSwing, theTentacle.localPosition.y);

        // Killing the trunk removes it and frees the tentacle, which then falls 0.6 in 0.5 s, 1.2
        // units per second, while drifting sideways.
        theTrunk.GetComponent<EnemyTrunkControl>().itsLife = 0;
        Run("wait 0.1");
        Assert.Null(theBoss.transform.Find("Trunk"));
        Assert.True(theTentacle && theTentacle.parent == null);
        var theFreed = theTentacle.position;
        Run("wait 0.5");
        Assert.Equal(theFreed.y - 0.6f, theTentacle.position.y, 1);
        Assert.NotEqual(theFreed.x, theTentacle.position.x);

        theBoss.GetComponent<EnemyBossControl>().itsLife = 0;
        Run("wait 0.05");
        var theStar = Find("Star").GetComponent<EnemyStarControl>();
        var theLife = theStar.itsLife;
        // SendMessage with the cannon acts as a beam hit; the star ignores a hit 0.05 s after it
        // appears and loses 1 life to one 0.5 s later.
        theStar.SendMessage("OnParticleCollision", Find("Cannon"));
        Assert.Equal(theLife, theStar.itsLife);
        Run("wait 0.5");
        theStar.SendMessage("OnParticleCollision", Find("Cannon"));
        Assert.Equal(theLife - 1, theStar.itsLife);
        var theExplosion = Find("Echo");
        Assert.True(theExplosion.GetComponent<AudioSource>().isPlaying);
        Run("wait 1.3");
        Assert.True(theExplosion);
        Run("wait 0.4");
        Assert.False(theExplosion);

        // A lone trunk spawned low on the left is gone within 0.5 s and counted as an invasion.
        var theLoneTrunk = Spawn("Trunk", -10, -1.5f);
        Assert.True(RunUntil(() => !theLoneTrunk, 0.5f));
        Run("wait 0.1");
        Assert.Equal("侵入：1", Drawn("侵入").content);
    }

    [Fact]
    public void ARoundWithoutInvasionOrCrashEndsPerfectAndTheMenuReturns()
    {
        PlayPerfectRound();
        var theEnd = Time.time;
        Assert.True(Find("GameWorldController").GetComponent<AudioSource>().isPlaying);
        Assert.True(int.Parse(Drawn("総得点").content.Substring(4)) > 10000);
        Assert.True(RunUntil(() => Drawn("完全駆除成功！") != null, 1));
        Run("wait 0.3");
        Assert.NotNull(Find("SaluteFire1"));
        Assert.NotNull(Find("SaluteFire2"));
        Assert.True(RunUntil(() => Find("MenuController") != null, 5));
        Assert.InRange(Time.time - theEnd, 3.9f, 4.1f);
        Assert.Null(Find("GameWorldController"));
    }

    [Fact]
    public void TheTotalTakesItsPlaceAmongTheFiveBestAndBlinks()
    {
        // The perfect total lands between 15000 and 9000, so it becomes record 3, 9000 and 5000
        // move down a place and 100 drops off.
        File.WriteAllText(itsPrefs, "BestRecord01=20000\nBestRecord02=15000\nBestRecord03=9000\nBestRecord04=5000\nBestRecord05=100\n");
        Scene.Load();
        PlayPerfectRound();
        var theTotal = Drawn("総得点").content.Substring(4);
        var theSaved = File.ReadAllText(itsPrefs);
        Assert.Contains("BestRecord03=" + theTotal, theSaved);
        Assert.Contains("BestRecord04=9000", theSaved);
        Assert.Contains("BestRecord05=5000", theSaved);

        Assert.True(RunUntil(() => Drawn("20000") != null, 6));
        var theShown = new List<bool>();
        // Over 100 frames the new record is drawn both highlighted and not, so it blinks; 1.5 s
        // later it is highlighted in its place among the five.
        for (var i = 0; i < 100; i++)
        {
            theShown.Add(GUI.LastFrame.Any(d => d.style == "Highlight" && d.content == theTotal));
            World.Step();
        }
        Assert.Contains(false, theShown);
        Assert.Contains(true, theShown);
        Run("wait 1.5");
        Assert.Equal("Highlight", Drawn(theTotal).style);
        Assert.Equal(new[] { "20000", "15000", theTotal, "9000", "5000" },
            GUI.LastFrame.Where(d => d.style is "Hiscore" or "Highlight").Select(d => d.content));
    }
}
