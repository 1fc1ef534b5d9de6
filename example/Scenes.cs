// The scene table of the game, as the Unity project's scenes would hold it: the components of each scene in
// Awake/Start order, blank placeholders for what the scenes leave empty, the scenes' numbers and the two themes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Both waiting scenes share this one array, so they build the same three components in the same
/// order.
/// </summary>
public static class Scenes
{
    private static readonly Type[] waitingRoom = { typeof(LanguageWaitingRoom), typeof(AudioManagerWaitingNetworking), typeof(WaitingRoom) };

    /// <summary>
    /// Register adds these scenes in this order, so a scene's index for Engine.LoadScene(int) is
    /// its position here: Menu is 0, OnePlayer 1, and so on through Game at 6. Within a scene,
    /// Build creates the components in array order.
    /// </summary>
    public static readonly KeyValuePair<string, Type[]>[] Table =
    {
        new KeyValuePair<string, Type[]>("Menu", new[] { typeof(UIMainMenu), typeof(LanguagesManagerMainMenu), typeof(ScoreManager),
            typeof(LiveManager), typeof(Shop), typeof(ThemeManageMainMenu), typeof(IAPManager), typeof(CompleteProject.Purchaser),
            typeof(ShowAds), typeof(Information), typeof(TwitterShare), typeof(AudioManagerMainMenu) }),
        new KeyValuePair<string, Type[]>("OnePlayer", new[] { typeof(UIOnePlayerController), typeof(GameManagerOnePlayer),
            typeof(LanguagesManagerOnePlayer), typeof(AudioManagerOnePlayer), typeof(ShowAds), typeof(PostScore) }),
        new KeyValuePair<string, Type[]>("TwoPlayer", new[] { typeof(GameManagerTwoPlayer), typeof(LanguagesManagerTwoPlayer),
            typeof(ThemeManagerTwoPlayer), typeof(AudioManagerTwoPlayer), typeof(ShowAds) }),
        new KeyValuePair<string, Type[]>("MainNetwork", new[] { typeof(NetworkManager), typeof(RoomController), typeof(LanguageNetwork),
            typeof(SettingsNetwork), typeof(AudioManagerMainNetworking) }),
        new KeyValuePair<string, Type[]>("WaitingRandomRoom", waitingRoom),
        new KeyValuePair<string, Type[]>("WaitingCreateRoom", waitingRoom),
        new KeyValuePair<string, Type[]>("Game", new[] { typeof(GameManager), typeof(ChatGameManager) }),
    };

    /// <summary>The panels a scene shows first; every other GameObject placeholder starts hidden.</summary>
    private static readonly string[] shownFirst = { "Menu.panelSplash", "MainNetwork.panelConnecting", "OnePlayer.panelGame",
        "OnePlayer.boardXO", "TwoPlayer.panelGame" };

    /// <summary>
    /// These are the child names of each theme prefab. Every child gets an Animator and nothing
    /// else.
    /// </summary>
    private static readonly string[] themeParts = { "Shs_Sprite", "Shs_Idle", "Shs_Play", "Shs_Idle_Knock", "Bird", "Mobile",
        "Shs_lose_Background", "Shs_Win_Background" };

    public static void Register()
    {
        // Each iteration's scene is a fresh variable, so each lambda rebuilds its own scene, with
        // new objects, every time that scene is loaded.
        foreach (var scene in Table)
            Engine.AddScene(scene.Key, () => Build(scene.Key, scene.Value));
        // AddResource takes each theme root and its children out of the live objects. As a result,
        // scene loads don't destroy them and GameObject.Find doesn't see them.
        foreach (string theme in new[] { "S7S_Theme", "S7sman_Theme" })
        {
            var root = new GameObject(theme);
            foreach (string part in themeParts)
            {
                var child = new GameObject(part);
                child.AddComponent<Animator>();
                child.transform.SetParent(root.transform);
            }
            Engine.AddResource(theme, root);
        }
    }

    private static void Build(string scene, Type[] types)
    {
        var components = new List<Component>();
        foreach (Type type in types)
        {
            // There is one GameObject per component, named after its type. In the Game scene each
            // one also gets a PhotonView.
            var go = new GameObject(type.Name);
            components.Add(go.AddComponent(type));
            if (scene == "Game")
                go.AddComponent<PhotonView>();
        }
        // Fields are filled only after every component exists. Only instance fields count, so
        // static fields such as instance are left alone. Only the scene's own components are
        // filled, never the placeholders made for them.
        foreach (Component component in components)
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                    Fill(component, field, scene);
        // This runs after Fill and before LoadNow sends the scene's Awake and Start, so
        // GameManager sees timer 5 and timerPlayAgain 10 from its first message.
        GameManager game = components.OfType<GameManager>().FirstOrDefault();
        if (game != null)
        {
            SetField(game, "timer", 5);
            SetField(game, "timerPlayAgain", 10);
        }
    }

    /// <summary>
    /// The name must be found as a field of the target's runtime type. For an unknown name GetField
    /// returns null and the call throws NullReferenceException. The value must also fit the field's
    /// type.
    /// </summary>
    public static void SetField(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    private static void Fill(Component component, FieldInfo field, string scene)
    {
        Type type = field.FieldType;
        object value = field.GetValue(component);
        // An array of Unity objects keeps its length if it already exists, so englishAudio's 37
        // slots become englishAudio[0] through englishAudio[36]. A null array becomes 9 slots.
        // Only null entries are replaced.
        if (type.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(type.GetElementType()))
        {
            var array = (Array)value ?? Array.CreateInstance(type.GetElementType(), 9);
            for (int i = 0; i < array.Length; i++)
                if (array.GetValue(i) == null)
                    array.SetValue(Placeholder(type.GetElementType(), field.Name + "[" + i + "]", scene), i);
            field.SetValue(component, array);
        }
        else if (typeof(UnityEngine.Object).IsAssignableFrom(type) && value == null)
            field.SetValue(component, Placeholder(type, field.Name, scene));
    }

    private static UnityEngine.Object Placeholder(Type type, string name, string scene)
    {
        if (type == typeof(GameObject))
        {
            var panel = new GameObject(name);
            // Only names listed in shownFirst start active. For example, OnePlayer's boardXO field
            // gives "OnePlayer.boardXO", which is listed. Array elements are named like field[0],
            // never match, and so start hidden.
            panel.SetActive(shownFirst.Contains(scene + "." + name));
            return panel;
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            var go = new GameObject(name);
            Component component = go.AddComponent(type);
            // A Button placeholder also gets an Image on the same GameObject.
            if (type == typeof(Button))
                go.AddComponent<Image>();
            return component;
        }
        // Other types, such as AudioClip or Sprite, are made by Activator.CreateInstance, which
        // needs a public parameterless constructor and throws without one.
        var blank = (UnityEngine.Object)Activator.CreateInstance(type);
        blank.name = name;
        return blank;
    }
}
