// The scene: the objects, components and field links that the game's Unity scene and prefabs hold.
// Art is a blank placeholder: an object with its name and place. Every screen is active when the
// scene wakes, and the StateMachine awakes last, so that INIT is the only screen shown.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PathCreation;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using STATE = StateMachine.STATE;

static class Scene
{
    static readonly List<Process> processes = new List<Process>();

    internal static void Load()
    {
        var music = Obj("Music").AddComponent<AudioSource>();

        // The board, seen from above: x is the screen's width, z its height.
        var board = Obj("Board");
        var camera = Obj("Camera3D", board, 0, 20, 0).AddComponent<Camera>();
        camera.orthographicSize = 9.6f;
        var ground = Box("Ground", board, 0, -0.5f, 0, 12, 1, 20);
        ground.isTrigger = true;
        var borderMin = Obj("BorderMin", board, -4.5f, 0, -8);
        var borderMax = Obj("BorderMax", board, 4.5f, 0, 8);
        var center = Obj("CenterOfScene", board);
        Box("WallLeft", board, -5.5f, 0, 0, 1, 2, 18).gameObject.tag = "Arena";
        Box("WallRight", board, 5.5f, 0, 0, 1, 2, 18).gameObject.tag = "Arena";
        Box("WallTop", board, 0, 0, 9, 12, 2, 1).gameObject.tag = "Arena";
        Box("WallBottom", board, 0, 0, -9, 12, 2, 1).gameObject.tag = "Arena";
        var spawn = Obj("CookieSpawn", board, 0, 0, -6);
        var cookie = Obj("Cookie", board, 0, 0, -6);
        cookie.tag = "Cookie";
        cookie.AddComponent<Rigidbody>();
        cookie.AddComponent<SphereCollider>();
        var topping = Obj("Topping", cookie);
        topping.tag = "Topping";
        topping.AddComponent<SphereCollider>().isTrigger = true;
        var cookieController = cookie.AddComponent<CookieController>();
        cookieController.Explosion = Particles("Explosion", cookie);
        Link(cookieController, "spawn", spawn.transform);
        var spawner = Obj("Spawner", board).AddComponent<RandomSpawnerDonuts>();
        Link(spawner, "zoneSpawnMin", Obj("SpawnZoneMin", board, -3.5f, 0, -1).transform);
        Link(spawner, "zoneSpawnMax", Obj("SpawnZoneMax", board, 3.5f, 0, 6).transform);
        Link(spawner, "donutPrefab", Donut());

        var init = Screen<StateInit>(STATE.INIT);
        init.TitleLogo = Obj("TitleLogo", init.gameObject, 0, 6);
        init.Title1 = Obj("Title1", init.gameObject, 0, 4);
        init.Title2 = Obj("Title2", init.gameObject, 0, 2);
        init.Caps = Objs(init.gameObject, -2, "Cap0", "Cap1", "Cap2");
        init.loopMusic = music;

        var title = Screen<StateTitle>(STATE.TITLE);
        title.UpperFrame = Obj("UpperFrame", title.gameObject, 0, 6);
        title.MidFrame = Obj("MidFrame", title.gameObject, 0, 1);
        title.BottomFrame = Obj("BottomFrame", title.gameObject, 0, -5);
        Button("Play", title.MidFrame, title, "OnClickMenu", 0, 1).AddComponent<OnFocusButton>();
        Button("Skills", title.MidFrame, title, "OnClickSkills", 0, -1).AddComponent<OnFocusButton>();
        Button("Settings", title.BottomFrame, title, "OnClickSettings", -3).AddComponent<OnFocusButton>();
        Button("Collection", title.BottomFrame, title, "OnClickCollection").AddComponent<OnFocusButton>();
        Button("Credits", title.BottomFrame, title, "OnClickCredits", 3).AddComponent<OnFocusButton>();

        var settings = Screen<StateSettings>(STATE.SETTINGS);
        var audio = Obj("AudioController", settings.gameObject).AddComponent<AudioController>();
        audio.musicVolume = audio.soundVolume = 0.5f;
        audio.music = music;
        audio.musicSlider = Slider("MusicSlider", audio.gameObject, 1, audio, "onMusicVolumeChange");
        audio.soundSlider = Slider("SoundSlider", audio.gameObject, -1, audio, "onSoundVolumeChange");
        settings.audioController = audio;
        Button("Back", settings.gameObject, settings, "OnClickTitle", 0, -6);

        var collection = Screen<StateCollection>(STATE.COLLECTION);
        collection.Logo = Obj("Logo", collection.gameObject, 0, 7);
        collection.Frame = Obj("Frame", collection.gameObject);
        collection.Cancel = Button("Cancel", collection.gameObject, collection, "OnClickTitle", 0, -7);
        for (int i = 0; i < 6; i++)
        {
            var caps = Obj("Caps" + i, collection.gameObject, i % 3 * 3 - 3, i / 3 * -3 + 2).AddComponent<CapsToReveal>();
            caps.caps = Obj("Caps", caps.gameObject);
            caps.caps.SetActive(false);
            Link(caps, "unknown", Obj("Unknown", caps.gameObject));
        }

        var credits = Screen<StateCredits>(STATE.CREDITS);
        credits.UpperFrame = Obj("UpperFrame", credits.gameObject, 0, 6);
        credits.MidFrames = Obj("MidFrames", credits.gameObject);
        credits.elems = Objs(credits.gameObject, 3, "Elem0", "Elem1", "Elem2", "Elem3", "Elem4");
        Button("Back", credits.gameObject, credits, "OnClickTitle", 0, -7);

        var menu = Screen<StateMenu>(STATE.MENU);
        menu.Menus = new[] { Obj("Logo", menu.gameObject, 0, 4), Button("Level", menu.gameObject, menu, "OnClickLevel") };
        menu.Cancel = Button("Cancel", menu.gameObject, menu, "OnClickTitle", 0, -7);

        var level = Screen<StateLevel>(STATE.LEVEL);
        level.cellulesPrefab = Cell();
        level.celluleContent = Obj("Cells", level.gameObject).transform;
        // The cells laid out in the editor, which StateLevel replaces when it starts.
        for (int i = 0; i < 9; i++)
            Object.Instantiate(level.cellulesPrefab, level.celluleContent);
        level.Levels = Objs(level.gameObject, 0, "Map", "Path");
        level.Donuts = Objs(level.gameObject, -5, "Donut0", "Donut1", "Donut2");
        level.Title = Obj("Title", level.gameObject, 0, 7);
        level.Cancel = Button("Cancel", level.gameObject, level, "OnClickMenu", 0, -7);

        var skill = Screen<StateSkill>(STATE.SKILL);
        var skills = skill.gameObject.AddComponent<SkillsManager>();
        skills.SkillsList = Enumerable.Range(0, 4).Select(Card).ToArray();
        skills.Hand = Zone("Hand", skill.gameObject, 4);
        skills.Deck = Zone("Deck", skill.gameObject, -2);
        skills.TemporaryDeck = Obj("TemporaryDeck", skill.gameObject);
        skills.Energy = 20;
        skills.EnergyImg = Obj("Energy", skill.gameObject, 0, 7).AddComponent<Image>();
        skills.EnergyText = Obj("EnergyText", skill.gameObject, 0, 7).AddComponent<TextMeshProUGUI>();
        skills.CenterOfScene = center;
        skills.SkillExplosion = SkillExplosion();
        skills.GroundMaterial = new PhysicMaterial { name = "Ground" };
        skills.SkillNappage = SkillNappage();
        Button("Back", skill.gameObject, skills, "onClickTitle", 0, -7);

        var play = Screen<StatePlay>(STATE.PLAY);
        play.levelsScriptable = Resources.Load<Levels>("Levels");
        play.spawnerDonuts = spawner;
        play.textLevel = Obj("LevelText", play.gameObject, 0, 9).AddComponent<TextMeshProUGUI>();
        play.Deck = Obj("Deck", play.gameObject, 0, -8);
        play.Camera3D = camera;
        play.GroundCollider = ground;
        play.borderMin = borderMin.transform;
        play.borderMax = borderMax.transform;
        play.CenterOfScene = center.transform;
        play.HealthBar = Obj("HealthBar", play.gameObject, 0, 8).AddComponent<Image>();
        play.BorderSound = Obj("BorderSound", play.gameObject).AddComponent<AudioSource>();
        Button("Levels", play.gameObject, play, "OnClickLevels", 4, 9);
        Link(cookieController, "statePlay", play);

        var victory = Screen<StateVictory>(STATE.VICTORY);
        victory.UpperFrame = Obj("UpperFrame", victory.gameObject, 0, 6);
        victory.MidFrames = Obj("MidFrames", victory.gameObject);
        victory.Donuts = Objs(victory.gameObject, -4, "Donut0", "Donut1", "Donut2");
        victory.Stars = Objs(victory.gameObject, 3, "Star0", "Star1", "Star2");
        foreach (GameObject star in victory.Stars)
            star.AddComponent<ScaleMe>();
        victory.victorySound = Obj("Sound", victory.gameObject).AddComponent<AudioSource>();
        Button("Replay", victory.gameObject, victory, "OnClickPlay", -2, -7);
        Button("Levels", victory.gameObject, victory, "OnClickLevel", 2, -7);

        var fail = Screen<StateFail>(STATE.FAIL);
        fail.UpperFrame = Obj("UpperFrame", fail.gameObject, 0, 6);
        fail.MidFrames = Obj("MidFrames", fail.gameObject);
        fail.Donuts = Objs(fail.gameObject, -4, "Donut0", "Donut1", "Donut2");
        fail.failSound = Obj("Sound", fail.gameObject).AddComponent<AudioSource>();
        Button("Replay", fail.gameObject, fail, "OnClickPlay", -2, -7);
        Button("Levels", fail.gameObject, fail, "OnClickLevel", 2, -7);

        Obj("StateMachine").AddComponent<StateMachine>().ProcessList = processes;
        Engine.EndLoad();
    }

