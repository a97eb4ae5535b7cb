/*
 * Checks the scripts' behaviour through the example Scene. xUnit builds a new GameTests for each
 * test, and so a new Scene whose constructor resets Host. A test then acts through the Scene or
 * runs frames with Host and reads components by object name. Time passes in 0.02 s frames, and the
 * Scene's first frame puts the clock at 0.02 s before any test begins.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly Scene scene = new Scene();

    T Get<T>(string name) => scene.objects[name].GetComponent<T>();
    bool Shown(string name) => scene.objects[name].activeSelf;

    /// <summary>
    /// Checks a loss delayed by 3 s: the controls are already hidden, the lose screen is still
    /// hidden after 145 frames and shown after 10 more, and time is then halted.
    /// </summary>
    void AssertLosesThreeSecondsLater(string controls, string youLose) {
        Assert.False(Shown(controls));
        Host.Run(2.9f);
        Assert.False(Shown(youLose));
        Host.Run(0.2f);
        Assert.True(Shown(youLose));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void KeyXPlaysTransform() {
        Host.Frame("x");
        Assert.Equal("Transform", Get<Animator>("robot").state);
    }

    [Fact]
    public void KeySpaceSetsJumpAndPushesTheRobotUp() {
        Host.Frame("space");
        // Host.Frame runs FixedUpdate before Update, so this empty frame gives a FixedUpdate after
        // the frame in which space went down.
        Host.Frame();
        Assert.True(Get<Animator>("robot").GetBool("Jump"));
        Assert.Equal(30, Get<Rigidbody>("robot").velocity.y, 3);
    }

    [Theory]
    [InlineData("kick", "kickcollider", "Kick")]
    [InlineData("punch", "punchcollider", "Punch")]
    public void AttackButtonEnablesItsColliderForOneSecond(string button, string collider, string animation) {
        scene.Click(button);
        Assert.True(Get<SphereCollider>(collider).enabled);
        Assert.Equal(animation, Get<Animator>("robot").state);
        // After the click's own frame, the collider is still on 45 frames later; 5 more frames,
        // about 1 s in all, turn it off.
        Host.Run(0.9f);
        Assert.True(Get<SphereCollider>(collider).enabled);
        Host.Run(0.1f);
        Assert.False(Get<SphereCollider>(collider).enabled);
    }

    [Fact]
    public void SwordButtonSwapsSwordsAndIgnoresClicksFor1Point6Seconds() {
        scene.Click("sword");
        Assert.False(Shown("sword1"));
        Assert.True(Shown("sword2"));
        Assert.False(Get<Button>("sword").enabled);
        // With the button disabled, x plays Transform and the click after it changes nothing, so
        // the state stays Transform.
        Host.Frame("x");
        scene.Click("sword");
        Assert.Equal("Transform", Get<Animator>("robot").state);
        Host.Run(1.6f);
        Assert.True(Shown("sword1"));
        Assert.False(Shown("sword2"));
        Assert.True(Get<Button>("sword").enabled);
    }

    [Fact]
    public void WaterStartsTheRobotsParticlesAndGroundStopsThem() {
        scene.Trigger("robot", "Water");
        Assert.True(Get<ParticleSystem>("robot").isPlaying);
        scene.Trigger("robot", "Ground");
        Assert.False(Get<ParticleSystem>("robot").isPlaying);
    }

    [Fact]
    public void CameraButtonFlipsTheCamerasFirstToTheMainOne() {
        scene.Click("camera");
        Assert.True(Shown("maincamera"));
        Assert.False(Shown("carcamera"));
        scene.Click("camera");
        Assert.False(Shown("maincamera"));
        Assert.True(Shown("carcamera"));
    }

    [Fact]
    public void TipShowsFromFiveToEightSeconds() {
        // The clock reaches 4.92 s here, then 5.12 s and 8.12 s after the next runs, bracketing 5
        // s and 8 s.
        Host.Run(4.9f);
        Assert.False(Shown("tip"));
        Host.Run(0.2f);
        Assert.True(Shown("tip"));
        Host.Run(3);
        Assert.False(Shown("tip"));
    }

    [Fact]
    public void PlayersCarIsLaunchedByFeetHurtByBulletsAndLosesWhenHealthIsGone() {
        scene.Trigger("car", "EFoot");
        Assert.Equal(new Vector3(0, 4000, 2000), Get<Rigidbody>("car").velocity);
        // Each foot or bullet hit takes 0.02 from the car's bar, while only the foot changes its
        // velocity.
        Assert.Equal(0.98f, Get<Image>("carbar").fillAmount, 4);
        scene.Trigger("car", "Bullet");
        Assert.Equal(new Vector3(0, 4000, 2000), Get<Rigidbody>("car").velocity);
        Assert.Equal(0.96f, Get<Image>("carbar").fillAmount, 4);
        Assert.False(Get<AudioSource>("car").isPlaying);

        // Damage of 1 on the player's car is enough to lose, starting its sound and particles.
        scene.Damage("car", 1);
        Assert.True(Get<AudioSource>("car").isPlaying);
        Assert.True(Get<ParticleSystem>("car").isPlaying);
        AssertLosesThreeSecondsLater("carcontrols", "caryoulose");
    }

    [Fact]
    public void CarScriptsBarShowsHealthOverAHundredAndLosesAtZero() {
        scene.Damage("car2", 25);
        // Losing 25 of 100 health leaves a fill of 0.75; the 80 more exceed the 75 left, and the
        // bar ends at 0, the least fill the stub's Image allows.
        Assert.Equal(0.75f, Get<Image>("car2bar").fillAmount, 4);
        Assert.False(Shown("car2youlose"));
        scene.Damage("car2", 80);
        Assert.Equal(0, Get<Image>("car2bar").fillAmount);
        Assert.True(Get<ParticleSystem>("car2").isPlaying);
        Assert.True(Shown("car2youlose"));
    }

    [Fact]
    public void SpawnerCopiesTheCarToASpawnPointEverySpawnTime() {
        // Instantiate names each copy after the original with (Clone) appended, and every copy
        // stays in Host.scene.
        GameObject[] Copies() => Host.scene.Where(o => o.name == "spawncar(Clone)").ToArray();
        // With the clock at 2.92 s no copy exists, at 3.12 s there is one and at 6.12 s two, so
        // the spawner copies every 3 s.
        Host.Run(2.9f);
        Assert.Empty(Copies());
        Host.Run(0.2f);
        Assert.Single(Copies());
        Host.Run(3);
        Assert.Equal(2, Copies().Length);
        var points = new[] { scene.objects["spawn1"].transform.position, scene.objects["spawn2"].transform.position };
        Assert.All(Copies(), copy => Assert.Contains(copy.transform.position, points));
    }

    [Fact]
    public void TagsThatNoScriptNamesChangeNothing() {
        scene.Collide("robot", "EPunch");
        scene.Trigger("car", "EPunch");
        scene.Trigger("body", "EFoot");
        Assert.Equal(1, Get<Image>("bar").fillAmount);
        Assert.Equal(1, Get<Image>("carbar").fillAmount);
        Assert.Equal(Vector3.zero, Get<Rigidbody>("car").velocity);
        Assert.Equal(Vector3.zero, Get<Rigidbody>("body").velocity);
    }

    [Fact]
    public void FootKnocksTheBodyOnlyDuringAKick() {
        scene.Trigger("body", "Foot");
        scene.Click("kick");
        scene.Trigger("body", "Hand");
        // A Foot before the kick and a Hand during it leave the body still; only the Foot during
        // the kick sets its velocity.
        Assert.Equal(Vector3.zero, Get<Rigidbody>("body").velocity);
        scene.Trigger("body", "Foot");
        Assert.Equal(new Vector3(0, 40, 20), Get<Rigidbody>("body").velocity);
        Host.Run(1);
        scene.Trigger("body", "Foot");
        // One second later the kick is over, so a further Foot adds nothing.
        Assert.Equal(new Vector3(0, 40, 20), Get<Rigidbody>("body").velocity);
    }

    [Fact]
    public void JoystickMovesTheRobotForwardAtItsSpeed() {
        var robot = scene.objects["robot"].transform;
        robot.position = new Vector3(5, 0, 5);
        Host.Run(1);
        // With the Vertical axis unset it reads 0, and the robot stays put.
        Assert.Equal(new Vector3(5, 0, 5), robot.position);
        Assert.Equal(Vector3.zero, Get<Rigidbody>("robot").velocity);
        ETCInput.SetAxis("Vertical", 1);
        Host.Run(1);
        // Over 50 frames at identity rotation, where forward is (0, 0, 1), z goes from 5 to 8, so
        // the robot moves 3 units a second.
        Assert.Equal(8, robot.position.z, 2);
        Assert.Equal(1, Get<Animator>("robot").GetFloat("Speed"));
    }

    [Fact]
    public void RobotDiesOnTheTenthHitAndLosesThreeSecondsLater() {
        scene.Collide("robot", "Bullet");
        for (var i = 0; i < 8; i++) {
            scene.Trigger("robot", "EPunch");
        }
        // The bullet and eight punches are nine hits leaving 0.1, so each takes 0.1; the controls
        // still show.
        Assert.Equal(0.1f, Get<Image>("bar").fillAmount, 4);
        Assert.Equal("HitReaction", Get<Animator>("robot").state);
        Assert.True(Get<AudioSource>("robot").isPlaying);
        Assert.True(Shown("controls"));
        scene.Trigger("robot", "EPunch");
        Assert.Equal(0, Get<Image>("bar").fillAmount);
        Assert.Equal("Death", Get<Animator>("robot").state);
        AssertLosesThreeSecondsLater("controls", "youlose");
    }

    [Fact]
    public void KeyCPushesTheRobotUp() {
        Host.Frame("c");
        // Unlike space, one frame is enough here for the upward velocity to show.
        Assert.Equal(30, Get<Rigidbody>("robot").velocity.y, 3);
    }
}
