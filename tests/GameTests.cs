/*
 * xUnit builds a new GameTests for each test, so the field initializers and constructor give every
 * test fresh components, set up as a scene file would. Engine's lists, Time.time, Input axes,
 * Addressables.Catalog, Gizmos.Draws and the static Instance fields persist from test to test, so
 * the tests must not run in parallel, as the assembly attribute sets. Each test drives frames with
 * Engine.Frame or Run, calls Unity messages through SendMessage, then asserts on recorded sounds,
 * events, positions and draws.
 */
using Game.Enemy;
using General;
using General.GameData;
using General.Interface;
using General.Manager;
using KinematicCharacterController.Examples;
using KinematicCharacterControllerNetworked;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    private readonly EffectData _burningData = ScriptableObject.CreateInstance<EffectData>();
    private readonly InterfaceManager _interface = Add<InterfaceManager>("Interface");
    private readonly EnemyHealth _enemy = Add<EnemyHealth>("Enemy");
    private readonly ExampleCharacterControllerNetworked _character = Add<ExampleCharacterControllerNetworked>("Player");
    private readonly AudioSource _audio;
    private readonly TriggerEvent _trigger = Add<TriggerEvent>("Zone");
    private readonly List<string> _events = new List<string>();

    /// <summary>
    /// Masks 1 &lt;&lt; 8 and 1 &lt;&lt; 9 make layers 8 and 9 the two teams; the sound volume of
    /// 0.5 applies to the volumes asserted below.
    /// </summary>
    public GameTests()
    {
        Constants constants = ScriptableObject.CreateInstance<Constants>();
        Engine.Set(constants, "_effects", new List<EffectInfo> { new EffectInfo() });
        Engine.Set(constants.Effects[0], "_effectData", _burningData);
        Engine.Set(constants, "_layerRaycastFirstTeam", 1 << 8);
        Engine.Set(constants, "_layerRaycastSecondTeam", 1 << 9);
        Engine.Set(Add<GeneralFunc>("GeneralFunc"), "_const", constants);
        Engine.Set(_interface, "_setting._soundVolume", 0.5f);
        Engine.Set(_interface, "_setting._nickname", "Neo");
        CharacterSoundEffects sounds = _character.gameObject.AddComponent<CharacterSoundEffects>();
        _audio = _character.gameObject.AddComponent<AudioSource>();
        Engine.Set(sounds, "_audioSource", _audio);
        Engine.Set(sounds, "_runSound", new AudioClip());
        Engine.Set(sounds, "_jumpSound", new AudioClip());
        Engine.Set(sounds, "_characterController", _character);
        // Enter passes a collection whose first collider is logged; exit passes a single collider.
        _trigger.OnTriggerEnterEvent += colliders => _events.Add("in " + colliders[0].gameObject.layer);
        _trigger.OnTriggerExitEvent += collider => _events.Add("out " + collider.gameObject.layer);
    }

    private static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// Time sums 0.02f steps in a float, so rounding can leave it just under seconds and add one
    /// more frame; counts below are checked within a range.
    /// </summary>
    private static void Run(float seconds)
    {
        for (float time = 0; time < seconds; time += 0.02f) Engine.Frame(0.02f);
    }

    [Fact]
    public void OrbitalCameraTurnsAroundTargetUntilTurnedOff()
    {
        OrbitalCamera camera = Add<ExampleCharacterCamera>("Camera").gameObject.AddComponent<OrbitalCamera>();
        camera.SetOrbital(true, _character.transform);
        Input.SetAxis("Mouse X", 90);
        Engine.Frame(0.02f);
        camera.SetOrbital(false, null);
        Engine.Frame(0.02f);

        // The point equals the stub camera's default 6-unit distance after one 90 degree yaw: 0 -
        // (1, 0, 0) * 6 gives (-6, 0, 0); a second turn to 180 degrees, after orbit is off, would
        // give z 6.
        Assert.Equal(-6, camera.transform.position.x, 3);
        Assert.Equal(0, camera.transform.position.z, 3);
    }

    private void Walk(float speed, bool onGround)
    {
        _character.Motor.Velocity = new Vector3(speed, 0, 0);
        _character.Motor.GroundingStatus.IsStableOnGround = onGround;
        Run(1f);
    }

    [Fact]
    public void FootstepsOnlyOnGroundAboveMinimumSpeedFollowingSpeedAndSoundVolume()
    {
        // Off the ground at speed 5, then on ground at 0.4, must both stay silent.
        Walk(5, false);
        Walk(0.4f, true);
        Assert.Empty(_audio.Played);
        Walk(5, true);

        Assert.InRange(_audio.Played.Count, 8, 11);
        Assert.All(_audio.Played, step => Assert.Equal(0.125f, step.Volume));
        Assert.All(_audio.Played, step => Assert.InRange(step.Pitch, 0.8f, 1.2f));
    }

    [Fact]
    public void JumpSoundsOnceAfterValidateAndNotAfterDestroy()
    {
        // One frame first, so Start has run on every behaviour before the messages below.
        Engine.Frame(0.02f);
        _character.gameObject.SendMessage("OnValidate");
        _character.Jump();
        // The stub's Destroy sends OnDisable and OnDestroy and drops the component from the frame
        // loop, so the second jump must add no sound.
        UnityEngine.Object.Destroy(_character.GetComponent<CharacterSoundEffects>());
        _character.Jump();

        Assert.Equal(0.3f, Assert.Single(_audio.Played).Volume, 5);
    }

    [Fact]
    public void PlatformMovesOnItsOrbit()
    {
        ExampleMoverPlatform platform = Add<ExampleMoverPlatform>("Platform");
        platform.Mover = platform.gameObject.AddComponent<PhysicsMoverNetworked>();
        platform.transform.position = new Vector3(1, 0, 0);
        Engine.Frame(0.5f);

        // Expected (1 + 5 cos 0.5, 10 sin 0.5, 5 sin 0.5), about (5.39, 4.79, 2.40) after 0.5 s;
        // Vector3 is a record compared field by field, so the float results must match exactly.
        Assert.Equal(new Vector3(1 + 5 * Mathf.Cos(0.5f), 10 * Mathf.Sin(0.5f), 5 * Mathf.Sin(0.5f)), platform.Mover.Rigidbody.position);
    }

    [Fact]
    public void BurningDealsItsValueOverItsDurationOnceUntilRestarted()
    {
        EffectBurning effect = new EffectBurning(25, 2f);
        effect.Init(_enemy);
        int ends = 0;
        effect.OnEndEvent += _ => ends++;
        Add<TimerManager>("Timers").Add(effect);

        // After 1 of 2 seconds about half of the 25 is dealt, 100 - 12.5, so the range 86 to 89
        // allows for tick timing.
        Run(1f);
        Assert.InRange(_enemy.Health, 86, 89);
        // By 3 s the effect has ended at exactly 25 damage and deals no more; Restart then deals
        // another 25 and ends a second time.
        Run(2f);
        Assert.Equal(75, _enemy.Health);
        effect.Restart();
        Run(3f);

        Assert.Equal(50, _enemy.Health);
        Assert.Equal(2, ends);
        Assert.Same(_burningData, effect.Data);
    }

    private Collider Send(string message, int layer, Collider collider = null)
    {
        // A new collider per call unless one is passed, so the same object can enter and exit
        // again.
        collider ??= Add<Collider>("Other");
        collider.gameObject.layer = layer;
        _trigger.gameObject.SendMessage(message, collider);
        return collider;
    }

    [Fact]
    public void TeamColliderEntersOnceUntilItLeavesOrTriggerIsDisabled()
    {
        // Trace: layer 9 enters once, a repeat enter is ignored, layer 3 is on no team and logs
        // nothing, 9 exits, the same collider returns on layer 8, and after OnDisable its enter
        // counts again.
        Collider team = Send("OnTriggerEnter", 9);
        Send("OnTriggerEnter", 9, team);
        Send("OnTriggerExit", 3, Send("OnTriggerEnter", 3));
        Send("OnTriggerExit", 9, team);
        Send("OnTriggerEnter", 8, team);
        _trigger.gameObject.SendMessage("OnDisable");
        Send("OnTriggerEnter", 8, team);

        // The trigger's own GameObject must end up with a kinematic Rigidbody and a trigger
        // Collider.
        Assert.True(_trigger.GetComponent<Rigidbody>().isKinematic && _trigger.GetComponent<Collider>().isTrigger);
        Assert.Equal(new[] { "in 9", "out 9", "in 8", "in 8" }, _events);
    }

    [Fact]
    public void DoorSetsAnimatorOpenAndClosed()
    {
        Door door = Add<Door>("Door");
        Animator animator = door.gameObject.AddComponent<Animator>();
        Engine.Set(door, "_animator", animator);

        door.Open();
        Assert.True(animator.GetBool("isOpen"));
        door.Close();
        Assert.False(animator.GetBool("isOpen"));
    }

    [Fact]
    public void NicknameFromSettingsIsSynced()
    {
        NicknameView view = Add<NicknameView>("Nickname");
        view.Init();

        Assert.Equal("Neo", view.Nickname.Value);
    }

    private static AddresablesLoading Loader(string interfaceKey, string clientSceneKey)
    {
        AddresablesLoading loader = Add<AddresablesLoading>("Loader");
        Engine.Set(loader, "_interface._assetReference", new AssetReference(interfaceKey));
        Engine.Set(loader, "_clientScene._assetReference", new AssetReference(clientSceneKey));
        return loader;
    }

    [Fact]
    public void LoaderInstantiatesInterfaceOnceAcrossTwoClientLoads()
    {
        Addressables.Catalog["interface"] = _interface.gameObject;
        Addressables.Catalog["client"] = "Client";
        AddresablesLoading loader = Loader("interface", "client");
        Run(0.2f);
        // Instance is now the clone, whose Awake ran after that of the constructor's manager.
        InterfaceManager instance = InterfaceManager.Instance;
        loader.LoadClientScene();
        Run(0.2f);
        // Destroying the loader takes it out of Engine's static behaviour list, so it gets no
        // Update in later tests.
        UnityEngine.Object.Destroy(loader);

        Assert.Equal("Interface(Clone)", instance.gameObject.name);
        Assert.Same(instance, InterfaceManager.Instance);
    }

    [Fact]
    public void LoaderLogsErrorForInvalidReferences()
    {
        StringWriter errors = new StringWriter();
        Console.SetError(errors);
        // Empty keys fail RuntimeKeyIsValid in the stub, and Debug.LogError writes to
        // Console.Error, captured above.
        AddresablesLoading loader = Loader("", "");
        Run(0.1f);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Client");
        Run(30.1f);
        UnityEngine.Object.Destroy(loader);

        Assert.Contains("AssetReference", errors.ToString());
    }

    [Fact]
    public void WeaponViewPutsEachSpriteInItsCollector()
    {
        Image[] images = { Add<Image>("Slot"), Add<Image>("Slot") };
        Interface_MobileInput_WeaponView view = Add<Interface_MobileInput_WeaponView>("WeaponView");
        Engine.Set(view, "_collectors", Array.ConvertAll(images, image =>
        {
            WeaponViewCollector collector = image.gameObject.AddComponent<WeaponViewCollector>();
            Engine.Set(collector, "_image", image);
            return collector;
        }));
        Sprite[] sprites = { new Sprite(), new Sprite() };
        view.Set(sprites);

        // Each collector's image must get the sprite at the same index.
        Assert.Equal(sprites, Array.ConvertAll(images, image => image.sprite));
    }

    [Fact]
    public void GizmoDrawsEachPrefabMeshAtTheObjectOrNothingWithoutPrefab()
    {
        MeshFilter prefab = Add<MeshFilter>("Prefab"), roof = Add<MeshFilter>("Roof");
        prefab.sharedMesh = new Mesh();
        roof.sharedMesh = new Mesh();
        roof.transform.SetParent(prefab.transform);
        Add<MeshFilter>("Empty").transform.SetParent(prefab.transform);
        PrefabGizmoDrawer drawer = Add<PrefabGizmoDrawer>("Gizmo");
        Transform at = drawer.transform;
        at.position = new Vector3(1, 2, 3);
        at.rotation = Quaternion.Euler(0, 90, 0);
        at.lossyScale = new Vector3(2, 2, 2);
        Engine.Set(drawer, "drawWireframe", true);
        // Cleared because Draws is static and earlier tests may have recorded into it.
        Gizmos.Draws.Clear();
        drawer.gameObject.SendMessage("OnDrawGizmosSelected");
        Engine.Set(drawer, "prefabToDraw", prefab.gameObject);
        drawer.gameObject.SendMessage("OnDrawGizmosSelected");

        Matrix4x4 matrix = Matrix4x4.TRS(at.position, at.rotation, at.lossyScale);
        Color color = new Color(1, 1, 1, 0.5f);
        // Both meshes, parent then child, drawn as wireframe with the object's TRS matrix and
        // white at half alpha; the first call without a prefab and the child with no mesh add
        // nothing.
        Assert.Equal(new[] { (prefab.sharedMesh, matrix, color, true), (roof.sharedMesh, matrix, color, true) }, Gizmos.Draws);
    }
}
