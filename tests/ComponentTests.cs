// Components that no scene holds, made here and run through their public calls and messages.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.PostProcessing;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using static Example.Build;

public class ComponentTests : Play
{
    /// <summary>
    /// Adds a T to a new GameObject of that name, then passes it with the field name and value
    /// pairs to Set and returns what Set gives back.
    /// </summary>
    static T Make<T>(string name, params object[] fields) where T : Component
    {
        return Set(new GameObject(name).AddComponent<T>(), fields);
    }

    /// <summary>An object registered with the Finder under that key.</summary>
    static GameObject Keyed(string name, F key)
    {
        GameObject go = new GameObject(name);
        // The key goes into the private _key field before AddToFinder is called.
        Set(go.AddComponent<FinderObject>(), "_key", key).AddToFinder();
        return go;
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        // Compares by distance, not per component: vectors less than 0.01 apart pass, so
        // trigonometric results such as tan 30° need not match exactly.
        Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + ", got " + actual);
    }

    /// <summary>
    /// Runs one set of keyed objects through spawning, following, reading the yaw and shaking.
    /// </summary>
    [Fact]
    public void CamerasSpawnFollowKeepTheYawAndShake()
    {
        Make<Finder>("Finder");
        GameObject player = Keyed("Player", F.Player), root = Keyed("Root Camera", F.RootCamera), camera = Keyed("Camera", F.Camera);
        Set(root.AddComponent<GameplayCamera>(), "offset", new Vector3(0f, 5f, -8f));
        Make<SpawnPoint>("Player Spawn").transform.position = new Vector3(4f, 0f, 2f);
        Make<SpawnPoint>("Camera Spawn", "objectType", SpawnPoint.ObjectType.Camera).transform.position = new Vector3(0f, 10f, -8f);
        // One frame puts the player on its spawn point and lifts the root camera to its spawn
        // height of 10.
        Host.RunFrame();
        Near(new Vector3(4f, 0f, 2f), player.transform.position);
        Assert.Equal(10f, root.transform.position.y);
        // After a second of following, x is the player's 4, and z is the player's 2 plus the
        // offset's -8, which gives -6. y keeps the spawn's 10 rather than the player's 0 plus 5.
        Host.Run(1f);
        Near(new Vector3(4f, 10f, -6f), root.transform.position); // behind the player, at its own height

        // Pitch 30 and yaw 90: the direction object should keep only the yaw, so its forward and a
        // turned world forward both point along +x.
        camera.transform.rotation = Quaternion.Euler(30f, 90f, 0f);
        CameraDirection direction = Make<CameraDirection>("Direction");
        Host.RunFrame();
        Near(Vector3.right, direction.transform.forward); // the yaw only
        Near(Vector3.right, direction.DirectionXZ(Vector3.forward));

        RootCamera shaker = Make<RootCamera>("Shaker");
        shaker.Shake();
        Host.Run(0.3f);
        Vector3 p = shaker.transform.position;
        // Mid-shake, the offset is in y alone.
        Assert.True(p.y != 0f && p.x == 0f && p.z == 0f);
        // By 0.9 s in all the shake has ended, and the object is back at the origin exactly, not
        // merely near it.
        Host.Run(0.6f);
        Assert.Equal(Vector3.zero, shaker.transform.position);
    }

    [Fact]
    public void PointerWidgetsFollowTheFinger()
    {
        GameObject stick = new GameObject("Joystick", typeof(RectTransform));
        ((RectTransform)stick.transform).rect = new Rect(0f, 0f, 200f, 200f);
        GameObject knob = new GameObject("Knob", typeof(RectTransform));
        // With worldPositionStays false the knob keeps its local position of zero, the centre of
        // the 200 by 200 stick.
        knob.transform.SetParent(stick.transform, false);
        Joystick joystick = Set(stick.AddComponent<Joystick>(), "distance", 100f, "top", knob.transform, "bottom", stick.transform);
        Do("press Joystick", "drag Joystick 0 60");
        // 60 pixels of drag in screen y, over the distance of 100, read as 0.6 in z.
        Near(new Vector3(0f, 0f, 0.6f), joystick.Axis);
        Do("drag Joystick 0 100");
        Near(new Vector3(0f, 0f, 1f), joystick.Axis); // the knob stops at its distance
        Do("release Joystick");
        Assert.Equal(Vector3.zero, joystick.Axis);

        TouchPanel touch = Make<TouchPanel>("Touch", "friction", 100f);
        Do("drag Touch 120 0");
        float slide = touch.slide.x;
        // With friction 100, the slide left right after a 120 pixel drag lies between half of the
        // drag and all of it.
        Assert.InRange(slide, 60f, 120f);
        Host.Run(0.3f);
        Assert.InRange(touch.slide.x, 1f, slide - 20f); // friction slows it
        Host.Run(2f);
        Assert.Equal(Vector2.zero, touch.slide);

        Make<Finder>("Finder");
        GameObject camera = Keyed("Camera", F.Camera);
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0f, 10f, 0f);
        camera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
        PlaneUI plane = Make<PlaneUI>("Plane");
        // Camera.ScreenPointToRay on the 1280 by 720 screen: pixel x 1000 is 360 right of centre,
        // one half-height, so with the 60° view the ray leans tan 30° sideways per unit of depth.
        // From a height of 10, looking straight down, it meets y = 0 at x = 10 tan 30°, about
        // 5.77.
        plane.OnPointerDown(new PointerEventData { position = new Vector2(1000f, 360f) });
        Near(new Vector3(10f * Mathf.Tan(30f * Mathf.Deg2Rad), 0f, 0f), plane.axis);
        camera.GetComponent<Camera>().orthographic = true;
        // Orthographic with the default size of 5: pixel y 0 is one half-height below centre, 5
        // units along the camera's up. Pitched 90°, the camera's up is +z, so the point is z = -5
        // straight below.
        plane.OnDrag(new PointerEventData { position = new Vector2(640f, 0f) });
        Near(new Vector3(0f, 0f, -5f), plane.axis);
    }

    [Fact]
    public void SwipeStopsWhenTheDragEndsWithTheFingerDown()
    {
        TouchPanel touch = Make<TouchPanel>("Touch", "friction", 100f);
        Do("press Touch", "drag Touch 120 0", "wait 0.1");
        Assert.Equal(Vector2.zero, touch.slide);
        Assert.Equal(120f, touch.end.x);
    }

    [Fact]
    public void ButtonsAndAxesReportTheirInput()
    {
        Load("Main Menu"); // its pool of sound points
        // 4410 samples at 44100 Hz make a clip of 0.1 s, well inside the 0.5 s wait after which no
        // sound point remains.
        AudioClip beep = AudioClip.Create("Beep", 4410, 1, 44100, false);
        ButtonUI button = Make<ButtonUI>("Button", "audioOnDown", beep, "audioOnUp", beep);
        int downs = 0, ups = 0;
        button.down += () => downs++;
        button.up += () => ups++;
        // A press raises down once and plays the down clip through a sound point.
        Do("press Button");
        Assert.True(button.isDown);
        Assert.Equal(1, downs);
        Assert.NotNull(One<AudioPoint>());
        Do("wait 0.5");
        Assert.Null(One<AudioPoint>());
        Do("release Button");
        Assert.False(button.isDown);
        Assert.Equal(1, ups);
        Assert.NotNull(One<AudioPoint>());

        // Application.OpenURL logs "OpenURL: " and the address through Debug.Log into Host.log, so
        // the log shows when the link opens: not on press, only on release.
        StringWriter log = new StringWriter();
        Host.log = log;
        Make<ButtonURL>("Link", "_URL", "https://arena.example/more");
        Do("press Link");
        Assert.Equal("", log.ToString());
        Do("release Link");
        Assert.Contains("OpenURL: https://arena.example/more", log.ToString());

        // Horizontal feeds x and Vertical feeds z of Axis.left, with y staying 0.
        Host.SetAxis("Horizontal", 1f);
        Host.SetAxis("Vertical", -0.5f);
        Assert.Equal(new Vector3(1f, 0f, -0.5f), Axis.left);
        Make<UnityStandardAssets.CrossPlatformInput.InputAxisScrollbar>("Scrollbar", "axis", "Throttle").HandleInput(0.75f);
        Assert.Equal(0.5f, CrossPlatformInputManager.GetAxis("Throttle"));
    }

    /// <summary>
    /// The added and removed events are static, so the handlers hear every object keyed in this
    /// test, in order: two adds as Keyed runs, then one remove.
    /// </summary>
    [Fact]
    public void FinderRegistersLooksUpAndRemovesByKey()
    {
        Make<Finder>("Finder");
        var heard = new List<string>();
        Finder.onObjectAdded += o => heard.Add("added " + o.name);
        Finder.onObjectRemoved += o => heard.Add("removed " + o.name);
        GameObject first = Keyed("First", F.Player), second = Keyed("Second", F.Player);
        Assert.Same(first, Finder.Get(F.Player)); // the first match
        Assert.Same(first.transform, Finder.GetComponent<Transform>(F.Player));
        Assert.Null(Finder.Get(F.Camera));
        Assert.Null(Finder.GetComponent<Transform>(F.Camera));
        // Removing the first match by its FinderObject leaves the second as the one Get returns.
        Finder.Remove(F.Player, first.GetComponent<FinderObject>());
        Assert.Same(second, Finder.Get(F.Player));
        Assert.Equal(new[] { "added First", "added Second", "removed First" }, heard);
    }

    /// <summary>
    /// Builds a state whose every callback appends its name and event, plus the pause flag, to a
    /// shared log, so the tests can check the order of calls across states.
    /// </summary>
    static State Logged(string name, List<string> log)
    {
        return new State(name)
        {
            onEnter = () => log.Add(name + " enter"), onUpdate = () => log.Add(name + " update"),
            onCondition = () => log.Add(name + " condition"), onExit = () => log.Add(name + " exit"),
            onPause = paused => log.Add(name + " pause " + paused),
        };
    }

    /// <summary>
    /// Add enters a state at once. Each frame then calls update and then condition on each state in
    /// the order added, a before b.
    /// </summary>
    [Fact]
    public void StateMachineRunsItsStatesInOrder()
    {
        var log = new List<string>();
        StateMachine machine = Make<StateMachine>("Machine");
        State a = Logged("a", log), b = Logged("b", log), c = Logged("c", log);
        machine.Add(a);
        machine.Add(b);
        machine.Add(a); // already running
        // Add with false returns false here, and c never enters, as the log shows.
        Assert.False(machine.Add(c, false));
        Host.RunFrame();
        Assert.Equal(new[] { "a enter", "b enter", "a update", "a condition", "b update", "b condition" }, log);

        log.Clear();
        // Each state gets onPause true and then false, and the frame in between adds nothing to
        // the log, so paused states get no update or condition.
        machine.StateMachinePause(true);
        Host.RunFrame();
        machine.StateMachinePause(false);
        Assert.Equal(new[] { "a pause True", "b pause True", "a pause False", "b pause False" }, log);

        log.Clear();
        machine.Remove(a);
        // A second Remove of a state that has already exited adds no exit.
        machine.Remove(a);
        // With duplicates allowed, b enters a second time, so the count of 2 is b twice now that a
        // has left.
        machine.allowDuplicateStates = true;
        machine.Add(b);
        Assert.Equal(new[] { "a exit", "b enter" }, log);
        Assert.Equal(2, machine.Count);
    }

    class Machine : SingletonStateMachine<Machine> { }

    /// <summary>
    /// Add(b, a, true) enters b before a exits. The plain machine's Clear then empties it without
    /// any exit, so the log stays at 3 entries.
    /// </summary>
    [Fact]
    public void NewStateEntersBeforeTheOldExitsAndOnlyTheSingletonClearExits()
    {
        var log = new List<string>();
        State a = Logged("a", log), b = Logged("b", log);
        StateMachine machine = Make<StateMachine>("Machine");
        machine.Add(a);
        Assert.True(machine.Add(b, a, true));
        Assert.Equal(new[] { "a enter", "b enter", "a exit" }, log);
        machine.Clear();
        Assert.Equal(0, machine.Count);
        Assert.Equal(3, log.Count);

        log.Clear();
        Machine single = Make<Machine>("Single");
        single.Add(a);
        single.Add(b, a);
        // a comes back after b replaced it. The singleton machine's Clear then exits both, a
        // first.
        single.Add(a);
        single.Clear();
        Assert.Equal(0, single.Count);
        Assert.Equal(new[] { "a enter", "b enter", "a exit", "a enter", "a exit", "b exit" }, log);
    }

    [Fact]
    public void CasterCastsItsShapeEachFrameAndClearsOnAMiss()
    {
        // Layer 9 with a mask of 1 << 9, that is 512, lets the casts see this wall.
        GameObject wall = new GameObject("Wall") { layer = 9 };
        wall.transform.position = new Vector3(0f, 0f, 5f);
        BoxCollider box = wall.AddComponent<BoxCollider>();
        box.size = Vector3.one;
        EntityCaster caster = Make<EntityCaster>("Caster", "distance", 10f, "direction", Vector3.forward, "layerMask", (LayerMask)(1 << 9),
            "space", EntityCaster.EntitySpace.Self, "shape", EntityShape.Sphere, "sphere", New<EntitySystem.Sphere>("radius", 0.5f));
        caster.SetSkin();
        Host.RunFrame();
        Assert.True(caster.hit);
        Assert.Same(box, caster.hitCollider);
        // The wall's unit box centred at z 5 has its near face at 4.5, where the sphere's cast
        // meets it.
        Assert.Equal(4.5f, caster.hitPoint.z, 2);

        caster.transform.rotation = Quaternion.Euler(0f, 90f, 0f); // its own forward now misses
        Host.RunFrame();
        Assert.False(caster.hit);
        Assert.Null(caster.hitCollider);
        // A miss resets the collider and point of the last hit rather than keeping them.
        Assert.Equal(Vector3.zero, caster.hitPoint);

        Set(caster, "space", EntityCaster.EntitySpace.World, "shape", EntityShape.Box, "box", New<EntitySystem.Box>("size", Vector3.one));
        caster.SetSkin();
        Host.RunFrame();
        Assert.Same(box, caster.hitCollider);
        // Raised to y 3, the wall spans 2.5 to 3.5, above the unit box cast along z at y 0, which
        // reaches only 0.5.
        wall.transform.position = new Vector3(0f, 3f, 5f);
        Host.RunFrame();
        Assert.False(caster.hit); // the box passes below it
        // A capsule from the origin up to y 3 with radius 0.5 reaches 3.5, so it meets the raised
        // wall.
        Set(caster, "shape", EntityShape.Capsule, "capsule", New<EntitySystem.Capsule>("top", new Vector3(0f, 3f, 0f), "radius", 0.5f));
        caster.SetSkin();
        Host.RunFrame();
        Assert.Same(box, caster.hitCollider); // the capsule reaches up to it
    }

    [Fact]
    public void RingTellsAPointInsideItsBand()
    {
        Ring ring = new Ring { outter = 5f, inner = 2f };
        ring.Update(Vector3.zero, new Vector3(0f, 0f, 5f));
        Assert.False(ring.inside); // on the outer radius
        ring.Update(Vector3.zero, new Vector3(0f, 2f, 0f));
        Assert.False(ring.inside); // on the inner radius
        ring.Update(Vector3.one, new Vector3(1f, 1f, 4f));
        Assert.True(ring.inside);
        ring.active = false;
        ring.Update(Vector3.one, new Vector3(1f, 1f, 4f));
        Assert.False(ring.inside);
    }

    [Fact]
    public void RingIsRestrainedByAnotherAndCorrected()
    {
        Ring ring = new Ring { outter = 5f, inner = 2f };
        ring.Restrain(false, new Ring { outter = 9f, inner = 3f }); // fits within the other's inner radius
        Assert.Equal(3f, ring.outter);
        Assert.Equal(2f, ring.inner);
        ring.Restrain(true, new Ring { outter = 6f, inner = 1f }); // reaches the other's outer radius
        Assert.Equal(6f, ring.outter);
        Assert.Equal(6f, ring.inner);
        ring = new Ring { outter = 10f, inner = 2f };
        ring.Restrain(true, new Ring { outter = 5f, inner = 2f }); // its band starts at the other's outer radius
        Assert.Equal(10f, ring.outter);
        Assert.Equal(5f, ring.inner);
        // OnValidate lifts the negative outer radius to 0 and brings the inner 3 down to it.
        ring.outter = -1f;
        ring.inner = 3f;
        ring.OnValidate();
        Assert.Equal(0f, ring.outter);
        Assert.Equal(0f, ring.inner);
    }

    [Fact]
    public void HelpersFormatReportAndTidyUp()
    {
        // Bold wraps the text in b tags and a colour wraps it in a color tag with six hex digits,
        // red giving FF0000; with both, the color tag is outermost.
        Assert.Equal("<b>Wave 3</b>", Format.Print("Wave {0}", true, 3));
        Assert.Equal("<color=#FF0000>Hit 7</color>", Format.Print("Hit {0}", Color.red, 7));
        Assert.Equal("<color=#00FF00><b>Go</b></color>", Format.Print("Go", true, Color.green));

        StringWriter log = new StringWriter();
        Host.log = log;
        GameObject demon = new GameObject("Demon"), spider = new GameObject("Spider"), player = new GameObject("Player");
        // Both objects are made inactive before their AI is added, so those components are not
        // woken during this test.
        demon.SetActive(false);
        spider.SetActive(false);
        demon.AddComponent<AI>();
        spider.AddComponent<AI>();
        // Against a target without AI, the check returns false and logs nothing; against another
        // AI it returns true and logs the hit.
        Assert.False(HitDebugger.OwenerTargetError<AI>(demon, player));
        Assert.Equal("", log.ToString());
        Assert.True(HitDebugger.OwenerTargetError<AI>(demon, spider));
        Assert.Contains("hit another Spider", log.ToString());

        DestroyOverTime temporary = Make<DestroyOverTime>("Temporary", "time", 0.5f);
        Host.Run(0.4f);
        // The == and != checks rely on Unity's Object equality, which treats a destroyed object as
        // null: with time 0.5 it is alive at 0.4 s and gone by 0.6 s.
        Assert.True(temporary != null);
        Host.Run(0.2f);
        Assert.True(temporary == null);

        GameObject mobile = new GameObject("Mobile"), standalone = new GameObject("Standalone"), editor = new GameObject("Editor");
        mobile.SetActive(false);
        standalone.SetActive(false);
        editor.SetActive(false);
        // The fields are set while the editor object is inactive, so they are in place when
        // activation runs it. The mobile objects then turn on, the standalone ones stay off, and
        // the editor object turns itself off.
        Set(editor.AddComponent<LevelEditor>(), "edit", true, "mobileObjects", new[] { mobile }, "standaloneObjects", new[] { standalone });
        editor.SetActive(true);
        Assert.True(mobile.activeSelf);
        Assert.False(standalone.activeSelf);
        Assert.False(editor.activeSelf);

        WeaponPickupManager pickups = Make<WeaponPickupManager>("Pickups");
        GameObject shotgun = new GameObject("Shotgun Pickup"), spent = new GameObject("Spent Pickup");
        shotgun.AddComponent<WeaponPickup>().transform.SetParent(pickups.transform);
        spent.AddComponent<WeaponPickup>().transform.SetParent(pickups.transform);
        // The spent pickup is deactivated before the search, and FindWeaponPickups leaves it out.
        spent.SetActive(false);
        pickups.FindWeaponPickups();
        Assert.Equal(new[] { shotgun.GetComponent<WeaponPickup>() }, pickups.Weapon);
    }

    [Fact]
    public void WheelSpinsWithTheArrowsAndTheFactoryKeepsOneMaterialPerShader()
    {
        GameObject wheel = new GameObject("Wheel");
        Rigidbody body = wheel.AddComponent<Rigidbody>();
        body.useGravity = false;
        MeshRenderer blur = Make<MeshRenderer>("Blur");
        Set(wheel.AddComponent<ExampleWheelController>(), "acceleration", 100f, "motionVectorRenderer", blur);
        // An acceleration of 100 held for one second gives an angular speed of 100 about x,
        // negative with the up arrow.
        Host.SetKey(KeyCode.UpArrow, true);
        Host.Run(1f);
        Assert.Equal(-100f, body.angularVelocity.x, 2); // past the default cap of 7
        // The first read of material copies the shared material and makes the copy shared too, so
        // values written through either property reach what these reads return.
        Assert.Equal(0.25f, blur.material.GetFloat("_MotionAmount"));
        Host.SetKey(KeyCode.UpArrow, false);
        Host.SetKey(KeyCode.DownArrow, true);
        Host.Run(2f);
        Assert.Equal(-0.25f, blur.material.GetFloat("_MotionAmount"));

        // Shader.Find sees only shaders made available, so Get finds this name while the unknown
        // one throws.
        Host.MakeShaderAvailable("Hidden/Post FX/Blur");
        MaterialFactory factory = new MaterialFactory();
        Material material = factory.Get("Hidden/Post FX/Blur");
        Assert.Same(material, factory.Get("Hidden/Post FX/Blur"));
        Assert.Equal("PostFX - Blur", material.name);
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Missing"));
        factory.Dispose();
        // After Dispose and one frame, the material compares equal to null, as a destroyed Object
        // does, and Get builds a new one.
        Host.RunFrame();
        Assert.True(material == null);
        Assert.NotSame(material, factory.Get("Hidden/Post FX/Blur"));
    }
}
