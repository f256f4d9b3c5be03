/*
 * Each test loads a level through the harness H, which resets the shared engine, input, time scale
 * and log before building the scene, then drives play by placing the player or car, setting
 * joystick deltas or keys, tapping or pressing named buttons and advancing simulated time with
 * H.Wait. The asserts read active flags, animator parameters, positions, texts, PlayerPrefs and
 * log lines. Because these are global, the harness turns off parallel test runs, and every test
 * depends on H.Load starting from a reset engine.
 */
using UnityEngine;
using Xunit;

/// <summary>One test a job of ../shared/JOBS.md, started as its player or calling script starts it.</summary>
public class JobTests
{
    /// <summary>
    /// Forcing the state to OBJECTIVE1 and calling Objectives() starts the kidnap cut scene
    /// straight away, without first walking to target 0.
    /// </summary>
    [Fact]
    public void KidnapCutSceneHandsTheCarToThePlayer()
    {
        Scene s = H.Load(4);
        s.levels.levelObjectivsState = Levels.LevelObjectivsState.OBJECTIVE1;
        s.levels.Objectives();
        H.Wait(0.1f);
        // At 0.1 s the player, the HUD and the first target are already hidden for the cut scene.
        Assert.False(s.player.gameObject.activeSelf);
        Assert.False(s.hud.activeSelf);
        Assert.False(s.levels.Target[0].gameObject.activeSelf);
        float actorZ = s.kidnap.gangstar.position.z;
        // 4.1 s later (4.2 s in all), the actor has moved forward along z and the police car, its
        // camera and siren are on. The car's controller is still off, so the player cannot drive
        // yet.
        H.Wait(4.1f);
        Assert.True(s.kidnap.gangstar.position.z > actorZ);
        Assert.True(s.kidnap.policeCar.gameObject.activeSelf && s.kidnap.policeCarCam.activeSelf && s.kidnap.policeSiren.activeSelf);
        Assert.True(s.kidnap.Interceptor.GetComponent<Traffic>().enabled);
        Assert.False(s.car.GetComponent<RCCCarControllerV2>().enabled);
        // At 6.2 s in all, which is the same wait Level4KidnapAndPursuit uses, control comes back
        // in the car: the controller, HUD, pursuit and car camera are on and the cut scene object
        // is off.
        H.Wait(2f);
        Assert.False(s.player.gameObject.activeSelf);
        Assert.True(s.car.GetComponent<RCCCarControllerV2>().enabled);
        Assert.True(s.hud.activeSelf && s.kidnap.policePursue.activeSelf && s.kidnap.RccCamera.activeSelf);
        Assert.False(s.kidnap.gameObject.activeSelf);
        Assert.False(s.kidnap.block.GetChild(0).gameObject.activeSelf);
        float carZ = s.car.position.z;
        // Holding W for 1 s must move the car more than 9 units along z, which shows the car the
        // player gets back can be driven.
        H.Key(KeyCode.W, true);
        H.Wait(1);
        Assert.True(s.car.position.z > carZ + 9);
    }

    [Fact]
    public void PartnersWalkThenStop()
    {
        Scene s = H.Load(2);
        // In level 2, tapping the action at target 0 starts the partners' walk.
        H.Reach(s, 0);
        Assert.True(s.partnersWalk.gameObject.activeSelf);
        // At 2.7 s partner1 has walked past z 5. By 3.1 s the walk object is off, and partner1
        // then stays where it stopped for a full second.
        H.Wait(2.7f);
        float z = s.partnersWalk.partner1.position.z;
        Assert.True(z > 5);
        H.Wait(0.4f);
        Assert.False(s.partnersWalk.gameObject.activeSelf);
        z = s.partnersWalk.partner1.position.z;
        H.Wait(1);
        Assert.Equal(z, s.partnersWalk.partner1.position.z);
    }