    // A donut: child 0 is its hidden topping.
    static GameObject Donut()
    {
        var donut = Prefab("Donut");
        donut.tag = "Donut";
        Particles("Topping", donut).gameObject.SetActive(false);
        var controller = donut.AddComponent<DonutController>();
        controller.ExplosionHit = Particles("Hit", donut);
        controller.ExplosionCompleted = Particles("Completed", donut);
        controller.boingSound = Obj("Boing", donut).AddComponent<AudioSource>();
        controller.completionSound = Obj("Completion", donut).AddComponent<AudioSource>();
        donut.AddComponent<MeshRenderer>().material = new Material { name = "Donut" };
        donut.AddComponent<SphereCollider>().radius = 0.01f;
        donut.AddComponent<Rigidbody>();
        return donut;
    }

    // A cell of the level map; its button starts its own level.
    static CellulesLevel Cell()
    {
        var cell = Prefab("Cell").AddComponent<CellulesLevel>();
        cell.gameObject.AddComponent<Button>().onClick.AddListener(cell, "OnClickPlay");
        cell.empty = Obj("Empty", cell.gameObject);
        cell.played = Obj("Played", cell.gameObject);
        cell.star0 = Obj("Star0", cell.played);
        cell.star1 = Obj("Star1", cell.played);
        cell.star2 = Obj("Star2", cell.played);
        return cell;
    }

