/*
 * Sets up the airplane level in code, with no scene file. It loads build index 5, which in this
 * stub drops every object that was not kept, and then creates the shared camera, UI and
 * GameManager. After that it builds the plane with its physics, sound and controller fields, the
 * ground, the airfield, the landing target and the throttle and button controls. Build returns the
 * pieces the host drives: the plane collider for trigger messages, the field and target as message
 * receivers, and the slider whose value is the throttle. Creation order matters, because Find and
 * Child need their parents to exist first.
 */
using UnityEngine;

/// <summary>
/// The host's part for the airplane level (build index 5): loads it and builds in code the objects
/// that its scene holds, with the fields that the scene wires, as Unity would.
/// </summary>
public class AirplaneLevel
{
    public GameManager manager;
    public GameObject plane;
    public Collider planeCollider;
    public GameObject field;
    public GameObject target;
    public UISlider throttle;
    public EventHandler handler;

    public static AirplaneLevel Build(float timeLimit)
    {
        // This must come first: any object made before it would be dropped with the old level.
        Application.LoadLevel(5);
        var level = new AirplaneLevel { manager = BuildManager(timeLimit) };
        // This only finds the panel because BuildManager has just made UI Root/Camera/Panel; if
        // the order were swapped it would be null and Child would throw.
        var panel = GameObject.Find("UI Root/Camera/Panel");

        level.plane = new GameObject("Airplane") { tag = "AirPlane" };
        // The ground box is centred at y -0.5 and is 1 high, so its top face is at 0 and the plane
        // starts 1 above it.
        level.plane.transform.position = new Vector3(0, 1, 0);
        level.plane.AddComponent<Rigidbody>().useGravity = false;
        // The collider is kept so the host can pass it as the "other" argument of OnTriggerEnter
        // and OnTriggerExit on the field and target.
        level.planeCollider = level.plane.AddComponent<Collider>();
        var controller = level.plane.AddComponent<PlaneController>();
        controller.rigidbodyPos = level.plane.transform;
        controller.engineAudioSource = level.plane.AddComponent<AudioSource>();
        controller.otherAudioSource = level.plane.AddComponent<AudioSource>();
        controller.engineLowSpeedSound = new AudioClip { name = "EngineLow" };
        controller.engineHighSpeedSound = new AudioClip { name = "EngineHigh" };
        controller.crashSound = new AudioClip { name = "Crash" };
        // The template stays in the scene as "Fire". The crash tests look for a copy named
        // "Fire(Clone)".
        controller.FireParticle = new GameObject("Fire");
        level.plane.AddComponent<AltitudeCalculateScript>();
        level.plane.AddComponent<RadarSystem>();
        Child(level.plane, "Propeller").AddComponent<Propella>();

        var ground = new GameObject("Ground");
        ground.AddComponent<Collider>();
        ground.transform.position = new Vector3(0, -0.5f, 0);
        // The ground is 100000 wide, so a downward ray from anywhere the flight reaches still
        // meets it.
        ground.transform.localScale = new Vector3(100000, 1, 100000);
        level.field = new GameObject("Airfield");
        level.field.AddComponent<AirplaneField>();
        level.target = new GameObject("LandingTarget");
        var marker = level.target.AddComponent<AirFieldTarget>();
        marker.indicator = Child(level.target, "Indicator");
        marker.indicator.AddComponent<Renderer>();
        marker.signing = true;

        var throttle = Child(panel, "Throttle");
        level.throttle = throttle.AddComponent<UISlider>();
        throttle.AddComponent<GearGUIControl>();
        var buttons = Child(panel, "Buttons");
        level.handler = buttons.AddComponent<EventHandler>();
        level.handler.EventReceiveObj = level.plane;
        level.handler.gearButton = Child(buttons, "GearButton").AddComponent<UIButton>();
        level.manager.ControllerObj = throttle;
        level.manager.HandlerObj = buttons;
        return level;
    }

    /// <summary>
    /// What every level holds: the main camera, the GameManager with its time limit and the UI
    /// with its control panel and the failed and success panels, waiting off screen.
    /// </summary>
    public static GameManager BuildManager(float timeLimit)
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var camera = Child(new GameObject("UI Root"), "Camera");
        // The failed and success panels wait 2000 up with their SpringPanel disabled. The tests
        // read a success panel at localPosition zero as the success state.
        var failed = OffScreen(Child(camera, "LevelFailed"));
        Child(Child(failed, "Texture"), "ReferenceLabel").AddComponent<UILabel>();
        OffScreen(Child(camera, "LevelSuccess"));
        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.levelLimitNum = timeLimit;
        manager.timeLabel = Child(Child(camera, "Panel"), "TimeLabel").AddComponent<UILabel>();
        return manager;
    }

    /// <summary>
    /// Returns the same panel so that the call can be chained inside Child.
    /// </summary>
    static GameObject OffScreen(GameObject panel)
    {
        panel.AddComponent<SpringPanel>().enabled = false;
        panel.transform.localPosition = new Vector3(0, 2000, 0);
        return panel;
    }

    /// <summary>
    /// Only the parent link is set and localPosition stays zero, so the child sits at its parent's
    /// position. Parents must be made before their children.
    /// </summary>
    public static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }
}