    [Fact]
    public void JoystickWalksAndTurns()
    {
        Scene s = H.Load(1);
        // A deltaY of 20 held for 1 s is expected to move the player about 5 units along z, which
        // is roughly 5 units a second, with the run blend above 0.9.
        s.player.deltaY = 20;
        H.Wait(1);
        Assert.Equal(Player.PlayerState.UP, s.player.playerState);
        Assert.InRange(s.player.transform.position.z, 4.8f, 5.2f);
        Assert.True(s.player.GetComponent<Animator>().GetFloat(s.player.GetComponent<HashID>().HashId[0]) > 0.9f);
        // Adding deltaX 20 to deltaY 20 gives UP_RIGHT and turns the player to face about 90
        // degrees.
        s.player.deltaX = 20;
        H.Wait(1);
        Assert.Equal(Player.PlayerState.UP_RIGHT, s.player.playerState);
        Assert.InRange(s.player.transform.eulerAngles.y, 85, 95);
        s.player.deltaX = s.player.deltaY = 0;
        // The 0.1 s wait lets the player settle before the reference position is read, so only
        // movement after the stick is let go is compared.
        H.Wait(0.1f);
        Vector3 p = s.player.transform.position;
        H.Wait(0.5f);
        Assert.Equal(Player.PlayerState.IDLE, s.player.playerState);
        Assert.Equal(p, s.player.transform.position);
    }

    [Fact]
    public void KeyboardWalksAfterResumeAndJumps()
    {
        // A pc load starts paused. The asserts expect W to do nothing until Escape has been
        // pressed and released.
        Scene s = H.Load(1, pc: true);
        H.Key(KeyCode.W, true);
        H.Wait(0.5f);
        Assert.Equal(0, s.player.transform.position.z);
        H.Key(KeyCode.W, false);
        H.Key(KeyCode.Escape, true);
        H.Key(KeyCode.Escape, false);
        H.Key(KeyCode.W, true);
        H.Wait(1);
        // After the pause ends, 1 s of W gives 4.5 to 5.2 units, close to the joystick speed.
        Assert.InRange(s.player.transform.position.z, 4.5f, 5.2f);
        H.Key(KeyCode.W, false);
        H.Key(KeyCode.Space, true);
        // On the frame Space goes down the player has not risen yet. 0.3 s later the player is 1
        // to 1.3 units up, and after 1 s more back on the ground.
        Assert.Equal(0, s.player.transform.position.y);
        H.Key(KeyCode.Space, false);
        H.Wait(0.3f);
        Assert.InRange(s.player.transform.position.y, 1, 1.3f);
        H.Wait(1);
        Assert.Equal(0, s.player.transform.position.y);
        // A press right after landing is expected to leave y at 0, while a press 0.2 s later lifts
        // the player above 0.3. So just after landing there is a short time in which Space is not
        // taken.
        H.Key(KeyCode.Space, true);
        H.Key(KeyCode.Space, false);
        H.Wait(0.1f);
        Assert.Equal(0, s.player.transform.position.y);
        H.Wait(0.1f);
        H.Key(KeyCode.Space, true);
        H.Key(KeyCode.Space, false);
        H.Wait(0.1f);
        Assert.True(s.player.transform.position.y > 0.3f);
    }

    [Fact]
    public void AimSwitchesBetweenThirdAndFirstPerson()
    {
        Scene s = H.Load(2);
        int[] hash = s.player.GetComponent<HashID>().HashId;
        Animator animator = s.player.GetComponent<Animator>();
        Transform camera = s.player.mainCam;
        // The first Aim tap switches on first person: the FPS flags, the animator values at
        // hash[2] and hash[3], looking on both mouse axes, and the camera snapped to
        // firstPersonPoint.
        Assert.True(s.Tap("Aim"));
        H.Wait(0.1f);
        Assert.True(s.player.FpsEnable && s.player.GetComponent<MSPFpsme>().Active);
        Assert.Equal(1, animator.GetInteger(hash[2]));
        Assert.True(animator.GetBool(hash[3]));
        Assert.Equal(MouseLook.RotationAxes.MouseXAndY, s.player.GetComponent<MouseLook>().axes);
        Assert.Equal(camera.GetComponent<MainCamera>().firstPersonPoint.position, camera.position);
        // One 0.02 s step with Mouse X at 30 is expected to turn the body to 29 to 31 degrees.
        Input.SetAxis("Mouse X", 30);
        H.Wait(0.02f);
        Assert.InRange(s.player.transform.eulerAngles.y, 29, 31);
        Assert.True(s.Press("FpsUp", true));
        H.Wait(1);
        // One second on FpsUp carries the player more than 2 units from the origin, and letting go
        // returns the player to IDLE at once.
        Assert.True(s.player.transform.position.magnitude > 2);
        Assert.True(s.Press("FpsUp", false));
        Assert.Equal(Player.PlayerState.IDLE, s.player.playerState);
        Assert.True(s.Press("FpsDown", true));
        H.Wait(1);
        s.Press("FpsDown", false);
        // One second on FpsDown brings the player back to within 0.2 units of the origin, so
        // moving forward and moving back go at the same speed.
        Assert.True(s.player.transform.position.magnitude < 0.2f);
        // A second Aim tap undoes each change, leaving only the X mouse axis and putting the
        // camera at thirdPersonPoint.
        Assert.True(s.Tap("Aim"));
        H.Wait(0.1f);
        Assert.False(s.player.FpsEnable || s.player.GetComponent<MSPFpsme>().Active);
        Assert.False(animator.GetBool(hash[3]));
        Assert.Equal(MouseLook.RotationAxes.MouseX, s.player.GetComponent<MouseLook>().axes);
        Assert.Equal(camera.GetComponent<MainCamera>().thirdPersonPoint.position, camera.position);
    }