    // A skill card: blast, slow, glaze wave and bigger cookie.
    static GameObject Card(int index)
    {
        var card = Prefab("Skill" + index);
        var skill = card.AddComponent<DraggableSkill>();
        skill.SkillIndex = index;
        skill.SkillCost = new[] { 8, 5, 7, 6 }[index];
        skill.SkillCD = new[] { 6, 8, 10, 5 }[index];
        card.AddComponent<Image>();
        card.AddComponent<CanvasGroup>();
        var layout = card.AddComponent<LayoutElement>();
        layout.preferredWidth = layout.preferredHeight = 2;
        ((RectTransform)card.transform).rect = new Rect(0, 0, 2, 2);
        skill.SkillCostImage = Obj("CostImage", card);
        skill.SkillCostText = Obj("Cost", skill.SkillCostImage).AddComponent<TextMeshProUGUI>();
        return card;
    }

    // The blast: its trail stands at the path's last point, the centre.
    static GameObject SkillExplosion()
    {
        var blast = Prefab("SkillExplosion");
        blast.AddComponent<ParticleSystem>();
        var creator = blast.AddComponent<PathCreator>();
        creator.path = new VertexPath { transform = blast.transform, localPoints = new[] { new Vector3(0, 4, 0), new Vector3(0, 2, 1), Vector3.zero } };
        var skill = blast.AddComponent<ExplosionSkill>();
        skill.path = creator;
        skill.trail = Particles("Trail", blast);
        skill.explosion = Particles("Explosion", blast);
        skill.explosion.gameObject.AddComponent<ExplosionSoundOn>().explosionSound = skill.explosion.gameObject.AddComponent<AudioSource>();
        skill.explosion.gameObject.SetActive(false);
        return blast;
    }

