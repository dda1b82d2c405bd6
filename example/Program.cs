// Plays Unity's part: builds one scene of the game's components, fills their fields as the scene file would, runs two seconds of frames.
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
Engine.Set(constants, "_effects", new List<EffectInfo> { new EffectInfo() });
Engine.Set(constants.Effects[0], "_effectData", burningData);
Engine.Set(constants, "_layerRaycastFirstTeam", 1 << 8);
Engine.Set(constants, "_layerRaycastSecondTeam", 1 << 9);
Engine.Set(Add<GeneralFunc>("GeneralFunc"), "_const", constants);

GameObject interfacePrefab = new GameObject("Interface");
InterfaceManager interfaceManager = interfacePrefab.AddComponent<InterfaceManager>();
Engine.Set(interfaceManager, "_setting._nickname", "Neo");
Engine.Set(interfaceManager, "_setting._soundVolume", 0.8f);
AddresablesLoading loader = Add<AddresablesLoading>("Loader");
Addressables.Catalog["interface"] = interfacePrefab;
Addressables.Catalog["client"] = "Client";
Engine.Set(loader, "_interface._assetReference", new AssetReference("interface"));
Engine.Set(loader, "_clientScene._assetReference", new AssetReference("client"));

TimerManager timers = Add<TimerManager>("Timers");
EnemyHealth enemy = Add<EnemyHealth>("Enemy");

GameObject player = new GameObject("Player");
ExampleCharacterControllerNetworked character = player.AddComponent<ExampleCharacterControllerNetworked>();
CharacterSoundEffects sounds = player.AddComponent<CharacterSoundEffects>();
AudioSource audio = player.AddComponent<AudioSource>();
Engine.Set(sounds, "_audioSource", audio);
Engine.Set(sounds, "_runSound", new AudioClip { name = "run" });
Engine.Set(sounds, "_jumpSound", new AudioClip { name = "jump" });
Engine.Set(sounds, "_characterController", character);
player.transform.position = new Vector3(0, 1, 0);

GameObject cameraObject = new GameObject("Camera");
cameraObject.AddComponent<ExampleCharacterCamera>();
OrbitalCamera orbital = cameraObject.AddComponent<OrbitalCamera>();

ExampleMoverPlatform platform = Add<ExampleMoverPlatform>("Platform");
platform.Mover = platform.gameObject.AddComponent<PhysicsMoverNetworked>();

TriggerEvent trigger = Add<TriggerEvent>("Zone");
Door door = trigger.gameObject.AddComponent<Door>();
Animator doorAnimator = trigger.gameObject.AddComponent<Animator>();
Engine.Set(door, "_animator", doorAnimator);
List<string> doorLog = new List<string>();
trigger.OnTriggerEnterEvent += colliders => { door.Open(); doorLog.Add($"{colliders[0].gameObject.name} entered, open {doorAnimator.GetBool("isOpen")}"); };
trigger.OnTriggerExitEvent += collider => { door.Close(); doorLog.Add($"{collider.gameObject.name} left, open {doorAnimator.GetBool("isOpen")}"); };
Collider teamCollider = Add<Collider>("Teammate");
teamCollider.gameObject.layer = 8;
Collider propCollider = Add<Collider>("Prop");
propCollider.gameObject.layer = 3;

NicknameView nickname = Add<NicknameView>("Nickname");

Interface_MobileInput_WeaponView weaponView = Add<Interface_MobileInput_WeaponView>("WeaponView");
Image[] images = { Add<Image>("Slot1"), Add<Image>("Slot2") };
WeaponViewCollector[] collectors = images.Select(image => image.gameObject.AddComponent<WeaponViewCollector>()).ToArray();
for (int i = 0; i < collectors.Length; i++) Engine.Set(collectors[i], "_image", images[i]);
Engine.Set(weaponView, "_collectors", collectors);