    [Fact]
    public void ShootingHitsThePoliceUnderTheCrosshair()
    {
        Scene s = H.Load(5);
        Police officer = s.police[0];
        // The officer stands 12 units straight ahead of the player at the origin, under the
        // crosshair once aiming is on.
        H.Place(officer, 0, 12);
        s.Tap("Aim");
        H.Wait(0.1f);
        Assert.True(s.Press("Shoot", true));
        H.Wait(0.04f);
        // The clip counter starts at 30. One shot in the first 0.04 s leaves 29 and already lowers
        // the officer's health below 3.
        Assert.Equal("29", s.weapons.txtBullet.text);
        Assert.True(s.weapons.WeaponList[0].Muzzle.activeSelf);
        Assert.True(officer.health < 3);
        H.Wait(0.5f);
        // Holding fire 0.5 s more adds two shots, 27 in all. After release the count stays at 27,
        // the muzzle flash goes off and the officer is dead.
        Assert.Equal("27", s.weapons.txtBullet.text);
        s.Press("Shoot", false);
        H.Wait(0.5f);
        Assert.Equal("27", s.weapons.txtBullet.text);
        Assert.False(s.weapons.WeaponList[0].Muzzle.activeSelf);
        Assert.True(officer.die);
    }

    [Fact]
    public void PoliceShootDieAndTheNextComes()
    {
        Scene s = H.Load(5);
        Police officer = s.police[0];
        // After 6 s the officer has come within its radius and shot the player below 100 health.
        H.Wait(6);
        Assert.True(officer.insideRedius);
        Assert.True(s.player.Health < 100);
        // Moving the player 200 units away, plus one frame, takes the player out of range. The
        // health read after that must not change over the next 5 s.
        H.Place(s.player, -200, 0);
        Engine.Frame();
        int health = s.player.Health;
        H.Wait(5);
        Assert.False(officer.insideRedius);
        Assert.Equal(health, s.player.Health);
        // Within 1 s of zero health the officer is in DIE and its agent has stopped. About 3.1 s
        // after the death, two officers are left under policeThere and officer 2 has been switched
        // on.
        officer.health = 0;
        H.Wait(1);
        Assert.Equal(Police.EnemyState.DIE, officer.enemyState);
        Assert.Equal(0, officer.GetComponent<UnityEngine.AI.NavMeshAgent>().speed);
        H.Wait(2.1f);
        Assert.Equal(2, s.policeThere.transform.childCount);
        Assert.True(s.police[2].gameObject.activeSelf);
    }

    [Fact]
    public void HitsCountDownAndTrafficKnocksDown()
    {
        Scene s = H.Load(1);
        // One hit from full health shows "99%", so each hit takes one point, and it sets the
        // blinking bar's Hurt flag.
        s.player.GetHit();
        Assert.Equal("99%", s.player.HealthPercentTxt.text);
        Assert.True(s.player.BlinkingBar.GetComponent<Animator>().GetBool("Hurt"));
        // A traffic car placed 2.8 units beside the player knocks the player down to EMPTY.
        H.Place(s.trafficCar, -2.8f, 0);
        H.Wait(0.1f);
        Assert.Equal(Player.PlayerState.EMPTY, s.player.playerState);
        // With the stick held forward the player cannot move for 2.8 s but moves by 3.1 s, so the
        // knock down lasts about 3 s.
        s.player.deltaY = 20;
        H.Wait(2.8f);
        Assert.Equal(0, s.player.transform.position.z);
        H.Wait(0.3f);
        Assert.True(s.player.transform.position.z > 0);
    }