    // The glaze wave: a trigger that sweeps the board once scaled.
    static GameObject SkillNappage()
    {
        var wave = Prefab("SkillNappage");
        wave.tag = "Nappage";
        var box = wave.AddComponent<BoxCollider>();
        box.size = new Vector3(0.1f, 0.01f, 0.25f);
        box.isTrigger = true;
        return wave;
    }

    static T Screen<T>(STATE state) where T : Process, new()
    {
        var screen = Obj(state.ToString());
        screen.AddComponent<Canvas>();
        var process = screen.AddComponent<T>();
        process.State = state;
        processes.Add(process);
        return process;
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    // Placeholders in a row, two units apart.
    static GameObject[] Objs(GameObject parent, float y, params string[] names)
    {
        return names.Select((name, i) => Obj(name, parent, 2 * i - names.Length + 1, y)).ToArray();
    }

    static GameObject Prefab(string name) => new GameObject(name) { asset = true };

    static GameObject Button(string name, GameObject parent, Object target, string method, float x = 0, float y = 0)
    {
        var button = Obj(name, parent, x, y);
        button.AddComponent<Button>().onClick.AddListener(target, method);
        return button;
    }

    static Slider Slider(string name, GameObject parent, float y, Object target, string method)
    {
        var slider = Obj(name, parent, 0, y).AddComponent<Slider>();
        slider.value = 0.5f;
        slider.onValueChanged.AddListener(target, method);
        return slider;
    }

    static BoxCollider Box(string name, GameObject parent, float x, float y, float z, float width, float height, float depth)
    {
        var box = Obj(name, parent, x, y, z).AddComponent<BoxCollider>();
        box.size = new Vector3(width, height, depth);
        return box;
    }

    static ParticleSystem Particles(string name, GameObject parent) => Obj(name, parent).AddComponent<ParticleSystem>();

    // A skill-card zone: a drop zone laid out in one row of four cells.
    static GameObject Zone(string name, GameObject parent, float y)
    {
        var zone = Obj(name, parent, -3, y);
        zone.AddComponent<SkillsDropZone>();
        var grid = zone.AddComponent<GridLayoutGroup>();
        grid.constraintCount = 4;
        grid.cellSize = new Vector2(2, 2);
        return zone;
    }

    // A field that the scene links though the script keeps it private.
    static void Link(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