GameObject gizmoPrefab = new GameObject("House");
gizmoPrefab.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "walls" };
MeshFilter roof = Add<MeshFilter>("Roof");
roof.sharedMesh = new Mesh { name = "roof" };
roof.transform.SetParent(gizmoPrefab.transform);
PrefabGizmoDrawer gizmoDrawer = Add<PrefabGizmoDrawer>("Gizmo");
Engine.Set(gizmoDrawer, "prefabToDraw", gizmoPrefab);
gizmoDrawer.transform.position = new Vector3(2, 0, 3);

MatchMapInfos maps = ScriptableObject.CreateInstance<MatchMapInfos>();
Engine.Set(maps, "_matchMaps", new List<MatchMapInfo> { new MatchMapInfo(), new MatchMapInfo() });
MatchTypeInfos types = ScriptableObject.CreateInstance<MatchTypeInfos>();
Engine.Set(types, "_matchTypes", new List<MatchTypeInfo> { new MatchTypeInfo() });
InterfaceConfigInfo interfaceConfig = ScriptableObject.CreateInstance<InterfaceConfigInfo>();
Engine.Set(interfaceConfig, "_crosshairFirst", new Sprite { name = "dot" });

// What the rest of the game does in these two seconds.
orbital.SetOrbital(true, player.transform);
Input.SetAxis("Mouse X", 2f);
Input.SetAxis("Mouse Y", 0.5f);
EffectBurning burning = new EffectBurning(30, 1f);
burning.Init(enemy);
timers.Add(burning);
character.Motor.Velocity = new Vector3(5, 0, 0);
character.Motor.GroundingStatus.IsStableOnGround = true;
trigger.gameObject.SendMessage("OnTriggerEnter", teamCollider);
trigger.gameObject.SendMessage("OnTriggerEnter", teamCollider);
trigger.gameObject.SendMessage("OnTriggerEnter", propCollider);
trigger.gameObject.SendMessage("OnTriggerExit", teamCollider);
nickname.Init();
weaponView.Set(new[] { new Sprite { name = "rifle" }, new Sprite { name = "grenade" } });
gizmoDrawer.gameObject.SendMessage("OnDrawGizmosSelected");
HashSet<InterfaceManager> interfaces = new HashSet<InterfaceManager>();
for (int frame = 0; frame < 100; frame++)
{
    Engine.Frame(0.02f);
    interfaces.Add(InterfaceManager.Instance);
    if (frame == 0) character.Jump();
    if (frame == 50) loader.LoadClientScene();
}

Console.WriteLine($"1 orbital camera: at {cameraObject.transform.position} around the player at {player.transform.position}");
Console.WriteLine($"2 character sounds: {string.Join(", ", audio.Played.GroupBy(p => (p.Clip.name, p.Volume)).Select(g => $"{g.Count()} x {g.Key.name} at {g.Key.Volume:F2}"))}");
Console.WriteLine($"3 moving platform: at {platform.Mover.Rigidbody.position}");
Console.WriteLine($"4 burning: enemy health {enemy.Health}, effect {burning.Data.NameEn} left {Math.Max(0, burning.DurationCurrent):F1} s");
Console.WriteLine($"5 trigger zone: {string.Join("; ", doorLog)}");
Console.WriteLine($"6 door: open {doorAnimator.GetBool("isOpen")}");
Console.WriteLine($"7 nickname: {nickname.Nickname.Value}");
Console.WriteLine($"8 addressables: interface instantiated as {InterfaceManager.Instance.gameObject.name}, {interfaces.Count - 1} time(s)");
Console.WriteLine($"9 weapon view: {string.Join(", ", images.Select(image => image.sprite.name))}");
Console.WriteLine($"10 prefab gizmo: {string.Join(", ", Gizmos.Draws.Select(d => $"{d.Mesh.name} at ({d.Matrix.m03}, {d.Matrix.m13}, {d.Matrix.m23}) {(d.Wire ? "wire" : "solid")} alpha {d.Color.a}"))}");
Console.WriteLine($"11 config assets: {maps.Types.Count} maps, {types.Types.Count} match type, crosshair {interfaceConfig.CrosshairFirst.name}, effect {burningData.NameEn}");
