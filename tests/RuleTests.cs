/*
 * These tests pin single rules the jobs rely on: joystick thresholds and key priority, input
 * across a pause, police distance bands, line of sight, patrol and respawn, health bars,
 * reloading, objective order, the pause ad and the timer. Most set one input or value, run a frame
 * or a short wait through the harness, and check one state. Each test starts from H.Load, so
 * earlier tests leave nothing behind.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on, where a fault would hide.</summary>
public class RuleTests
{
    /// <summary>
    /// Sets both joystick deltas, runs one frame so the player reads them and returns the state
    /// that results. The deltas stay set for the next call.
    /// </summary>
    static Player.PlayerState Stick(Scene s, int x, int y)
    {
        s.player.deltaX = x;
        s.player.deltaY = y;
        Engine.Frame();
        return s.player.playerState;
    }

    [Fact]
    public void JoystickDeltasPickStates()
    {
        Scene s = H.Load(1);
        // A small x of 5 with y at 10 or 20 still gives UP. The expected sign mapping is that (20,
        // 0) gives LEFT and (-20, 3) gives RIGHT.
        Assert.Equal(Player.PlayerState.UP, Stick(s, 5, 20));
        Assert.Equal(Player.PlayerState.UP, Stick(s, 5, 10));
        Assert.Equal(Player.PlayerState.DOWN, Stick(s, 0, -20));
        Assert.Equal(Player.PlayerState.UP_RIGHT, Stick(s, 20, 20));
        Assert.Equal(Player.PlayerState.UP_LEFT, Stick(s, -20, 20));
        Assert.Equal(Player.PlayerState.DOWN_RIGH, Stick(s, 20, -20));
        Assert.Equal(Player.PlayerState.DOWN_LEFT, Stick(s, -20, -20));
        Assert.Equal(Player.PlayerState.LEFT, Stick(s, 20, 0));
        Assert.Equal(Player.PlayerState.RIGHT, Stick(s, -20, 3));
        Assert.Equal(Player.PlayerState.IDLE, Stick(s, 0, 0));
        Stick(s, 0, 0);
        // The extra idle frame comes first. Then, with the reset flag set, the next frame clears
        // deltaY and leaves the player IDLE with Speed 0 even though 20 was just given.
        s.player.ResetAllVariableCall = true;
        Stick(s, 0, 20);
        Assert.Equal(0, s.player.deltaY);
        Assert.Equal(Player.PlayerState.IDLE, s.player.playerState);
        Assert.Equal(0, s.player.Speed);
    }

    [Fact]
    public void KeysResolveByPriorityAndRightClickSwitchesOnlyInGunLevels()
    {
        Scene s = H.Load(2, pc: true);
        // Escape is left held. One frame with it down is enough to end the pause.
        H.Key(KeyCode.Escape, true);
        // With all four keys held, W wins, then S, then D, then A, as each key is released in
        // turn.
        foreach (KeyCode k in new[] { KeyCode.A, KeyCode.D, KeyCode.S, KeyCode.W }) Input.SetKey(k, true);
        Engine.Frame();
        Assert.Equal(Player.PlayerState.UP, s.player.playerState);
        H.Key(KeyCode.W, false);
        Assert.Equal(Player.PlayerState.DOWN, s.player.playerState);
        H.Key(KeyCode.S, false);
        Assert.Equal(Player.PlayerState.RIGHT, s.player.playerState);
        H.Key(KeyCode.D, false);
        Assert.Equal(Player.PlayerState.LEFT, s.player.playerState);
        H.Key(KeyCode.A, false);
        Assert.Equal(Player.PlayerState.IDLE, s.player.playerState);
        // A right click switches to first person in level 2, but not in level 1.
        Input.SetMouseButton(1, true);
        Engine.Frame();
        Assert.True(s.player.FpsEnable && s.player.mainCam.GetComponent<MainCamera>().firstPerson);

        s = H.Load(1, pc: true);
        H.Key(KeyCode.Escape, true);
        Input.SetMouseButton(1, true);
        Engine.Frame();
        Assert.False(s.player.FpsEnable);
    }

    [Fact]
    public void KeyLetGoDuringPauseIsNotHeldAfterIt()
    {
        Scene s = H.Load(1, pc: true);
        // W is held before a pause and released during it. After the second resume the player must
        // not move, so the release is not lost while paused.
        H.Key(KeyCode.Escape, true);
        H.Key(KeyCode.Escape, false);
        H.Key(KeyCode.W, true);
        H.Key(KeyCode.Escape, true);
        H.Key(KeyCode.Escape, false);
        H.Key(KeyCode.W, false);
        H.Key(KeyCode.Escape, true);
        H.Key(KeyCode.Escape, false);
        float z = s.player.transform.position.z;
        H.Wait(1);
        Assert.Equal(z, s.player.transform.position.z);
    }

    [Fact]
    public void PoliceDistanceBandsObstacleCarAndBullet()
    {
        Scene s = H.Load(5);
        Police officer = s.police[0];
        var agent = officer.GetComponent<UnityEngine.AI.NavMeshAgent>();
        Animator animator = officer.GetComponent<Animator>();
        // Officer 1 is switched off so only officer 0 acts on the player at the origin.
        s.police[1].gameObject.SetActive(false);
        // At 20 units the agent runs at speed 4 with the flag at HashIDs[8] set. At 10 units it
        // walks at 1 with that flag cleared. At 6 units it stops, and the flag at HashIDs[7] is
        // off.
        H.Place(officer, 0, 20);
        Engine.Frame();
        Assert.Equal(4, agent.speed);
        Assert.True(animator.GetBool(officer.HashIDs[8]));
        H.Place(officer, 0, 10);
        Engine.Frame();
        Assert.Equal(1, agent.speed);
        Assert.False(animator.GetBool(officer.HashIDs[8]));
        H.Place(officer, 0, 6);
        Engine.Frame();
        Assert.Equal(0, agent.speed);
        Assert.False(animator.GetBool(officer.HashIDs[7]));

        // A crate tagged Obstacle at z 3 sits between the officer at 6 and the player. For 5 s no
        // shot lands, and once it is destroyed the player is hit within the next 5 s.
        var obstacle = new GameObject("Crate") { tag = "Obstacle" };
        obstacle.AddComponent<SphereCollider>().radius = 1.5f;
        H.Place(obstacle.transform, 0, 3);
        H.Wait(5);
        Assert.True(officer.isAnythingBewteen);
        Assert.Equal(100, s.player.Health);
        Object.Destroy(obstacle);
        H.Wait(5);
        Assert.True(s.player.Health < 100);

        // A bullet placed on the officer takes one point, leaving health at 2, and the bullet is
        // switched off.
        var bullet = new GameObject("Bullet") { tag = "Bullet" };
        bullet.AddComponent<SphereCollider>().radius = 0.1f;
        H.Place(bullet.transform, 0, 6);
        H.Wait(0.1f);
        Assert.Equal(2, officer.health);
        Assert.False(bullet.activeInHierarchy);

        // The car placed 2.5 units from the officer kills it and turns off its collider.
        H.Place(s.car, 0, 8.5f);
        H.Wait(0.1f);
        Assert.True(officer.die);
        Assert.False(officer.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void PolicePatrolBetweenTwoPointsAfterIdle()
    {
        Scene s = H.Load(5);
        Police officer = s.police[0];
        H.Place(s.player, 0, -200);
        H.Wait(0.1f);
        // With the player far away, setting CHANGE makes the officer walk to point 1 and idle
        // within 3 s. After 2 s it patrols toward index 0, and 2 s later it stands on point 0.
        officer.enemyState = Police.EnemyState.CHANGE;
        H.Wait(3);
        Assert.Equal(Police.EnemyState.IDLE, officer.enemyState);
        Assert.True(Vector3.Distance(officer.PatrollingPoints[1].position, officer.transform.position) < 0.01f);
        H.Wait(2);
        Assert.Equal(Police.EnemyState.PATROLLING, officer.enemyState);
        Assert.Equal(0, officer.index);
        H.Wait(2);
        Assert.True(Vector3.Distance(officer.PatrollingPoints[0].position, officer.transform.position) < 0.01f);
    }

    [Fact]
    public void EachDeathBringsOneOfficerUntilNoneAreLeft()
    {
        Scene s = H.Load(2);
        // Officer 0's death brings officer 2 only. The deaths of 1 and 2 in the same round bring
        // just officer 3, leaving the counter at 2 and one child under policeThere.
        s.policeThere.SetActive(true);
        H.Place(s.player, 0, -200);
        s.police[0].health = 0;
        H.Wait(3.1f);
        Assert.True(s.police[2].gameObject.activeSelf);
        Assert.False(s.police[3].gameObject.activeSelf);
        s.police[1].health = 0;
        s.police[2].health = 0;
        H.Wait(3.1f);
        Assert.True(s.police[3].gameObject.activeSelf);
        Assert.Equal(2, s.levels.policeGenerateCounter);
        Assert.Equal(1, s.policeThere.transform.childCount);
        Assert.False(H.Logged("Exception"));
    }

    [Fact]
    public void HealthBarsEveryElevenHitsAndDeathAfterZero()
    {
        Scene s = H.Load(1);
        // From 23 health, 11 hits turn off the first bar image and leave the second one on.
        s.player.Health = 23;
        for (int i = 0; i < 11; i++) s.player.GetHit();
        Assert.False(s.player.HealthImage[0].enabled);
        Assert.True(s.player.HealthImage[1].enabled);
        // 12 more hits reach 0%, and the second image goes off. The player dies only on the next
        // hit after zero.
        for (int i = 0; i < 12; i++) s.player.GetHit();
        Assert.False(s.player.HealthImage[1].enabled);
        Assert.Equal("0%", s.player.HealthPercentTxt.text);
        Assert.False(s.player.playerDie);
        s.player.GetHit();
        Assert.True(s.player.playerDie);
        Assert.True(H.Screen(s.levels.MissionFailed));
        // After the death, 5.1 s later the HUD is hidden and time is frozen.
        H.Wait(5.1f);
        Assert.False(s.hud.activeSelf);
        Assert.Equal(0, Time.timeScale);

        s = H.Load(1);
        // Moving the water to the player's side at x -10 also kills the player.
        H.Place(s.water, -10, 0);
        H.Wait(0.1f);
        Assert.True(s.player.playerDie);
        Assert.True(H.Screen(s.levels.MissionFailed));
    }

    [Fact]
    public void EmptyClipReloadsItselfToNinetyNine()
    {
        Scene s = H.Load(2);
        // A clip of one bullet empties on the first shot and starts loading. While loading, both
        // Reload and Aim taps are refused.
        s.weapons.WeaponList[0].bulletperClip = 1;
        s.Press("Shoot", true);
        H.Wait(0.1f);
        Assert.True(s.weapons.isLoadingWeapon);
        Assert.False(s.Tap("Reload") || s.Tap("Aim"));
        // After 2 s the counter shows "99" and Reload can be tapped again. A manual reload with a
        // clip of 5 also ends at "99" after 2.1 s.
        H.Wait(2);
        Assert.Equal("99", s.weapons.txtBullet.text);
        Assert.True(s.weapons.Reload.interactable);
        s.Press("Shoot", false);
        s.weapons.WeaponList[0].bulletperClip = 5;
        Assert.True(s.Tap("Reload"));
        H.Wait(2.1f);
        Assert.Equal("99", s.weapons.txtBullet.text);
    }

    [Fact]
    public void KeyboardFiresWithLeftButtonAndReloadsWithR()
    {
        Scene s = H.Load(2, pc: true);
        H.Key(KeyCode.Escape, true);
        // The left button fires nothing when not aiming, so the count stays at 30. After a right
        // click turns on aim, 0.3 s of firing leaves 28.
        Input.SetMouseButton(0, true);
        H.Wait(0.5f);
        Assert.Equal("30", s.weapons.txtBullet.text);
        Input.SetMouseButton(0, false);
        Input.SetMouseButton(1, true);
        Engine.Frame();
        Input.SetMouseButton(0, true);
        H.Wait(0.3f);
        Input.SetMouseButton(0, false);
        Assert.Equal("28", s.weapons.txtBullet.text);
        // Pressing R starts loading on the same frame, and the counter reads "99" 2.1 s later.
        H.Key(KeyCode.R, true);
        Assert.True(s.weapons.isLoadingWeapon);
        H.Wait(2.1f);
        Assert.Equal("99", s.weapons.txtBullet.text);
    }

    [Fact]
    public void ObjectivesAdvanceInEachLevelsOrder()
    {
        // These are the states after each call of Objectives(), one string for each level from 1
        // to 5. Level 1 starts at OBJECTIVE2, level 3 stays at OBJECTIVE2 on its last call, and
        // level 5 stays at OBJECTIVE1.
        var orders = new[] {
            "OBJECTIVE2 OBJECTIVE3 OBJECTIVE4 OBJECTIVE5",
            "OBJECTIVE1 OBJECTIVE2 OBJECTIVE3",
            "OBJECTIVE1 OBJECTIVE2 OBJECTIVE2",
            "OBJECTIVE1 OBJECTIVE2 OBJECTIVE3",
            "OBJECTIVE1 OBJECTIVE1" };
        for (int level = 1; level <= 5; level++)
        {
            Scene s = H.Load(level);
            var states = new System.Collections.Generic.List<string>();
            foreach (string unused in orders[level - 1].Split(' '))
            {
                // The complete screen must stay hidden before every call, and show only after the
                // last call of each level.
                Assert.False(H.Screen(s.levels.MissionComplete));
                s.levels.Objectives();
                states.Add(s.levels.levelObjectivsState.ToString());
            }
            Assert.Equal(orders[level - 1], string.Join(" ", states));
            Assert.True(H.Screen(s.levels.MissionComplete));
        }
    }

    [Fact]
    public void PauseAdOncePerLevelAndFreezeOnlyWhilePaused()
    {
        Scene s = H.Load(1);
        s.Tap("Pause");
        s.Tap("Pause");
        H.Wait(0.5f);
        s.Tap("Pause");
        H.Wait(1);
        // The 1 s wait after the third tap leaves time at 1, while 1.1 s after the fourth tap time
        // is 0.
        Assert.Equal(1, Time.timeScale);
        s.Tap("Pause");
        H.Wait(1.1f);
        Assert.Equal(0, Time.timeScale);
        // Across four taps in one load the pause ad is logged once. A fresh load logs it again, so
        // the limit applies to each level load.
        Assert.Single(Engine.log.FindAll(line => line == "Ad requested: pause"));
        s = H.Load(1);
        s.Tap("Pause");
        s.Tap("Pause");
        Assert.True(H.Logged("Ad requested: pause"));
    }

    [Fact]
    public void TimerFormatsAndStopsWithTime()
    {
        Scene s = H.Load(1);
        // 125.4 s is shown as 02:05. The one frame adds about 0.02, giving 125.42, and the frozen
        // second adds nothing.
        s.levels.timer = 125.4f;
        Engine.Frame();
        Assert.Equal("02:05", s.levels.txtTimer.text);
        Time.timeScale = 0;
        H.Wait(1);
        Assert.Equal(125.42f, s.levels.timer, 3);
    }

    [Fact]
    public void PursuitCarsAreReachedInTurn()
    {
        Scene s = H.Load(4);
        // This forces the kidnap step as in the cut scene test, so the pursuit cars can be checked
        // straight away.
        s.levels.levelObjectivsState = Levels.LevelObjectivsState.OBJECTIVE1;
        s.levels.Objectives();
        // With the car at z 110 only pursuit car 1 is on. Moving the car to z 50 switches on
        // pursuit car 0.
        H.Place(s.car, 10, 110);
        H.Wait(0.3f);
        Assert.True(s.levels.policePursue[1].activeSelf);
        Assert.False(s.levels.policePursue[0].activeSelf);
        H.Place(s.car, 10, 50);
        H.Wait(0.3f);
        Assert.True(s.levels.policePursue[0].activeSelf);
    }
}
