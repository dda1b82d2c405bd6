// Plays Unity's part: a scene of the game's components, filled as the scene file would, run for two seconds.
using Game.Enemy;
using General;
using General.GameData;
using General.Interface;
using General.Manager;
using KinematicCharacterController.Examples;
using KinematicCharacterControllerNetworked;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.UI;

static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

EffectData burningData = ScriptableObject.CreateInstance<EffectData>();
Engine.Set(burningData, "_nameEn", "Burning");
Constants constants = ScriptableObject.CreateInstance<Constants>();
// Engine.Set replaces the whole list, so Effects[0] exists for the next line to fill.
Engine.Set(constants, "_effects", new List<EffectInfo> { new EffectInfo() });
Engine.Set(constants.Effects[0], "_effectData", burningData);
// A layer mask with bit 8 set (256), the layer given to the teammate collider below.
Engine.Set(constants, "_layerRaycastFirstTeam", 1 << 8);
Engine.Set(Add<GeneralFunc>("GeneralFunc"), "_const", constants);

InterfaceManager interfaceManager = Add<InterfaceManager>("Interface");
// The dotted path finds _setting null, so Engine.Set first builds a Setting through its
// constructor, which starts _soundVolume at 1, and the next line then overwrites it with 0.8 on
// that same object.
Engine.Set(interfaceManager, "_setting._nickname", "Neo");
Engine.Set(interfaceManager, "_setting._soundVolume", 0.8f);
AddresablesLoading loader = Add<AddresablesLoading>("Loader");
// The interface key maps to a GameObject to instantiate and the client key to a scene name, which
// is what the Addressables stub reads for each kind of load.
Addressables.Catalog["interface"] = interfaceManager.gameObject;
Addressables.Catalog["client"] = "Client";
Engine.Set(loader, "_interface._assetReference", new AssetReference("interface"));
Engine.Set(loader, "_clientScene._assetReference", new AssetReference("client"));

EnemyHealth enemy = Add<EnemyHealth>("Enemy");
EffectBurning burning = new EffectBurning(30, 1f);
burning.Init(enemy);
// TimerManager ticks in 0.1 s steps, so two seconds of 0.02 s frames give about twenty ticks in
// all.
Add<TimerManager>("Timers").Add(burning);

ExampleCharacterControllerNetworked character = Add<ExampleCharacterControllerNetworked>("Player");
CharacterSoundEffects sounds = character.gameObject.AddComponent<CharacterSoundEffects>();
AudioSource audio = character.gameObject.AddComponent<AudioSource>();
Engine.Set(sounds, "_audioSource", audio);
Engine.Set(sounds, "_runSound", new AudioClip());
Engine.Set(sounds, "_jumpSound", new AudioClip());
Engine.Set(sounds, "_characterController", character);
// Speed 5 on stable ground; the tests expect footsteps only on ground and above a minimum speed.
character.Motor.Velocity = new Vector3(5, 0, 0);
character.Motor.GroundingStatus.IsStableOnGround = true;

OrbitalCamera camera = Add<ExampleCharacterCamera>("Camera").gameObject.AddComponent<OrbitalCamera>();
camera.SetOrbital(true, character.transform);
// The axis keeps this value, so the camera gets the same input on every frame.
Input.SetAxis("Mouse X", 2f);

ExampleMoverPlatform platform = Add<ExampleMoverPlatform>("Platform");
// PhysicsMoverNetworked requires a Rigidbody, so AddComponent adds one first; its position is
// printed at the end.
platform.Mover = platform.gameObject.AddComponent<PhysicsMoverNetworked>();

TriggerEvent trigger = Add<TriggerEvent>("Zone");
Door door = trigger.gameObject.AddComponent<Door>();
Animator doorAnimator = trigger.gameObject.AddComponent<Animator>();
Engine.Set(door, "_animator", doorAnimator);
int enters = 0, exits = 0;
trigger.OnTriggerEnterEvent += _ => { enters++; door.Open(); };
trigger.OnTriggerExitEvent += _ => { exits++; door.Close(); };
Collider teammate = Add<Collider>("Teammate");
teammate.gameObject.layer = 8;
// A team-layer collider and then one left on layer 0, outside the mask; the tests expect events
// only for team layers, so one enter is expected.
trigger.gameObject.SendMessage("OnTriggerEnter", teammate);
trigger.gameObject.SendMessage("OnTriggerEnter", Add<Collider>("Prop"));
bool openWhileIn = doorAnimator.GetBool("isOpen");
trigger.gameObject.SendMessage("OnTriggerExit", teammate);

