/*
 * Builds the playable scene in its constructor, creating each object through Add, registering it
 * by name and wiring it into the scripts' public fields, with name-keyed actions for buttons and
 * damage targets. The constructor ends with one frame that runs every script's Awake and Start.
 * After that, Click, Trigger, Collide and Damage each perform one act by name and then run a
 * frame, and Show reports an object's state as text. An unknown name throws KeyNotFoundException
 * from the dictionaries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The editor's part: lays out the objects, sets their public fields and runs the first frame.
/// </summary>
public class Scene
{
    /// <summary>
    /// Holds every object made by Add, keyed by name; an Add with a name already used replaces the
    /// entry. The tagged objects that Trigger and Collide create are not kept here.
    /// </summary>
    public readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    readonly Dictionary<string, Action> clicks = new Dictionary<string, Action>();
    readonly Dictionary<string, Action<float>> damages = new Dictionary<string, Action<float>>();

    public Scene() {
        // Host keeps its scene, timers and input in static fields, and each new GameObject joins
        // Host.scene. Resetting first keeps a second Scene, such as one per test, from running the
        // previous one's scripts.
        Host.Reset();
        var robot = Add("robot");
        robot.AddComponent<Rigidbody>();
        robot.AddComponent<Animator>();
        robot.AddComponent<AudioSource>();
        robot.AddComponent<ParticleSystem>();
        var character = robot.AddComponent<CharacterScript>();
        character.sword1 = Add("sword1");
        character.sword2 = Add("sword2", false);
        character.btn = Button(Add("sword"), character.swordattack);
        Button(Add("kick"), character.KickAttack);
        Button(Add("punch"), character.PunchAttack);
        character.punchcollider = Add("punchcollider");
        character.punchcollider.AddComponent<SphereCollider>().enabled = false;
        character.kickcollider = Add("kickcollider");
        character.kickcollider.AddComponent<SphereCollider>().enabled = false;
        character.Controls = Add("controls");
        character.YouLose = Add("youlose", false);
        character.HealthBar = Add("bar").AddComponent<Image>();
        character.en = Add("enemy");
        character.en.AddComponent<Animator>();
        character.en.AddComponent<EnemyScript>();
        damages["robot"] = amount => character.TakeDamage(amount, Vector3.zero);

        var body = Add("body");
        body.AddComponent<Rigidbody>();
        var kicked = body.AddComponent<AddForce>();
        kicked.ch = robot;
        kicked.target = robot.transform;

        var car = Add("car");
        car.AddComponent<Rigidbody>();
        car.AddComponent<ParticleSystem>();
        car.AddComponent<AudioSource>();
        var carDamage = car.AddComponent<CarDamage>();
        carDamage.HealthBar = Add("carbar").AddComponent<Image>();
        carDamage.Controls = Add("carcontrols");
        carDamage.Youlose = Add("caryoulose", false);
        carDamage.target = character.en.transform;
        damages["car"] = amount => carDamage.TakeDamage(amount, Vector3.zero);

        var car2 = Add("car2");
        car2.AddComponent<ParticleSystem>();
        var carScript = car2.AddComponent<CarScript>();
        carScript.HealthBar = Add("car2bar").AddComponent<Image>();
        carScript.youLose = Add("car2youlose", false);
        damages["car2"] = amount => carScript.CarDamage(amount, Vector3.zero);

        var spawn = Add("spawner").AddComponent<CarSpawn>();
        spawn.car = Add("spawncar");
        spawn.spawnPoints = new[] { Add("spawn1").transform, Add("spawn2").transform };
        // spawn1 stays at the origin, so the two spawn points differ.
        spawn.spawnPoints[1].position = new Vector3(10, 0, 0);

        var cameras = Add("camera").AddComponent<CameraSwitchTransformer>();
        Button(cameras.gameObject, cameras.OnClick);
        cameras.MainCamera = Add("maincamera", false);
        cameras.CarCamera = Add("carcamera");

        Add("tipholder").AddComponent<CarCameraInfoTip>().CameraTip = Add("tip", false);
        // This frame gives every script above its Awake and Start and advances the clock to 0.02
        // s, so later waits count from there.
        Host.Frame();
    }

    /// <summary>
    /// Objects added hidden are still in Host.scene; active only sets the flag that Show reports.
    /// </summary>
    GameObject Add(string name, bool active = true) {
        var gameObject = new GameObject(name);
        gameObject.SetActive(active);
        return objects[name] = gameObject;
    }

    // As in Unity, a click on a disabled Button does nothing.
    GameObject Button(GameObject gameObject, Action onClick) {
        var button = gameObject.AddComponent<Button>();
        // The captured button is read at click time, so a script that disables it later blocks
        // clicks until it is enabled again.
        clicks[gameObject.name] = () => { if (button.enabled) onClick(); };
        return gameObject;
    }

    // Each of the player's acts is followed by one frame, in which the scripts' Update sees it.
    public void Click(string name) {
        clicks[name]();
        Host.Frame();
    }

    public void Trigger(string name, string tag) {
        // The tag is carried by a fresh object, which comes with a Collider here or inside a
        // Collision in Collide. Each MonoBehaviour on the target that defines the method receives
        // it.
        objects[name].SendMessage("OnTriggerEnter", new GameObject(tag) { tag = tag }.AddComponent<Collider>());
        Host.Frame();
    }

    public void Collide(string name, string tag) {
        objects[name].SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject(tag) { tag = tag } });
        Host.Frame();
    }

    public void Damage(string name, float amount) {
        damages[name](amount);
        Host.Frame();
    }

    public string Show(string name) {
        var obj = objects[name];
        var parts = new List<string> { name, obj.activeSelf ? "shown" : "hidden", "at " + obj.transform.position };
        if (obj.GetComponent<Rigidbody>() is Rigidbody body) parts.Add("velocity " + body.velocity);
        // An Animator's state is null until something calls Play, and in that case no playing part
        // is added.
        if (obj.GetComponent<Animator>()?.state is string state) parts.Add("playing " + state);
        // For example, car2bar after 25 damage shows as: car2bar, shown, at (0, 0, 0), fill 0.75.
        if (obj.GetComponent<Image>() is Image bar) parts.Add("fill " + bar.fillAmount.ToString("0.##"));
        if (obj.GetComponent<AudioSource>()?.isPlaying == true) parts.Add("sound playing");
        if (obj.GetComponent<ParticleSystem>()?.isPlaying == true) parts.Add("particles playing");
        // GetComponent<Collider> also finds a SphereCollider, since the lookup matches subclasses.
        if (obj.GetComponent<Collider>()?.enabled == false || obj.GetComponent<Button>()?.enabled == false) parts.Add("disabled");
        return string.Join(", ", parts);
    }
}
