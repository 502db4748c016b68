// The levels: their flow, the bus and its stops, the dino, the shooter, enemies and cameras.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Level saves the vehicle index through the prefs callback, which Play.Start runs before it
    /// registers scenes and loads the splash. It then switches straight to the named scene and runs
    /// half a second so that scene's objects start. The default 0 keeps the bus, and the shooter
    /// tests pass 1.
    /// </summary>
    static void Level(string scene, int balloon = 0)
    {
        Play.Start(() => PlayerPrefsData.SaveBalloon(balloon));
        SceneManager.LoadScene(scene);
        Host.Run(0.5f);
    }

    /// <summary>
    /// Drives one level through its whole flow. The counter starts at 0/1 with Stop1 as the target,
    /// and a score of 15 reads "15". Losing shows the continue panel and logs one motor stop. Watch
    /// resumes play, and AddObstacles(-1) moves the counter to 1/1, which must open Complete.
    /// </summary>
    [Fact]
    public void LevelCountsScoresLosesContinuesAndCompletes()
    {
        Level("Level0");
        Host.Run(2);
        Assert.Equal("0/1", Play.Get<Text>("Counter").text);
        Assert.True(Play.Get<ActionTriggerer>("Stop1").isTarget);
        var level = LevelController.Instance;
        level.AddScore(15);
        Assert.Equal("15", Play.Get<Text>("Score").text);
        level.Lose();
        Assert.True(Play.Find("ContinuePanel").activeSelf);
        // Count matches every log line containing the text, so the lose path must log the motor
        // stop exactly once.
        Assert.Equal(1, Play.Count("Sound: motor stopped"));
        Play.Do("click Watch");
        Assert.True(level.playing);
        Assert.False(Play.Find("ContinuePanel").activeSelf);
        level.AddObstacles(-1);
        Assert.Equal("1/1", Play.Get<Text>("Counter").text);
        Assert.True(Play.Find("Complete").activeSelf);
        // Next on the Complete panel returns to the splash scene with the challenges panel already
        // open, not the bare splash.
        Play.Do("click Complete/Next", "wait 1.5");
        Assert.Equal("SplashScene", Play.Scene);
        Assert.True(Play.Find("ChallengesPanel").activeSelf);
    }

    /// <summary>
    /// At start the truck's movement is off, the bus arrow points along +x and Action is greyed
    /// out. Four seconds of throttle and one of coasting must leave the bus between z 13 and 27,
    /// inside the first stop's zone, where Action becomes usable.
    /// </summary>
    [Fact]
    public void BusDrivesToItsStopWherePassengersBoard()
    {
        Level("Level0");
        Assert.False(Play.Get<CarMovement>("Truck").enabled);
        Assert.True(Play.Find("Bus/Arrow").transform.forward.x > 0);
        Assert.False(Play.Get<Button>("Bus/Action").interactable);
        Play.Do("down W", "wait 4", "up W", "wait 1");
        Assert.InRange(Play.Find("Bus").transform.position.z, 13, 27);
        Assert.True(Play.Get<Button>("Bus/Action").interactable);
        // Acting at a stop boards its passenger, so Passenger0 hides, the target moves to Stop2
        // and Action greys out until the next stop is reached.
        Play.Do("click Bus/Action", "wait 3");
        Assert.False(Play.Find("Stop1/Passenger0").activeSelf);
        Assert.True(Play.Get<ActionTriggerer>("Stop2").isTarget);
        Assert.False(Play.Get<Button>("Bus/Action").interactable);
        // The second stop ends the route and completes the level; Escape then lands on the
        // challenges panel.
        Play.Do("down W", "wait 4", "up W", "wait 2", "click Bus/Action", "wait 3");
        Assert.True(Play.Find("Complete").activeSelf);
        Play.Do("tap Escape", "wait 1.5");
        Assert.True(Play.Find("ChallengesPanel").activeSelf);
    }

    [Fact]
    public void BusSteersReversesBoostsAndStopsOnCollision()
    {
        Level("Level0");
        var bus = Play.Get<CarMovement>("Bus");
        // With the time scale at 0, a second of held W must leave MovSpeed at 0. This means
        // acceleration follows scaled time and not raw frames.
        Time.timeScale = 0;
        Play.Do("down W", "wait 1");
        Assert.Equal(0, bus.MovSpeed);
        Time.timeScale = 1;
        Play.Do("wait 1", "down D", "wait 0.3", "up D");
        // Holding D for 0.3 s must yaw the bus to the right, into 1..90 degrees.
        Assert.InRange(bus.transform.eulerAngles.y, 1, 90);
        // After three seconds of coasting, a Brake click switches the button to the sprite named
        // brake. W then drives backwards, so MovSpeed goes below zero.
        Play.Do("up W", "wait 3", "click Bus/Brake");
        Assert.Equal("brake", Play.Get<Image>("Bus/Brake").sprite.name);
        Play.Do("down W", "wait 1", "up W");
        Assert.True(bus.MovSpeed < 0);
        // A second Brake click returns to forward drive. Boost must then lift MovSpeed above
        // MaxSpeed, show the particle and disable the Boost button.
        Play.Do("click Bus/Brake", "click Bus/Boost", "wait 1.5");
        Assert.True(bus.MovSpeed > bus.MaxSpeed);
        Assert.True(Play.Find("Bus/BoostParticle").activeSelf);
        Assert.False(Play.Get<Button>("Bus/Boost").interactable);
        // The camera button toggles Camera1 off and then on again. The three-second wait also
        // outlasts the boost, so its particle is hidden by the later check.
        Play.Do("click Bus/Camera");
        Assert.False(Play.Find("Bus/Camera1").activeSelf);
        Play.Do("wait 3", "click Bus/Camera");
        Assert.True(Play.Find("Bus/Camera1").activeSelf);
        Assert.False(Play.Find("Bus/BoostParticle").activeSelf);
        Play.Do("down W", "wait 1", "up W");
        // A collider tagged Floor placed under the bus must leave it moving. An untagged Wall
        // collider at the same spot must drop MovSpeed to 0 within 0.1 s.
        Host.Build(() =>
        {
            var floor = new GameObject("Floor") { tag = "Floor" };
            floor.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
            floor.transform.position = bus.transform.position;
        });
        Play.Do("wait 0.2");
        Assert.True(bus.MovSpeed > 0);
        Host.Build(() => new GameObject("Wall").AddComponent<BoxCollider>().transform.position = bus.transform.position);
        Play.Do("wait 0.1");
        Assert.Equal(0, bus.MovSpeed);
    }

    [Fact]
    public void DinoRoarsWalksTurnsAndAttacks()
    {
        // PlayDino must load Level1, sign in to the games service once and show the bottom banner.
        // It must also fire only the Rugido trigger and play bocina once.
        Play.Start();
        Play.Do("click PlayDino", "wait 0.5");
        Assert.Equal("Level1", Play.Scene);
        Assert.Equal(1, Play.Count("Play Games: signed in"));
        Assert.Equal(1, Play.Count("AdMob banner bus_banner shown at Bottom"));
        var animator = Play.Get<Animator>("Dino");
        Assert.Equal(new[] { "Rugido" }, animator.triggers);
        Assert.Equal(1, Play.Count("Sound: bocina"));
        Play.Do("down W", "wait 2");
        Assert.True(Play.Find("Dino").transform.position.z > 1);
        Assert.True(animator.GetFloat("Speed") > 0);
        // Holding A for 0.3 s turns the dino left, so its yaw wraps into 270..359.
        Play.Do("down A", "wait 0.3", "up A");
        Assert.InRange(Play.Find("Dino").transform.eulerAngles.y, 270, 359);
        // Releasing W and holding S for four seconds must take MovSpeed below zero, so S first
        // slows the dino and then reverses it.
        Play.Do("up W", "down S", "wait 4");
        Assert.True(Play.Get<DinoMovement>("Dino").MovSpeed < 0);
        Play.Do("click Dino/Attack", "click Dino/Camera");
        Assert.Contains("Ataque", animator.triggers);
        Assert.True(Play.Find("Dino/Camera1").activeSelf);
        // Calling Step directly must play the pisada sound once.
        Play.Get<DinoMovement>("Dino").Step();
        Assert.Equal(1, Play.Count("Sound: pisada"));
    }

    [Fact]
    public void ShooterKillsTheEnemyWithThreeHits()
    {
        // With vehicle 1 saved, the level's Dino reference must be the Shooter object, and the bus
        // camera stays off.
        Level("Level0", 1);
        Assert.Same(Play.Find("Shooter"), LevelController.Instance.Dino);
        Assert.False(Play.Find("Bus/Camera0").activeSelf);
        // Two clicks with no wait between them log the boost sound once, and the enemy plays hurt.
        Play.Do("click Shoot", "click Shoot", "wait 1");
        Assert.Equal(1, Play.Count("Sound: boost"));
        Assert.Equal("hurt", Play.Get<Animation>("Enemy").playing);
        // Two more shots one second apart make three hits in all, and the kill moves the counter
        // to 1/1.
        Play.Do("click Shoot", "wait 1", "click Shoot", "wait 1");
        Assert.Equal("1/1", Play.Get<Text>("Counter").text);
        Play.Do("click Shoot", "wait 1");
        Assert.Equal(3, Play.Count("Sound: bocina"));
        Assert.True(Play.Find("Complete").activeSelf);
        // The level is reloaded fresh. After nine seconds, three shots 0.6 s apart must still
        // count the kill, so a 0.6 s spacing is enough for every shot to fire.
        Level("Level0", 1);
        Play.Do("wait 9", "click Shoot", "wait 0.6", "click Shoot", "wait 0.6", "click Shoot", "wait 0.6");
        Assert.Equal("1/1", Play.Get<Text>("Counter").text);
    }

    [Fact]
    public void ScopeChangesTheViewAndThePoolGrowsAndTakesShotsBack()
    {
        Level("Level0", 1);
        // Aiming drops the shooter camera's field of view to 25, shows the scope and hides the
        // crosshair and the sniper mesh. A shot fired while aimed starts at height 1.6 and plays
        // no muzzle flash.
        Play.Do("click Aim");
        Assert.Equal(25, Play.Get<Camera>("ShooterCamera").fieldOfView);
        Assert.True(Play.Find("Scope").activeSelf);
        Assert.False(Play.Find("Crosshair").activeSelf);
        Assert.False(Play.Get<MeshRenderer>("Sniper").enabled);
        Play.Do("click Shoot");
        Assert.Equal(1.6f, Host.Find("Projectile(Clone)").transform.position.y, 2);
        Assert.False(Play.Get<ParticleSystem>("Muzzle").isPlaying);
        // A second Aim click restores the field of view to 60.
        Play.Do("click Aim");
        Assert.Equal(60, Play.Get<Camera>("ShooterCamera").fieldOfView);
        var pool = Play.Get<ProjectilesPool>("Pool");
        var taken = new System.Collections.Generic.List<GameObject>();
        // Eleven requests must return eleven distinct objects, so the pool adds projectiles when
        // all of its objects are out.
        for (int i = 0; i < 11; i++)
            taken.Add(pool.GetProjectile());
        Assert.Equal(11, new System.Collections.Generic.HashSet<GameObject>(taken).Count);
        // An activated projectile must switch itself off within 2.1 s. The pool then hands it out
        // again within the next two requests.
        var shot = taken[0];
        shot.SetActive(true);
        Play.Do("wait 2.1");
        Assert.False(shot.activeSelf);
        Assert.Contains(shot, new[] { pool.GetProjectile(), pool.GetProjectile() });
    }

    [Fact]
    public void EnemyPatrolsComesAtThePlayerAndAttacksUnlessPacifist()
    {
        Level("Level0", 1);
        Assert.True(Play.Find("Enemy").transform.position.z < 16);
        // For 3.5 s the enemy must not attack. The loop then steps single frames, at most 200,
        // until a bocina line marks its attack.
        Play.Do("wait 3.5");
        Assert.Equal(0, Play.Count("Sound: bocina"));
        for (int i = 0; i < 200 && Play.Count("Sound: bocina") == 0; i++)
            Host.Frame();
        // At that moment the enemy plays attack within z 7.5, and 0.2 s later the red overlay has
        // visible alpha.
        Assert.Equal("attack", Play.Get<Animation>("Enemy").playing);
        Assert.True(Play.Find("Enemy").transform.position.z < 7.5f);
        Play.Do("wait 0.2");
        Assert.True(Play.Get<Image>("RedImage").color.a > 0);
        // A fresh start and then Level1, run for 500 frames while tracking how close Person comes
        // to Dino. Person must approach within 7 but not closer than 0.1. Only one bocina may
        // appear, which is the count Level1 already logs on entry in the dino test, so Person
        // never attacks.
        Play.Start();
        SceneManager.LoadScene("Level1");
        float nearest = 100;
        for (int i = 0; i < 500; i++)
        {
            Host.Frame();
            nearest = Mathf.Min(nearest, Vector3.Distance(Play.Find("Person").transform.position, Play.Find("Dino").transform.position));
        }
        Assert.InRange(nearest, 0.1f, 7);
        Assert.Equal(1, Play.Count("Sound: bocina"));
    }

    [Fact]
    public void CameraOrbitsOnASwipeAndEasesBackOnRelease()
    {
        Level("Level0");
        // A held-mouse swipe must move Camera0 more than 0.1 from its start.
        var camera = Play.Find("Bus/Camera0").transform;
        var start = camera.localPosition;
        Play.Do("down Mouse0", "swipe 1", "wait 2");
        Assert.True(Vector3.Distance(camera.localPosition, start) > 0.1f);
        var swiped = camera.localPosition;
        // While the pointer is over UI, the camera must not move at all.
        Host.pointerOverUI = true;
        Play.Do("wait 0.5");
        Assert.Equal(swiped, camera.localPosition);
        // After the swipe stops and the button is released, the camera must ease back to its start
        // x within 1.5 s, checked to three decimals.
        Play.Do("swipe 0", "up Mouse0", "wait 1.5");
        Assert.Equal(start.x, camera.localPosition.x, 3);
    }

    [Fact]
    public void DisplayPartsRotateCheckTheAspectAndBreakUp()
    {
        // A portrait 1080x1920 screen must keep WideBanner hidden.
        Play.Start(() => { Host.screenWidth = 1080; Host.screenHeight = 1920; });
        Assert.False(Play.Find("WideBanner").activeSelf);
        Play.Do("click Close", "click Gallery", "wait 1");
        var model = Play.Find("Model").transform.eulerAngles;
        Play.Do("wait 0.2");
        // Over 0.2 s the gallery model must turn 8..11 degrees in y and 2..6 in z. For example,
        // 8/0.2 = 40 and 11/0.2 = 55 degrees per second in y.
        var turned = Play.Find("Model").transform.eulerAngles - model;
        Assert.InRange(turned.y, 8, 11);
        Assert.InRange(turned.z, 2, 6);
        SceneManager.LoadScene("Level1");
        Play.Do("wait 1");
        // In Level1, Dust and Sparks on the Trozo piece are either both active or both inactive.
        // After 4.5 s the piece is destroyed, so Unity's implicit bool on the held reference is
        // false.
        var trozo = Play.Find("Trozo");
        Assert.Equal(Play.Find("Dust").activeSelf, Play.Find("Sparks").activeSelf);
        Play.Do("wait 4.5");
        Assert.False(trozo);
    }
}