    [Fact]
    public void CarIntoWaterFailsTheMission()
    {
        Scene s = H.Load(1);
        // The car is placed 11 units along x from the water. That fails the mission, kills the
        // player and writes GameOver, and time stops within 3 s.
        H.Place(s.car, s.water.position.x + 11, 0);
        H.Wait(0.1f);
        Assert.True(H.Screen(s.levels.MissionFailed));
        Assert.True(s.player.playerDie);
        Assert.Equal(1, PlayerPrefs.GetInt("GameOver"));
        H.Wait(3);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void Level1FourTargetsInTurn()
    {
        Scene s = H.Load(1);
        s.Tap("Pause");
        // Three targets are reached by walking straight ahead: 1.6 s for the first and 2 s for
        // each later one. Each tap makes the next target current, puts its sprite on the objective
        // button and drops the complete message.
        for (int i = 0; i < 3; i++)
        {
            Assert.True(s.levels.Target[i].GetChild(0).gameObject.activeSelf);
            s.player.deltaY = 20;
            H.Wait(i == 0 ? 1.6f : 2);
            s.player.deltaY = 0;
            H.Wait(0.1f);
            Assert.True(s.Tap("Objective"));
            H.Wait(0.1f);
            Assert.Equal(s.levels.Target[i + 1], s.levels.currentObjectiv);
            Assert.Equal(H.Target(s, i + 1).sprite, s.buttons["Objective"].button.GetComponent<UnityEngine.UI.Image>().sprite);
            Assert.True(s.levels.MessageObjectiveComplete.GetComponent<Animator>().GetBool("Down"));
        }
        // After the loop, target 0 has been found and moved to its run point, and the player is in
        // the car with the player object hidden.
        Assert.True(H.Target(s, 0).found);
        Assert.Equal(H.Target(s, 0).runPoint.position, s.levels.Target[0].position);
        Assert.True(s.levels.isInCar);
        Assert.False(s.player.gameObject.activeSelf);
        H.Key(KeyCode.W, true);
        // 5.5 s of driving reaches the last target, and that tap completes the mission.
        H.Wait(5.5f);
        H.Key(KeyCode.W, false);
        Assert.True(s.Tap("Objective"));
        Assert.True(H.Screen(s.levels.MissionComplete));
    }

    [Fact]
    public void Level2RobberyPoliceAndGetaway()
    {
        Scene s = H.Load(2);
        // Reaching target 0 hides the HUD and starts the police cut scene: CCTV comes on by 1.2 s,
        // the action camera by 3.2 s, and the police and HUD by 6.2 s, when play resumes.
        H.Reach(s, 0);
        Assert.False(s.hud.activeSelf);
        Assert.True(s.levels.policeCarsCutScene.activeSelf);
        H.Wait(1);
        Assert.True(s.levels.CCTV.activeSelf);
        H.Wait(2);
        Assert.True(s.levels.policeActionCamera.activeSelf);
        H.Wait(3);
        Assert.True(s.policeThere.activeSelf && s.hud.activeSelf);
        Assert.False(s.player.isCutScene);
        // Four rounds of killing every active officer move the level to OBJECTIVE2. partner1 then
        // stands at partner1Pos with rob off, and the car button is shown.
        H.KillPolice(s, 4);
        Assert.Equal(Levels.LevelObjectivsState.OBJECTIVE2, s.levels.levelObjectivsState);
        Assert.True(s.levels.partner1.activeSelf && H.Shows(s, "Car"));
        Assert.False(s.levels.partner1.GetComponent<Partner>().rob);
        Assert.Equal(s.levels.partner1Pos.position, s.levels.partner1.transform.position);
        s.Tap("Car");
        // This last target is reached with the button named UIobjective, not Objective, and no
        // exception may have been logged along the way.
        H.Drive(s, 2, "UIobjective");
        Assert.True(H.Screen(s.levels.MissionComplete));
        Assert.False(H.Logged("Exception"));
    }

    [Fact]
    public void Level3BriefcaseDrop()
    {
        Scene s = H.Load(3);
        // At target 0 the briefcase moves from the objective into the player's hand, and at target
        // 1 it is set down there and leaves the hand.
        H.Reach(s, 0);
        Assert.True(s.levels.playerBriefcase.activeSelf);
        Assert.False(s.levels.objective1Briefcase.activeSelf);
        H.Reach(s, 1);
        Assert.True(s.levels.objective2Briefcase.activeSelf);
        Assert.False(s.levels.playerBriefcase.activeInHierarchy);
        s.Tap("Car");
        H.Drive(s, 2);
        Assert.True(H.Screen(s.levels.MissionComplete));
    }

    [Fact]
    public void Level4KidnapAndPursuit()
    {
        Scene s = H.Load(4);
        // Placing the player at z 11.5 is close enough to set OBJECTIVE1 and make target 0 run
        // away. After 1 s the target is past z 17 and the objective button is hidden.
        H.Place(s.player, 0, 11.5f);
        H.Wait(0.1f);
        Assert.Equal(Levels.LevelObjectivsState.OBJECTIVE1, s.levels.levelObjectivsState);
        Assert.True(s.levels.Target[0].GetComponent<Animator>().GetBool("PeopleRun2"));
        H.Wait(1);
        Assert.True(s.levels.Target[0].position.z > 17);
        Assert.False(H.Shows(s, "Objective"));
        // Walking forward for 2 s catches up with the target, so the objective button can be
        // tapped again.
        s.player.deltaY = 20;
        H.Wait(2);
        s.player.deltaY = 0;
        Assert.True(s.Tap("Objective"));
        // The 6.2 s wait covers the kidnap cut scene, after which the car can be driven. 3 s of W
        // brings in the first pursuit car.
        H.Wait(6.2f);
        Assert.True(s.car.GetComponent<RCCCarControllerV2>().enabled);
        H.Key(KeyCode.W, true);
        H.Wait(3);
        Assert.True(s.levels.policePursue[0].activeSelf);
        H.Key(KeyCode.W, false);
        H.Drive(s, 1);
        Assert.True(H.Screen(s.levels.MissionComplete));
    }

    [Fact]
    public void Level5ClearThePoliceThenDrive()
    {
        Scene s = H.Load(5);
        // Two rounds of kills clear level 5's police. The state stays OBJECTIVE1, and the car
        // button and target 1 appear.
        H.KillPolice(s, 2);
        Assert.Equal(Levels.LevelObjectivsState.OBJECTIVE1, s.levels.levelObjectivsState);
        Assert.True(H.Shows(s, "Car") && s.levels.Target[1].gameObject.activeSelf);
        s.Tap("Car");
        H.Drive(s, 1);
        Assert.True(H.Screen(s.levels.MissionComplete));
    }

    [Fact]
    public void MissionCompleteThenNextLevel()
    {
        Scene s = H.Load(3);
        // Completing level 3 unlocks Level4 and sets LevelClear in PlayerPrefs, logs the level
        // clear ad, shows the complete screen and hides the HUD. Time is frozen by 3.1 s.
        s.levels.MissionCompleted();
        Assert.Equal(1, PlayerPrefs.GetInt("Level4"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelClear"));
        Assert.True(H.Logged("Ad requested: level clear"));
        Assert.True(H.Screen(s.levels.MissionComplete));
        Assert.False(s.hud.activeSelf);
        H.Wait(3.1f);
        Assert.Equal(0, Time.timeScale);
        // Next loads level 4, and after two more frames the asserts expect the new level with time
        // running again.
        Assert.True(s.Tap("Next"));
        Engine.Frame();
        Engine.Frame();
        Assert.Equal(4, Scene.Current.level);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void MissionFailedAsCallersAskForIt()
    {
        Scene s = H.Load(2);
        // Missionfailed logs the game over ad, shows the failed screen, hides the HUD and freezes
        // time by 3.1 s.
        s.levels.Missionfailed();
        Assert.True(H.Logged("Ad requested: game over"));
        Assert.True(H.Screen(s.levels.MissionFailed));
        Assert.False(s.hud.activeSelf);
        H.Wait(3.1f);
        Assert.Equal(0, Time.timeScale);

        s = H.Load(2);
        // The MissiionFailed2 coroutine shows the same screen and freezes time within 3.2 s, but
        // logs no ad.
        s.levels.StartCoroutine(s.levels.MissiionFailed2());
        Assert.True(H.Screen(s.levels.MissionFailed));
        H.Wait(3.2f);
        Assert.Equal(0, Time.timeScale);
        Assert.False(H.Logged("Ad requested"));

        s = H.Load(2);
        // GameOver shows the failed screen within 4 s but leaves time running.
        s.levels.GameOver();
        H.Wait(4);
        Assert.True(H.Screen(s.levels.MissionFailed));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PauseAndResume()
    {
        Scene s = H.Load(2, pc: true);
        // A pc load starts with both the level and the player paused. Escape clears both pauses
        // and turns mouse look on.
        Assert.True(s.levels.isPause && s.player.isPause);
        H.Key(KeyCode.Escape, true);
        H.Key(KeyCode.Escape, false);
        Assert.False(s.levels.isPause || s.player.isPause);
        Assert.True(s.player.GetComponent<MouseLook>().enabled);
        // A Pause tap sets the pause at once and runs the menu animation. Time stops only after
        // about 1.1 s, and mouse look is then off.
        Assert.True(s.Tap("Pause"));
        Assert.True(s.levels.isPause);
        Assert.True(s.levels.pauseMenu.GetComponent<Animator>().GetBool("PauseFarword"));
        H.Wait(1.1f);
        Assert.Equal(0, Time.timeScale);
        Assert.False(s.player.GetComponent<MouseLook>().enabled);
        // The second tap restores time and mouse look right away, with no delay.
        s.Tap("Pause");
        Assert.Equal(1, Time.timeScale);
        Assert.True(s.player.GetComponent<MouseLook>().enabled && !s.player.isPause);
    }

    [Fact]
    public void TimerShowsMinutesAndSeconds()
    {
        Scene s = H.Load(1);
        // After 2.1 s the timer shows two-digit minutes and seconds, "00:02".
        H.Wait(2.1f);
        Assert.Equal("00:02", s.levels.txtTimer.text);
    }

    [Fact]
    public void CarButtonGetsInAndOut()
    {
        Scene s = H.Load(3);
        // The Car button hides the player and its camera, starts the car controller and swaps the
        // minimap icon. It also makes the car the object target 0 follows.
        Assert.True(s.Tap("Car"));
        H.Wait(0.1f);
        Assert.True(s.levels.isInCar && s.car.GetComponent<RCCCarControllerV2>().enabled);
        Assert.False(s.player.gameObject.activeSelf || s.player.mainCam.gameObject.activeSelf);
        Assert.True(s.levels.MiniMapCar.activeSelf && !s.levels.MiniMapGanstar.activeSelf);
        Assert.Equal(s.car, H.Target(s, 0).player);
        H.Key(KeyCode.W, true);
        H.Wait(1);
        H.Key(KeyCode.W, false);
        Assert.True(s.car.position.z > 9);
        // Tapping the Car button again puts the player back within 3 units of the car, with the
        // player's camera, and target 0 follows the player again.
        Assert.True(s.Tap("Car"));
        H.Wait(0.1f);
        Assert.False(s.levels.isInCar || s.car.GetComponent<RCCCarControllerV2>().enabled);
        Assert.True(s.player.gameObject.activeSelf && s.player.mainCam.gameObject.activeSelf);
        Assert.True(Vector3.Distance(s.player.transform.position, s.car.position) < 3);
        Assert.Equal(s.player.transform, H.Target(s, 0).player);
        Assert.True(s.levels.MiniMapGanstar.activeSelf && !s.levels.MiniMapCar.activeSelf);
    }

    [Fact]
    public void SirenLightsTakeTurns()
    {
        Scene s = H.Load(1);
        // The two lights swap about every 0.25 s: light2 is lit at 0.26 s and light1 again at 0.51
        // s.
        Assert.True(s.siren.light1.activeSelf && !s.siren.light2.activeSelf);
        H.Wait(0.26f);
        Assert.True(!s.siren.light1.activeSelf && s.siren.light2.activeSelf);
        H.Wait(0.25f);
        Assert.True(s.siren.light1.activeSelf && !s.siren.light2.activeSelf);
    }
}
