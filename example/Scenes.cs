// The host's part of three scenes and the prefabs the hero loads, built in code as far as a run needs
// (Unity's scenes and prefabs are not in the repository). Art and sounds are blank placeholders.
using System;
using System.Linq;
using System.Reflection;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

/// <summary>
/// Builds scene content in code: Prefabs registers templates through Host.Prefab, and MainMenu,
/// Cutscene1 and Level1 create each scene's objects with the helpers Go, Add, Panel and Blank.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Cutscene1 turns each entry into one Picscene, so the cutscene gets two; the marks inside the
    /// strings are kept exactly as written.
    /// </summary>
    public static readonly string[] CutsceneTexts = { "A ~night/ in the city.", "The @end/." };

    /// <summary>
    /// Every object gets a RectTransform instead of a plain Transform, so a UI component such as
    /// Button, Text or Slider can be added to any of them; a null parent leaves the object at the
    /// scene root.
    /// </summary>
    public static GameObject Go(string name, Transform parent = null, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name, typeof(RectTransform)) { tag = tag };
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Returns the new component rather than its GameObject, so the caller can set the component's
    /// fields in the same expression.
    /// </summary>
    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component => Go(name, parent, active).AddComponent<T>();

    /// <summary>A panel with an Image and a Text child, as the dialog bubbles and buttons are.</summary>
    public static GameObject Panel(string name, Transform parent = null, bool active = true)
    {
        var go = Go(name, parent, active);
        go.AddComponent<Image>();
        // The Text sits on a child named after the panel plus "Text", e.g. "Retry" gets
        // "RetryText".
        Add<Text>(name + "Text", go.transform);
        return go;
    }

    /// <summary>
    /// Looks the field up by name on the runtime type, public or not, and writes it by reflection;
    /// when GetField finds no field it returns null and SetValue then throws
    /// NullReferenceException.
    /// </summary>
    public static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>Fills a component's empty art and sound fields with blank placeholders, and its empty
    /// AudioSource fields with the object's own AudioSource, as an inspector would.</summary>
    public static T Blank<T>(T c) where T : Component
    {
        // DeclaredOnly returns one level's fields at a time, so the loop walks from the runtime
        // type up through each base class and stops before MonoBehaviour; the null test ends the
        // walk for a component that does not derive from MonoBehaviour.
        for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField))))
            {
                object v = f.GetValue(c);
                // A Sprite array has its null slots filled in place, each named after the field
                // and index, so slot 2 of a field named frames becomes "frames2"; a null array is
                // not created and stays null.
                if (f.FieldType == typeof(Sprite[]) && v is Sprite[] sprites)
                    for (int i = 0; i < sprites.Length; i++) sprites[i] ??= new Sprite { name = f.Name + i };
                else if (v != null) continue;
                else if (f.FieldType == typeof(AudioSource))
                    f.SetValue(c, c.GetComponent<AudioSource>() ?? c.gameObject.AddComponent<AudioSource>());
                else if (f.FieldType == typeof(AudioClip) || f.FieldType == typeof(Sprite) || f.FieldType == typeof(Font))
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
        return c;
    }

    public static void Prefabs()
    {
        // This template gets no setup callback, and the object Host.Prefab returns for it is
        // reused below for Bullet's iskry, sled and krov, Vzriv_rocket's zvuk and rocket's SEE.
        var blank = Host.Prefab("iskry");
        Host.Prefab("Bullet", root =>
        {
            root.tag = "bullet";
            Add<SpriteRenderer>("Sprite", root.transform);
            root.AddComponent<BoxCollider2D>().isTrigger = true;
            var b = Blank(root.AddComponent<Bullet>());
            b.iskry = b.sled = b.krov = blank;
            b.time = 2f;
        });
        Host.Prefab("Gilza", root =>
        {
            root.tag = "gilza";
            root.AddComponent<Rigidbody2D>();
            Blank(root.AddComponent<Gilza>());
        });
        Host.Prefab("AMMO_CANVAS", root =>
        {
            root.AddComponent<ammo_canvas>();
            Add<TMP_Text>("Ammo", root.transform);
        });
        Host.Prefab("ВЗРЫВ1", root =>
        {
            root.AddComponent<CircleCollider2D>().isTrigger = true;
            var v = root.AddComponent<Vzriv_rocket>();
            v.zvuk = blank;
            v.radius = 3f;
            v.force = 10f;
            root.AddComponent<AutoDestroyGameObject>().time = 0.3f;
        });
        Host.Prefab("дым");
        Host.Prefab("beta_rocket", root =>
        {
            root.AddComponent<BoxCollider2D>().isTrigger = true;
            root.AddComponent<rocket>().SEE = blank;
        });
        Host.Prefab("died", root => root.tag = "died");
        Host.Prefab("ammo", root =>
        {
            root.tag = "ammo";
            root.AddComponent<BoxCollider2D>().isTrigger = true;
            root.AddComponent<AMMO>();
        });
        Host.Prefab("BOX", root => Box(root, 3));
        Host.Prefab("enemy_bullet", root =>
        {
            root.AddComponent<BoxCollider2D>().isTrigger = true;
            var b = root.AddComponent<enemyBullet>();
            b.speed = 10f;
            b.time = 3f;
        });
    }

    /// <summary>A box that breaks after hp hits into a boxDestroyed of five parts.</summary>
    public static box Box(GameObject go, int hp)
    {
        go.tag = "888";
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        var b = Blank(go.AddComponent<box>());
        b.hp = hp;
        // Each Box call registers the boxDestroyed template again through Host.Prefab; both
        // Prefabs and Level1 call Box.
        b.destrBox = Host.Prefab("boxDestroyed", root =>
        {
            var d = Blank(root.AddComponent<boxDestroyed>());
            // All five part fields point to one shared child, so the Rigidbody2D added through
            // part1 is on part2 to part5 as well.
            d.part1 = d.part2 = d.part3 = d.part4 = d.part5 = Go("part", root.transform);
            d.part1.AddComponent<Rigidbody2D>();
        });
        return b;
    }

    public static void MainMenu()
    {
        Go("Reset").AddComponent<Reset>();
        var menu = Go("Menu").AddComponent<MAIN_MENU>();
        menu.mainmenu = Go("MainPanel", menu.transform);
        menu.levelsmenu = Go("LevelsPanel", menu.transform);
        // Each tuple gives a button's child name, its handler and the panel it goes under; only
        // Back goes on the levels panel.
        foreach (var (name, click, panel) in new (string, Action, GameObject)[] {
            ("Play", menu.Play, menu.mainmenu), ("Levels", menu.Levels, menu.mainmenu), ("Settings", menu.settings, menu.mainmenu),
            ("Exit", menu.exit, menu.mainmenu), ("Back", menu.returnfromlevelsmenu, menu.levelsmenu) })
            Add<Button>(name, panel.transform).onClick.AddListener(() => click());
    }

    public static cutscenewithpics Cutscene1()
    {
        // None of the fields set below is of a type Blank fills, so running Blank before them does
        // not change their values.
        var c = Blank(Go("Cutscene").AddComponent<cutscenewithpics>());
        c.fieldoftext = Go("Text", c.transform);
        c.fieldoftext.AddComponent<Text>();
        c.image = Go("Picture", c.transform);
        c.image.AddComponent<Image>();
        c.picscenes = CutsceneTexts.Select(t => new cutscenewithpics.Picscene { imagepic = new Sprite(), text = t }).ToArray();
        c.bute = Go("SkipHint", c.transform);
        // The loading panel starts inactive and holds the Slider stored in bar.
        c.loadpan = Go("Loading", c.transform, false);
        c.bar = Add<Slider>("Bar", c.loadpan.transform);
        // This string names the scene Program registers as "Level1"; any other value would name no
        // registered scene.
        c.nextscene = "Level1";
        return c;
    }

    public static void Level1()
    {
        var camera = Go("Main Camera", tag: "MainCamera");
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0f, 0f, -10f);
        var vcam = Go("CM vcam", tag: "CinemachineController");
        vcam.AddComponent<CinemachineVirtualCamera>();
        vcam.AddComponent<CinemachineFramingTransposer>();
        vcam.AddComponent<CinemachineCameraOffset>();

        var settings = Go("Settings").AddComponent<ApplySettings>();
        // ApplySettings gets an empty AudioMixer and a profile holding Bloom, FilmGrain, Vignette
        // and MotionBlur overrides.
        settings.audioController = new AudioMixer();
        settings.profile = new VolumeProfile();
        settings.profile.Add<Bloom>();
        settings.profile.Add<FilmGrain>();
        settings.profile.Add<Vignette>();
        settings.profile.Add<MotionBlur>();

        var menus = Go("Menus", tag: "canvaswithmenus");
        var pause = menus.AddComponent<PauseMenu>();
        // The pause panel and its settings page start inactive, while the main page is active
        // inside the inactive panel.
        pause.Panel = Go("PausePanel", menus.transform, false);
        pause.MainMenu = Go("PauseMain", pause.Panel.transform);
        pause.SettingsMenu = Go("PauseSettings", pause.Panel.transform, false);
        pause.anim = Go("FadeIn", menus.transform);
        foreach (var (name, click) in new (string, Action)[] { ("Resume", pause.Close), ("ToMenu", pause.ToMainMenu),
            ("Restart", pause.RestartLevel), ("SettingsButton", pause.ToSettingsMenu) })
            Add<Button>(name, pause.MainMenu.transform).onClick.AddListener(() => click());
        // ToMenuPause is passed as a method group, which C# converts to UnityAction directly,
        // unlike the Action values in the loop above.
        Add<Button>("BackButton", pause.SettingsMenu.transform).onClick.AddListener(pause.ToMenuPause);
        // Resume is found by name, so this line must follow the loop that creates it; otherwise
        // Find returns null and .gameObject throws.
        pause.MainMenu.AddComponent<selectedButton>().firstSelected = pause.MainMenu.transform.Find("Resume").gameObject;

        DeathScreen();
        Hero(Vector3.zero).GetComponent<Rigidbody2D>().gravityScale = 0f; // no ground is simulated
        // The box is built straight into a new scene object with hp 3 and placed at x 4, to the
        // right of the hero at the origin.
        Box(Go("Box"), 3).transform.position = new Vector3(4f, -0.4f, 0f);
    }

    public static scrnfordeath DeathScreen()
    {
        var canvas = Go("DeathCanvas", tag: "death");
        // The death screen and its four panels start inactive under the canvas tagged death, with
        // one replics node holding a prompt and two answers.
        var death = Blank(Go("DeathScreen", canvas.transform, false).AddComponent<scrnfordeath>());
        death.lord = Panel("Lord", death.transform, false);
        death.head = Panel("Head", death.transform, false);
        death.but1 = Panel("Retry", death.transform, false);
        death.but2 = Panel("Exit", death.transform, false);
        death.nodes = new[] { new replics { text = "Again?", var1 = "Yes", var2 = "No" } };
        return death;
    }

    /// <summary>The hero: CH_movement and Ch_Shooting with the child sprites, trails, slider and crosshair they use.</summary>
    public static CH_movement Hero(Vector3 at)
    {
        var hero = Go("Hero", tag: "Player");
        hero.layer = 8;
        hero.transform.position = at;
        hero.AddComponent<Rigidbody2D>();
        hero.AddComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
        hero.AddComponent<AudioSource>();
        hero.AddComponent<Animator>();
        hero.AddComponent<UnityEngine.InputSystem.PlayerInput>();
        // Renderers are created in this order, so each name's index here is the index used below,
        // e.g. Bubble is 10 and glock_FIRE is 12; reordering the names shifts every assignment.
        string[] names = { "Body", "AK", "Snipe", "Bazooka", "Laser", "ShotGun", "Glock", "UZI", "AK_FIRE", "shotgun_FIRE", "Bubble", "UZI_FIRE", "glock_FIRE" };
        var sprites = names.Select(n => Add<SpriteRenderer>(n, hero.transform)).ToArray();
        // Bubble gets an Image and a BubbleText child and is then deactivated; no Character field
        // is assigned to it.
        sprites[10].gameObject.AddComponent<Image>();
        Add<Text>("BubbleText", sprites[10].transform);
        sprites[10].gameObject.SetActive(false);
        // Blank reuses the AudioSource added above, so both components share it; it fills no
        // SpriteRenderer or GameObject field, so the assignments below are unaffected.
        var move = Blank(hero.AddComponent<CH_movement>());
        var shoot = Blank(hero.AddComponent<Ch_Shooting>());
        // Both components derive from Character, so this loop gives them the same renderers and
        // the same Animator.
        foreach (Character c in new Character[] { move, shoot })
        {
            c.sprite = sprites[0]; c.ak = sprites[1]; c.snipe = sprites[2]; c.bazooka = sprites[3]; c.laser = sprites[4];
            c.shotGun = sprites[5]; c.glock = sprites[6]; c.UZI_SPRITE = sprites[7]; c.AK_FIRE = sprites[8];
            c.shotgun_FIRE = sprites[9]; c.UZI_FIRE = sprites[11]; c.glock_FIRE = sprites[12];
            c.animator = hero.GetComponent<Animator>();
        }
        move.slider = Go("JumpSlider", hero.transform, false);
        move.slider_jump = move.slider.AddComponent<Slider>();
        move.jumpTrail = Go("JumpTrail", hero.transform, false);
        move.dashtrail = Go("DashTrail", hero.transform, false);
        // These GameObject fields point at the same children as renderers 7, 2, 3 and 6.
        shoot.UZI = sprites[7].gameObject;
        shoot.sniper = sprites[2].gameObject;
        shoot.bazooka_gun = sprites[3].gameObject;
        shoot.glokk = sprites[6].gameObject;
        // The crosshair is created at the scene root, not under the hero, and starts inactive.
        shoot.prizel_sniper = Go("Crosshair", null, false);
        shoot.prizel_sniper.AddComponent<PRIZEL>();
        return move;
    }
}
