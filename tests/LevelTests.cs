/*
 * Plays levels through Play's typed lines and checks the results: clock and result screens,
 * health, enemies, weapons, breakable props, triggers and the minimap. Each test enters through
 * the menu with stored settings emptied, moves time only by 'wait' lines, and reads back shown
 * texts, live objects and PlayerPrefs, so expected numbers hold only for the waits beside them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    [Fact]
    public void LevelTimeRunsDownToTheResult()
    {
        // After one second the level-two clock reads 00:58; once it runs out, a score of 1000 wins
        // with the third star.
        Level(2, "wait 1");
        Assert.Equal("00:58", Text("Time"));
        Run("set UIGame.score 1000", "wait 59");
        Assert.True(Shows("Win") && Shows("Star3") && !Shows("Lose"));
        // Changing leather and score after the win leaves the win shown and the stored Leather at
        // 0.
        Run("Timer.SetLeather 2", "set UIGame.score 0", "wait 0.1");
        Assert.True(Shows("Win") && PlayerPrefs.GetInt("Leather") == 0);
    }

    /// <summary>
    /// With the clock cut to 0.01 s, 100 loses, 700 wins with one star and 999 wins with two; the
    /// four leather is stored only on a win.
    /// </summary>
    [Theory]
    [InlineData(100, "Lose", 0)]
    [InlineData(700, "Win", 1)]
    [InlineData(999, "Win", 2)]
    public void ScoreGivesALossOrStarsAndKeepsLeatherOnAWinOnly(int score, string screen, int stars)
    {
        Level(1, "Timer.SetLeather 4", "set UIGame.score " + score, "set Timer.timer 0.01", "wait 0.1");
        Assert.True(Shows(screen));
        Assert.Equal(stars, Enumerable.Range(1, 3).Count(i => Shows("Star" + i)));
        Assert.Equal(stars > 0 ? 4 : 0, PlayerPrefs.GetInt("Leather"));
    }

    [Fact]
    public void DamageLowersHealthUntilDeathLosesTheLevel()
    {
        // Each ShockWave takes 10 HP and leaves one Blood object; seven hits leave 30 HP, where
        // the heartbeat pitch is 100 / 40 * 0.8 = 2.
        Level(1, "particle ShockWave");
        Assert.Equal(("90", 1), (Text("HP"), All("Blood(Clone)").Length));
        Run(Enumerable.Repeat("particle ShockWave", 6).ToArray());
        Assert.Equal(("30", 100f / 40 * 0.8f), (Text("HP"), Heartbeat().pitch));
        // The tenth hit gives 0 HP and a DeadPlayer; the heartbeat stops and Lose appears between
        // 3.9 and 4.1 s later.
        Run("particle ShockWave", "particle ShockWave", "particle ShockWave", "wait 3.9");
        Assert.True(Text("HP") == "0" && Shows("DeadPlayer(Clone)") && !Shows("Player"));
        Assert.True(Heartbeat().isPlaying && !Shows("Lose"));
        Run("wait 0.2");
        Assert.True(!Heartbeat().isPlaying && Shows("Lose"));
    }

    [Fact]
    public void HealthBoxIsUsedOnlyBelowAHundredAndCapsThere()
    {
        // At full health the box stays; at 90 HP it is used and health stops at 100.
        Level(1, "enter HealthBox");
        Assert.True(Shows("HealthBox"));
        Run("particle ShockWave", "enter HealthBox");
        Assert.Equal("100", Text("HP"));
        Assert.False(Shows("HealthBox"));
    }

    [Fact]
    public void EnemiesWalkToThePlayerTurnAndBite()
    {
        Level(1);
        var enemy = LoneEnemy().transform;
        var far = Vector3.Distance(enemy.position, new Vector3());
        Run("wait 1");
        // One second of walking brings the enemy about 3 units nearer the origin.
        Assert.Equal(far - 3, Vector3.Distance(enemy.position, new Vector3()), 1);
        // With the player 1.9 units short of it, the enemy stops, keeps its Head 1.3 units from
        // the player and bites health from 100 to 85.
        Run($"go {enemy.position.x} {enemy.position.z - 1.9f}");
        var stand = enemy.position;
        Run("wait 1");
        Assert.Equal(stand, enemy.position);
        Assert.Equal(1.3, Vector3.Distance(enemy.Find("Head").position, GameObject.Find("Player").transform.position), 2);
        Assert.Equal("85", Text("HP"));
    }

    [Fact]
    public void EnemyDiesIntoItsRagdollAndLaterHitsAreIgnored()
    {
        Level(1);
        var enemy = LoneEnemy();
        var at = enemy.transform.position;
        // Looking 0.45 to the side of the enemy's centre, 0.8 s of the axe leave it 30 hit points.
        Run($"go {at.x} {at.z - 1.9f}", $"look {at.x + 0.45f} {at.z}", "MeleeWeapon.Attack", "wait 0.8");
        var status = enemy.GetComponent<EnemyStatus>();
        var head = enemy.transform.Find("Head").position;
        Assert.Equal(30, status.hitPoints);
        // Half a second more kills it into a Ragdoll whose Head is where the enemy's was, moving
        // at speed 10.
        Run("wait 0.5", "MeleeWeapon.StopAttack");
        var ragdoll = GameObject.Find("Ragdoll(Clone)");
        Assert.False(enemy);
        Assert.Equal(head, ragdoll.transform.Find("Head").position);
        Assert.Equal(10, ragdoll.rigidbody.velocity.magnitude, 3);
        // Damage on the dead enemy gives 30 - 35 = -5 hit points but no second ragdoll.
        status.ApplyDamage(35, Vector3.forward);
        Assert.Equal((-5f, 1), (status.hitPoints, All("Ragdoll(Clone)").Length));
        Run("wait 5");
        Assert.False(ragdoll);
    }

    [Fact]
    public void EnemiesSpawnAtStartAndOnEachSpawn()
    {
        Level(1);
        Assert.Equal(3, Enemies().Length);
        Run("SpawnEnemy.Spawn");
        Assert.Equal(4, Enemies().Length);
        var spawner = UnityEngine.Object.FindObjectOfType<SpawnEnemy>();
        spawner.spawn_points = spawner.spawn_points.Take(1).ToArray();
        // With one spawn point left, both spawns run under a five-second limit, so a spawn that
        // never returns fails instead of hanging; each must add an enemy.
        Assert.True(Task.Run(() => Run("SpawnEnemy.Spawn", "SpawnEnemy.Spawn")).Wait(5000) && Enemies().Length == 6);
    }

    [Fact]
    public void SpawnPointsNearThePlayerAreNeverChosen()
    {
        Level(1, "go 40 40");
        for (int i = 0; i < 20; i++)
        {
            var before = Enemies();
            Run("SpawnEnemy.Spawn");
            // Each new enemy is found by set difference against the enemies before that spawn.
            Assert.True(Vector3.Distance(Enemies().Except(before).Single().transform.position, new Vector3(40, 0, 40)) > 20);
        }
    }

    [Fact]
    public void PistolFiresOnePerTimerFireAndAimHidesTheCrosshair()
    {
        // Held fire shoots once by 0.2 s, giving 7/24 with one bullet and one flash, and once more
        // by 0.4 s.
        Level(1, "WeaponSelect.StartFire", "wait 0.2");
        Assert.Equal(("7/24", 1, 1), (Text("Ammo"), All("Bullet(Clone)").Length, All("MuzzleFlash(Clone)").Length));
        Run("wait 0.2", "WeaponSelect.StopFire", "wait 1");
        Assert.Equal(("6/24", 2), (Text("Ammo"), All("Bullet(Clone)").Length));
        // Aim toggles: the crosshair hides with sway smooth 0, then shows again with smooth 3.
        Run("WeaponSelect.Aim", "wait 0.1");
        Assert.True(!Shows("Crosshair") && GameObject.Find("Pistol").GetComponent<WeaponSmouth>().smooth == 0);
        Run("WeaponSelect.Aim");
        Assert.True(Shows("Crosshair") && GameObject.Find("Pistol").GetComponent<WeaponSmouth>().smooth == 3);
    }

    [Fact]
    public void ReloadsFillOnlyWhatIsMissingFromAReserveScaledByTheAmmoLevel()
    {
        Menu("Shop.GreedIsGood", "Shop.Ammo");
        // With one Ammo upgrade, a reload after two shots refills only those two: 8/46, from a
        // reserve of 48, twice the 24 at the base level.
        Level(1, "WeaponSelect.StartFire", "wait 0.4", "WeaponSelect.StopFire", "Pistol.Reload", "Pistol.StopReload", "wait 1.6");
        Assert.Equal("8/46", Text("Ammo"));
        // An empty magazine reloads without a Reload call: 46 - 8 = 38.
        Run("set Pistol.ammoNow 0", "wait 1.6");
        Assert.Equal("8/38", Text("Ammo"));
        // With no reserve a reload keeps 5; an empty gun clicks and adds no bullet, so the two
        // early shots are the only bullets.
        Run("set Pistol.ammo 0", "set Pistol.ammoNow 5", "Pistol.Reload", "wait 1.6");
        Assert.Equal("5/0", Text("Ammo"));
        Assert.Contains("sound: EmptyClick", Printed("set Pistol.ammoNow 0", "WeaponSelect.StartFire", "wait 0.3"));
        Assert.Equal(2, All("Bullet(Clone)").Length);
    }

    [Fact]
    public void ScopeNarrowsTheViewAndFiresFromTheSecondPoint()
    {
        // A stored Weapon of 2 gives the Rifle; aiming sets fov 5, near clip 3, the scope and
        // FirePoint2, and aiming again undoes them.
        PlayerPrefs.SetInt("Weapon", 2);
        Level(1, "WeaponSelect.Aim", "wait 0.6");
        var camera = GameObject.Find("Camera").GetComponent<Camera>();
        var rifle = GameObject.Find("Rifle").GetComponent<Pistol>();
        Assert.Equal((5f, 3f, true, true), (camera.fov, camera.nearClipPlane, Shows("Scope"), rifle.FirePoint == rifle.FirePoint2));
        Run("WeaponSelect.Aim", "wait 0.5");
        Assert.True(camera.fov == 60 && !Shows("Scope") && rifle.FirePoint.name == "FirePoint");
    }

    [Fact]
    public void WeaponSwaysAgainstTheAxesEasedAndClamped()
    {
        Level(1, "axis Horizontal 10", "axis Vertical -1");
        var gun = GameObject.Find("Pistol").transform;
        // Right after the axes are set, x is 0.3 - 0.1 * (1 - 0.94 * 0.94), about 0.2884; after 3
        // s it rests at 0.2, even with an axis of 10.
        Assert.Equal(0.3 - 0.1 * (1 - 0.94 * 0.94), gun.localPosition.x, 4);
        Run("wait 3");
        Assert.Equal((0.2, 0.05), (Math.Round(gun.localPosition.x, 3), Math.Round(gun.localPosition.y, 3)));
        Run("axis Horizontal 0", "axis Vertical 0");
    }

    [Fact]
    public void MeleeSwingsEveryHalfSecondWhileHeldAndChipsWood()
    {
        // The first swing hits the crate ahead: wood chips, a push towards +z and 50 hit points
        // left.
        Level(1, "MeleeWeapon.Attack");
        var crate = GameObject.Find("Crate");
        Assert.True(Shows("WoodChips(Clone)") && crate.rigidbody.velocity.z > 0);
        Assert.Equal(50, crate.GetComponent<DesEnviroment>().hitPoints);
        Run("wait 0.42");
        Assert.Equal("walk", GameObject.Find("Axe").GetComponent<Animation>().playing);
        // No swing follows the release, so the crate stays at 50.
        Run("MeleeWeapon.StopAttack", "wait 1");
        Assert.Equal(50, crate.GetComponent<DesEnviroment>().hitPoints);
    }

    [Fact]
    public void MeleeSparksOnOtherThingsSwooshesOnNothingAndKillsWithAHeadHit()
    {
        Level(1, "go 3 0", "look 5 0", "MeleeWeapon.Attack", "MeleeWeapon.StopAttack");
        Assert.True(Shows("Sparks(Clone)"));
        // A swing at empty ground swooshes; one aimed straight at an enemy's position, not offset
        // as in the ragdoll test, kills it at once.
        Assert.Contains("sound: Swoosh", Printed("look 3 -5", "wait 0.5", "MeleeWeapon.Attack", "MeleeWeapon.StopAttack"));
        var enemy = LoneEnemy();
        var at = enemy.transform.position;
        Run($"go {at.x} {at.z - 1.9f}", $"look {at.x} {at.z}", "wait 0.5", "MeleeWeapon.Attack", "wait 0.02");
        Assert.True(!enemy && Shows("BloodSplat(Clone)"));
    }

    [Fact]
    public void CrateBreaksOnTheHitThatBringsItToZero()
    {
        // The second swing, by 0.6 s, replaces the crate with a BrokenCrate at (0, 0, 2).
        Level(1, "MeleeWeapon.Attack", "wait 0.6");
        Assert.False(Shows("Crate"));
        Assert.Equal(new Vector3(0, 0, 2), GameObject.Find("BrokenCrate(Clone)").transform.position);
    }

    [Fact]
    public void ScreamerScaresHalfTheTimeAndIsGoneEitherWay()
    {
        var seen = new HashSet<bool>();
        // Levels are replayed, at most 40 times, until a scare and no scare are both seen; a scare
        // adds a fourth enemy and is gone after 1.5 s.
        for (int i = 0; i < 40 && seen.Count < 2; i++)
        {
            Level(1, "enter Screamer");
            var scared = Shows("Scare1") || Shows("Scare2");
            Assert.Equal((false, scared ? 4 : 3), (Shows("Screamer"), Enemies().Length));
            Run("wait 1.5");
            Assert.False(Shows("Scare1") || Shows("Scare2"));
            seen.Add(scared);
        }
        Assert.Equal(2, seen.Count);
    }

    [Fact]
    public void GroundChunksAreMadeAroundOnceAndRemovedAfterLeaving()
    {
        Level(1, "enter GroundTrigger", "enter GroundTrigger");
        var chunks = World.Live.Where(g => g.name == "Field(Clone)" || g.name == "Forest(Clone)").ToArray();
        Assert.Equal(8, chunks.Length);
        // Entering the trigger twice makes 8 chunks only once; the trigger of the chunk at (40, 0,
        // 0) adds 3 more.
        Host.Touch("OnTriggerEnter", chunks.Single(c => c.transform.position.x == 40 && c.transform.position.z == 0).transform.Find("GroundTrigger").gameObject);
        Assert.Equal(11, World.Live.Count(g => g.name == "Field(Clone)" || g.name == "Forest(Clone)"));
        var ground = GameObject.Find("Ground");
        var trigger = ground.transform.Find("GroundTrigger").gameObject;
        // After leaving, the trigger is off at 29.9 s and on again by 30.1 s; ten seconds later
        // the ground itself is gone.
        Run("exit GroundTrigger", "wait 29.9");
        Assert.False(trigger.active);
        Run("wait 0.2");
        Assert.True(trigger.active && ground);
        Run("wait 10");
        Assert.False(ground);
    }

    [Fact]
    public void PortalPaysOnceAndWinsWithThreeStars()
    {
        // Two entries pay once, leaving 50 coins, and win with three stars.
        Level(1, "enter Portal", "enter Portal");
        Assert.Equal(50, PlayerPrefs.GetFloat("coins"));
        Assert.True(Shows("Win") && Shows("Star3") && !Heartbeat().isPlaying);
    }

    [Fact]
    public void PortalLockStaysOnlyWhileTheBossLives()
    {
        Level(1);
        Assert.True(Shows("PortalLock"));
        // Swinging at the Boss for 1.2 s removes both it and the portal lock.
        Run("go 0 17", "look 0 20", "MeleeWeapon.Attack", "wait 1.2");
        Assert.False(Shows("Boss") || Shows("PortalLock"));
    }

    [Fact]
    public void MinimapMarksFollowEnemiesAndGoWithThem()
    {
        Level(1, "wait 1");
        // marks is a lazy query, so each use reads the minimap's children again: positions are
        // each enemy's x and z times 0.05, and after a death the recount is 2.
        var marks = GameObject.Find("miniMap").transform.Cast<Transform>().Select(m => m.localPosition);
        Assert.Equal(Enemies().Select(e => new Vector3(e.transform.position.x * 0.05f, e.transform.position.z * 0.05f, 0)), marks);
        Enemies()[0].GetComponent<EnemyStatus>().ApplyDamage(100, Vector3.forward);
        Run("wait 0.1");
        Assert.Equal(2, marks.Count());
    }

    [Fact]
    public void ShockWaveHurtsAndPushesThePlayer()
    {
        Level(1, "particle ShockWave", "wait 1");
        Assert.Equal("90", Text("HP"));
        var at = GameObject.Find("Player").transform.position;
        // A second after a ShockWave the player stands at (0, 5.1, 10.2).
        Assert.Equal((0, 5.1, 10.2), (Math.Round(at.x, 2), Math.Round(at.y, 2), Math.Round(at.z, 2)));
    }

    [Fact]
    public void TrainComesOnceAtItsStart()
    {
        // Two entries bring one Train, at TrainStart, and remove the trigger.
        Level(1, "enter TrainTrigger", "enter TrainTrigger");
        Assert.Equal(GameObject.Find("TrainStart").transform.position, All("Train(Clone)").Single().transform.position);
        Assert.False(Shows("TrainTrigger"));
    }
}