NicknameView nickname = Add<NicknameView>("Nickname");
nickname.Init();

WeaponViewCollector[] collectors = { Add<WeaponViewCollector>("Slot1"), Add<WeaponViewCollector>("Slot2") };
foreach (WeaponViewCollector collector in collectors) Engine.Set(collector, "_image", collector.gameObject.AddComponent<Image>());
Interface_MobileInput_WeaponView weaponView = Add<Interface_MobileInput_WeaponView>("WeaponView");
Engine.Set(weaponView, "_collectors", collectors);
weaponView.Set(new[] { new Sprite { name = "rifle" }, new Sprite { name = "grenade" } });

MeshFilter walls = Add<MeshFilter>("House");
walls.sharedMesh = new Mesh();
MeshFilter roof = Add<MeshFilter>("Roof");
roof.sharedMesh = new Mesh();
// The roof becomes a child of the house, so the prefab has two meshes to draw.
roof.transform.SetParent(walls.transform);
PrefabGizmoDrawer gizmoDrawer = Add<PrefabGizmoDrawer>("Gizmo");
Engine.Set(gizmoDrawer, "prefabToDraw", walls.gameObject);
gizmoDrawer.transform.position = new Vector3(2, 0, 3);
gizmoDrawer.gameObject.SendMessage("OnDrawGizmosSelected");

MatchMapInfos maps = ScriptableObject.CreateInstance<MatchMapInfos>();
Engine.Set(maps, "_matchMaps", new List<MatchMapInfo> { new MatchMapInfo() });
MatchTypeInfos types = ScriptableObject.CreateInstance<MatchTypeInfos>();
Engine.Set(types, "_matchTypes", new List<MatchTypeInfo> { new MatchTypeInfo() });
InterfaceConfigInfo interfaceConfig = ScriptableObject.CreateInstance<InterfaceConfigInfo>();
Engine.Set(interfaceConfig, "_crosshairFirst", new Sprite { name = "dot" });

// Collects each distinct Instance seen after a frame; the print subtracts one for the manager made
// by hand above.
HashSet<InterfaceManager> interfaces = new HashSet<InterfaceManager>();
for (int frame = 0; frame < 100; frame++)
{
    Engine.Frame(0.02f);
    interfaces.Add(InterfaceManager.Instance);
    if (frame == 0) character.Jump();
    // A second client load halfway through; the tests expect the interface to be instantiated only
    // once across both loads.
    if (frame == 50) loader.LoadClientScene();
}

Console.WriteLine($"camera: at {camera.transform.position}");
Console.WriteLine($"sounds: {audio.Played.Count} played at volumes {string.Join(", ", audio.Played.Select(p => $"{p.Volume:F2}").Distinct())}");
Console.WriteLine($"platform: at {platform.Mover.Rigidbody.position}");
Console.WriteLine($"burning: enemy health {enemy.Health}");
Console.WriteLine($"trigger: {enters} enter, {exits} exit");
Console.WriteLine($"door: open {openWhileIn} while in, {doorAnimator.GetBool("isOpen")} after");
Console.WriteLine($"nickname: {nickname.Nickname.Value}");
Console.WriteLine($"addressables: {InterfaceManager.Instance.gameObject.name} made {interfaces.Count - 1} time(s)");
Console.WriteLine($"weapon view: {string.Join(", ", collectors.Select(c => c.GetComponent<Image>().sprite.name))}");
// Draws[0] needs at least one recorded draw, or this line throws.
Console.WriteLine($"gizmo: {Gizmos.Draws.Count} meshes drawn, wireframe {Gizmos.Draws[0].Wire}, alpha {Gizmos.Draws[0].Color.a}");
Console.WriteLine($"assets: {maps.Types.Count} map, {types.Types.Count} type, crosshair {interfaceConfig.CrosshairFirst.name}, effect {burningData.NameEn}");
