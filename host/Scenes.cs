// The scene lists of the start: for each scene, its root objects, each given as the component types it carries.
// As in Unity's scenes, the values of their fields are not written here: the engine stand-in fills blank placeholders.
// An object the scene held under a root is written "Root/Component", Root that root's first component.
using System.Collections.Generic;

/// <summary>
/// Game.Start registers every entry here with SceneManager.RegisterScene before loading
/// Game.FirstScene, so all listed scenes exist before the first load. Each name is resolved by
/// Game.FindType from its part after the last '/': first by full name in the game's assembly, then
/// in the engine's, then by plain type name. A name that matches nothing throws ArgumentException
/// in Start, so a misspelled entry stops the host before any frame runs.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each key is a scene name, and each value holds one array per root object with its components
    /// in order. The parent given to RegisterScene is the part of a root's first entry before '/',
    /// or null if there is none. For { "MainCharacter/BirdFollow" } the parent is "MainCharacter"
    /// and the type is BirdFollow. Only a root's first entry is checked for '/'; in any later entry
    /// the slash only shortens the type name looked up.
    /// </summary>
    public static readonly Dictionary<string, string[][]> All = new Dictionary<string, string[][]>
    {
        [Game.FirstScene] = new[]
        {
            new[] { "LoadingScript" },
            new[] { "LoadingControl", "GDPRControl", "LoadingMini" },
            new[] { "Firebase_Data" },
            new[] { "Firebase_Storage" },
            new[] { "Firebase_Analytics" },
            new[] { "PromotionConfig" },
            new[] { "RemoteConfigController" },
            new[] { "DiffSegManager" },
            new[] { "Pine.Unity.AdsManagerController" },
            new[] { "WWWHandler" },
        },
        ["SceneGameplayNew"] = new[]
        {
            new[] { "GameManagerConrol" },
            new[] { "UnityEngine.Camera", "CameraControl" },
            new[] { "HudController" },
            new[] { "HudManager" },
            new[] { "HudMainMenu" },
            new[] { "MainTopHud" },
            new[] { "MainCharacter", "CharacterSoundPlay", "CoinMagnet", "TrophyMagnet", "UnityEngine.Rigidbody" },
            new[] { "MainCharacter/BirdFollow" },
            new[] { "SegmentManager", "Tile.TileInterface" },
            new[] { "CoinPool" },
            new[] { "TrophyManager" },
            new[] { "HighJumpHintPool" },
            new[] { "TutorialControl" },
            new[] { "TouchControl" },
            new[] { "TouchHudControl" },
            new[] { "SocialController" },
            new[] { "FBController" },
            new[] { "Firebase_Auth" },
            new[] { "CrossPromotionPopup" },
            new[] { "RelicHudObject" },
            new[] { "LocalFriendList" },
            new[] { "HudCharacter3dModel" },
            new[] { "EffectInstantGame" },
            new[] { "HudQuestInGame" },
            new[] { "HudRelicUnlockProcess" },
            new[] { "EffectTeleport" },
            new[] { "EffectTrickShot" },
            new[] { "EffectCoinAdd" },
            new[] { "CoinHitCharacter" },
            new[] { "CoinEatingEffectManager" },
            new[] { "ButtonCoolDownManager" },
            new[] { "FollowCharacter" },
            new[] { "SkyboxLayerCloud" },
            new[] { "OptimizeController" },
            new[] { "MissionManager" },
            new[] { "AnimCharacterConfig" },
            new[] { "AchivementConfig" },
            new[] { "ShardManager" },
            new[] { "AutoPlayAction" },
            new[] { "ParticalFootManager" },
            new[] { "ParticalFollowChar14" },
            new[] { "ParticalCloudSmokeManager" },
            new[] { "TextureManager" },
            new[] { "CloudConfig" },
            new[] { "SunFollow" },
            new[] { "RoadPoolManager" },
            new[] { "QualityManager" },
            new[] { "SoundBackGroundManager" },
            new[] { "VipDay14" },
        },
    };
}
