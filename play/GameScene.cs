// The Game scene: GameInformation with its inspector values and enemies, the four Renders, the
// player's scripts, the music, the render camera with its clips, the door and the HUD.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Game adds one Enemy child under GameInformation for each name here, in this order, and gives
    /// each Render one sprite object per name. Flags finds an enemy by its position in this array,
    /// so names must be unique and spelled exactly. With 31 names, there are 31 Enemy components
    /// and 124 enemy sprite objects across the four Renders.
    /// </summary>
    static readonly string[] EnemyTypes = {"asterisk", "uncorps", "uncorpsofficer", "interstellaruncorps",
        "layzbones", "wrapnea", "upsetimentary", "archenangel", "polcante", "rancigerator", "carboniferous", "complaingelfish",
        "guilluminate", "tunnelcarp", "mereswear", "yoyo", "onomatobeea",
        "cucumbersome", "morsouls", "omnibus", "astronatto", "siclops", "softwarethug",
        "furi", "festiveuncorps", "missiletoe", "blitzenkrieg", "snowsuki",
        "chestnaughty", "microecon", "evergreen"};
    /// <summary>
    /// Length of every Texture2D[] field that Game fills by reflection, so tileset indices run from
    /// 0 to 10. The floors built here use tilesets 0, 1 and 3.
    /// </summary>
    const int Tilesets = 11;

    /// <summary>
    /// Paths resolve against the program's base directory rather than the working directory. For
    /// example, LevelFile("normal.xml") gives &lt;base&gt;/Levels/normal.xml.
    /// </summary>
    static string LevelFile(string name) => Path.Combine(AppContext.BaseDirectory, "Levels", name);

    /// <summary>
    /// Reads Levels/&lt;name&gt;.png into a texture named after the image without its extension.
    /// The texture starts at 1×1 before LoadImage fills it. A missing file makes File.ReadAllBytes
    /// throw, which stops the scene build.
    /// </summary>
    static Texture2D MapImage(string name)
    {
        var texture = new Texture2D(1, 1) { name = name };
        texture.LoadImage(File.ReadAllBytes(LevelFile(name + ".png")));
        return texture;
    }

    /// <summary>A floor's map; intro and final maps say so, every floor's boss is on bossFloor.</summary>
    static Map Floor(string image, Movement.Direction start, int bossFloor, int tileset, bool intro = false, bool final = false)
    {
        // Each call builds its own Map with fresh renderFX and frostFX lists, so effects that Game
        // adds later land on that floor alone. The music clip is named "<image> music" and is 60
        // seconds long. The door and switch names match the clip names Game gives the door
        // animator.
        return new Map
        {
            startingDir = start, map = MapImage(image), renderFX = new List<GameObject>(), frostFX = new List<FrostEffect>(),
            music = Sound(image + " music", 60f), floorBossIsOn = bossFloor, tileset = tileset, isIntro = intro, isFinal = final,
            doorAnim = "Door", lockedDoorAnim = "LockedDoor", switchOnAnim = "SwitchOn", switchOffAnim = "SwitchOff"
        };
    }

    /// <summary>A sprite whose clips each go back to Idle when they end.</summary>
    static Animator SpriteObject(string name, Transform parent, params AnimationClip[] clips)
    {
        // The SpriteRenderer is added before Animate, so callers can fetch it through the returned
        // animator's GameObject. There is no default state.
        GameObject go = Make(name, parent);
        go.AddComponent<SpriteRenderer>();
        return Back(Animate(go, null, clips));
    }

    /// <summary>
    /// Points every state except "Idle" at "Idle" in the transitions, using the state names Animate
    /// stored. Clips added after this call get no transition. It returns the same animator so calls
    /// can be chained.
    /// </summary>
    static Animator Back(Animator anim)
    {
        foreach (string state in anim.states.Keys)
        {
            if (state != "Idle") anim.transitions[state] = "Idle";
        }
        return anim;
    }

    /// <summary>
    /// Builds count clipless sprite objects named name_0 to name_{count-1}. For example, a count of
    /// 6 gives suffixes _0 to _5. Only their SpriteRenderers are kept, in index order.
    /// </summary>
    static SpriteRenderer[] Holders(string name, int count, Transform parent)
    {
        var holders = new SpriteRenderer[count];
        for (int i = 0; i < count; i++)
        {
            holders[i] = SpriteObject(name + "_" + i, parent).GetComponent<SpriteRenderer>();
        }
        return holders;
    }

    /// <summary>
    /// The percent text is a child named "&lt;name&gt;Percent", such as "MapProgressPercent".
    /// </summary>
    static ProgressBar Bar(string name, Transform parent)
    {
        var bar = Make(name, parent).AddComponent<ProgressBar>();
        bar.gameObject.AddComponent<RectTransform>();
        bar.percentText = Text(name + "Percent", string.Empty, bar.transform);
        return bar;
    }

    /// <summary>
    /// Builds on Entry, which already holds the text and KeyboardSelection, so tabText reuses that
    /// same TextMeshProUGUI. The two sprites are blank and named only.
    /// </summary>
    static TextTab Tab(string word, TextTab.TabType type, Transform parent)
    {
        KeyboardSelection entry = Entry(word + "Tab", word, parent);
        entry.gameObject.AddComponent<Image>();
        var tab = entry.gameObject.AddComponent<TextTab>();
        tab.type = type;
        tab.tabText = entry.GetComponent<TextMeshProUGUI>();
        tab.selectedSprite = new Sprite { name = "tab selected" };
        tab.unselectedSprite = new Sprite { name = "tab" };
        return tab;
    }

    /// <summary>
    /// The tower menu: the floor list, the NPC, INFO and QUIT tabs with their panels, and the
    /// keyboard controller that types the tabs.
    /// </summary>
    static TowerIndicatorSpawner TowerMenu(Transform hud)
    {
        // Everything hangs under this one root, so the SetActive(false) at the end hides the whole
        // menu at once.
        GameObject menu = Make("TowerMenu", hud);
        var tower = Make("Floors", menu.transform).AddComponent<TowerIndicatorSpawner>();
        // Indicator template with a label and two progress bars, handed to the spawner as
        // indicatorPrefab.
        GameObject indicator = Engine.Prefab(Make("Indicator", menu.transform));
        Text("Label", string.Empty, indicator.transform);
        Bar("MapProgress", indicator.transform);
        Bar("MonsterProgress", indicator.transform);
        tower.indicatorPrefab = indicator;
        // The NPC template is a text object carrying SelectableNPC. The "People" transform is
        // where the spawner lists people.
        GameObject person = Engine.Prefab(Text("Person", string.Empty, menu.transform).gameObject);
        tower.npcPrefab = person.AddComponent<SelectableNPC>();
        tower.npcList = Make("People", menu.transform).transform;

        TextTab npcTab = Tab("NPC", TextTab.TabType.NPC, menu.transform);
        TextTab infoTab = Tab("INFO", TextTab.TabType.INFO, menu.transform);
        TextTab quitTab = Tab("QUIT", TextTab.TabType.QUIT, menu.transform);
        // Only the NPC tab starts selected. NPC and INFO name each other as otherTab, and QUIT
        // gets none.
        npcTab.selected = true;
        npcTab.otherTab = infoTab;
        infoTab.otherTab = npcTab;
        GameObject npcMenu = Make("NPCMenu", menu.transform);
        GameObject infoMenu = Make("InfoMenu", menu.transform);
        // The info panel starts hidden while the NPC panel stays visible, matching the NPC tab
        // being the selected one.
        infoMenu.SetActive(false);
        var pages = Make("Pages", npcMenu.transform).AddComponent<PageIndicator>();
        pages.pageBubble = Engine.Prefab(Make("Bubble", npcMenu.transform));
        pages.pageBubble.AddComponent<RectTransform>();
        pages.pageBubble.AddComponent<Image>();
        pages.selectedSprite = new Sprite { name = "bubble selected" };
        pages.unselectedSprite = new Sprite { name = "bubble" };
        // Builds the left arrow (right false) and then the right arrow, both tied to the same
        // spawner.
        foreach (bool right in new[] { false, true })
        {
            var arrow = Make(right ? "RightArrow" : "LeftArrow", npcMenu.transform).AddComponent<PageArrow>();
            arrow.gameObject.AddComponent<Image>();
            arrow.right = right;
            arrow.tower = tower;
        }
        GameObject quit = Make("QuitMenu", menu.transform);
        var quitMenu = quit.AddComponent<QuitMenu>();
        quitMenu.QuitTab = quitTab;
        // The three tabs' selections go into todisable. selections is a copy, so adding Yes and No
        // below leaves todisable unchanged. The final order is NPC, INFO, QUIT, Yes, No.
        quitMenu.todisable = new List<KeyboardSelection> { npcTab.GetComponent<KeyboardSelection>(), infoTab.GetComponent<KeyboardSelection>(), quitTab.GetComponent<KeyboardSelection>() };
        var selections = new List<KeyboardSelection>(quitMenu.todisable);
        // Yes (confirm true) is built before No, which fixes their order in selections.
        foreach (bool confirm in new[] { true, false })
        {
            KeyboardSelection entry = Entry(confirm ? "Yes" : "No", confirm ? "Yes" : "No", quit.transform);
            var option = entry.gameObject.AddComponent<QuitOption>();
            option.menu = quitMenu;
            option.confirm = confirm;
            selections.Add(entry);
        }
        // The quit panel starts hidden after its options are built.
        quit.SetActive(false);
        foreach (TextTab tab in new[] { npcTab, infoTab, quitTab })
        {
            // Box names come from the enum, such as "INFOText". INFO's box goes under the info
            // panel, while the NPC and QUIT boxes go under the NPC panel. Every tab shares one
            // page indicator, the spawner and all three panels.
            tab.textBox = Text(tab.type + "Text", string.Empty, tab.type == TextTab.TabType.INFO ? infoMenu.transform : npcMenu.transform);
            tab.perfectBox = Text(tab.type + "Fit", string.Empty, menu.transform);
            tab.pageIndicator = pages;
            tab.tower = tower;
            tab.NPCMenu = npcMenu;
            tab.InfoMenu = infoMenu;
            tab.QuitMenu = quit;
        }
        tower.npcTab = npcTab;
        tower.infoTab = infoTab;
        // The menu's controller gets the five selections built above and an empty options list.
        var keys = Make("MenuKeyboard", menu.transform).AddComponent<KeyboardController>();
        keys.mainSelections = selections;
        keys.optionSelections = new List<KeyboardSelection>();
        menu.SetActive(false);
        return tower;
    }

    static void Game()
    {
        // Only the enemies become children of this object, so child index i holds EnemyTypes[i].
        // Flags relies on that.
        GameObject infoObject = Make("GameInformation");
        var info = infoObject.AddComponent<GameInformation>();
        // Each enemy gets four half-second clips named from its type. For example, "furi" gets
        // "furi attack", "furi miss", "furi attack 2" and "furi miss 2".
        foreach (string type in EnemyTypes)
        {
            var enemy = Make(type, infoObject.transform).AddComponent<Enemy>();
            enemy.enemyAttackSFX = Sound(type + " attack");
            enemy.enemyMissSFX = Sound(type + " miss");
            enemy.enemyAttackSFX_phase2 = Sound(type + " attack 2");
            enemy.enemyMissSFX_phase2 = Sound(type + " miss 2");
        }
        // Maps a type to its child index through EnemyTypes. A name not in the array gives index
        // -1, which is no child index.
        Enemy Flags(string type) => infoObject.transform.GetChild(Array.IndexOf(EnemyTypes, type)).GetComponent<Enemy>();
        Flags("carboniferous").inhales = true;
        Flags("mereswear").swears = true;
        Flags("omnibus").spits = true;
        Flags("softwarethug").glitches = true;
        Flags("siclops").freezes = true;
        // Furi carries two flags. Across these lines, furi, archenangel and evergreen are the ones
        // marked boss.
        Flags("furi").furi = true;
        Flags("furi").boss = true;
        Flags("archenangel").boss = true;
        Flags("snowsuki").snowman = true;
        Flags("evergreen").needles = true;
        Flags("evergreen").boss = true;
        // "Glitch" is also the name of a clip on the render camera's animator, built below.
        Flags("softwarethug").renderAnim = "Glitch";

        // Eleven floors, as the achievements count floors 1 to 10; 3 to 9 are plain corridors.
        info.normal_maps = new List<Map> { Floor("normal_0", Movement.Direction.East, 10, 0, intro: true),
            Floor("normal_1", Movement.Direction.East, 10, 0), Floor("normal_2", Movement.Direction.East, 10, 0) };
        // The loop runs for i from 3 to 9, adding seven maps. Each reloads corridor.png and gets
        // its own lists, so list index equals floor number from 0 to 10. Every floor names 10 as
        // its boss floor, and only floor 10 uses tileset 1.
        for (int i = 3; i < 10; i++) info.normal_maps.Add(Floor("corridor", Movement.Direction.East, 10, 0));
        info.normal_maps.Add(Floor("normal_10", Movement.Direction.East, 10, 1, final: true));
        // Floor 1's render effect: a blank glitch object, switched on while the player is there.
        GameObject glitch = Make("Floor1Glitch");
        glitch.AddComponent<Kino.DigitalGlitch>();
        glitch.SetActive(false);
        // Only index 1 gets the glitch object. The other floors' renderFX lists stay empty.
        info.normal_maps[1].renderFX.Add(glitch);
        // Winter has six maps: 0 is the intro, 1 to 4 are filler maps starting North, and 5 is
        // final. All use tileset 3 and name 5 as the boss floor.
        info.winter_maps = new List<Map> { Floor("winter_0", Movement.Direction.East, 5, 3, intro: true) };
        for (int i = 1; i < 5; i++) info.winter_maps.Add(Floor("filler", Movement.Direction.North, 5, 3));
        info.winter_maps.Add(Floor("winter_5", Movement.Direction.East, 5, 3, final: true));
        // The XML is read whole as text. A missing file throws and stops the build.
        info.normal_xml = new TextAsset(File.ReadAllText(LevelFile("normal.xml")));
        info.winter_xml = new TextAsset(File.ReadAllText(LevelFile("winter.xml")));
        info.stairsUp = new Color(1, 0, 1);
        info.stairsDown = new Color(0, 1, 1);
        // The three snowman lists are filled to the same length, one entry each per sentence.
        info.snowmanSentences = new List<string> { "do you want to build", "a snowman" };
        info.snowmanTimers = new List<float> { 10, 10 };
        info.snowmanItalics = new List<bool> { false, false };

        // Every sound is a blank clip named after its field, every volume full, every sprite sheet
        // a placeholder name for each tileset.
        foreach (FieldInfo f in typeof(GameInformation).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Only fields typed exactly AudioClip match here, so AudioClip[] fields are skipped.
            // Those are filled by hand after the loop.
            if (f.FieldType == typeof(AudioClip)) f.SetValue(info, Sound(f.Name));
            // Only float fields whose names end in "Vol" are set to 1. Other floats keep their
            // defaults.
            if (f.FieldType == typeof(float) && f.Name.EndsWith("Vol")) f.SetValue(info, 1f);
            // Each Texture2D[] field gets 11 textures named after the field with every "Tex"
            // removed. For example, a field named wallTex would yield wall_0 to wall_10.
            if (f.FieldType == typeof(Texture2D[]))
            {
                var sheets = new Texture2D[Tilesets];
                for (int i = 0; i < Tilesets; i++) sheets[i] = new Texture2D(1, 1) { name = f.Name.Replace("Tex", "") + "_" + i };
                f.SetValue(info, sheets);
            }
        }
        // These arrays are missed by the reflection loop above, so they are set here. Step clips
        // are 0.2 s long.
        info.miniAttackSFX = new[] { Sound("mini attack 1"), Sound("mini attack 2") };
        info.moveSFX = new[] { Sound("step 1", 0.2f), Sound("step 2", 0.2f) };
        info.toggleSFX = new AudioClip[6];
        // Fills six clips named "switch 0" to "switch 5".
        for (int i = 0; i < info.toggleSFX.Length; i++) info.toggleSFX[i] = Sound("switch " + i);

        // info.sfx is the template's AudioSource. CustomSFX sits on the same object.
        GameObject sfx = Engine.Prefab(Make("SFX"));
        info.sfx = sfx.AddComponent<AudioSource>();
        sfx.AddComponent<CustomSFX>();
        info.music = Make("Music").AddComponent<AudioSource>();
        info.lowHP = Make("LowHP").AddComponent<AudioSource>();
        info.lowHP.clip = Sound("low hp", 2f);
        // Low HP and backspace each get one looping source with its clip preset.
        info.lowHP.loop = true;
        info.backspaceSFX = Make("Backspace").AddComponent<AudioSource>();
        info.backspaceSFX.clip = Sound("backspace", 1f);
        info.backspaceSFX.loop = true;

        GameObject hud = Make("HUD");
        // The default state is Idle. Back returns Hurt (0.5 s), Hmph (0.5 s), Stun (1.5 s) and
        // Attack (0.3 s) to Idle when they end.
        info.kana = Back(Animate(Make("Kana", hud.transform), "Idle", Clip("Idle", 1f), Clip("Hurt", 0.5f), Clip("Hmph", 0.5f), Clip("Stun", 1.5f), Clip("Attack", 0.3f)));
        info.kanaNormal = Make("KanaNormal", hud.transform).AddComponent<Image>();
        info.kanaSanta = Make("KanaSanta", hud.transform).AddComponent<Image>();
        // No default state here, so nothing plays until a clip is asked for.
        info.flash = Back(Animate(Make("Flash", hud.transform), null, Clip("FruitFlash", 0.5f), Clip("Teleport", 0.5f)));
        info.stunSprite = SpriteObject("Stun", hud.transform, Clip("Stun", 1f));
        info.stunSprite.gameObject.SetActive(false);
        info.specialAttack = SpriteObject("SpecialAttack", hud.transform, Clip("Special Attack", 1f));
        info.staff = Make("Staff", hud.transform).AddComponent<StaffScript>();
        // The staff skips Back and defaults to its Staff clip, whose woosh events fire at 0.2 s
        // and 0.6 s. The object starts hidden.
        Animate(info.staff.gameObject, "Staff", Clip("Staff", 1f, (0.2f, "staffwoosh1"), (0.6f, "staffwoosh2")));
        info.staff.gameObject.SetActive(false);
        GameObject shake = Make("Shake");
        info.shake = shake.AddComponent<Screenshake>();
        // The shake animator is not stored. Its clips sit on the same object as the Screenshake
        // component.
        Back(Animate(shake, null, Clip("Shake", 0.3f), Clip("SmallShake", 0.2f), Clip("BigShake", 0.5f)));

        // All four arrays are indexed by (int)Movement.Direction. Player.Look reads renders the
        // same way, so the directions must cast to 0 to 3.
        info.renders = new Render[4];
        info.attackSprite = new Animator[4];
        info.explosionSprite = new Animator[4];
        info.enemyattackSprite = new Animator[4];
        for (int d = 0; d < 4; d++)
        {
            var facing = (Movement.Direction)d;
            GameObject renderObject = Make("Render" + facing);
            var render = renderObject.AddComponent<Render>();
            render.renderDir = facing;
            // Holder counts per depth are 6, 18, 26 and 26, giving 76 sprite holders per Render.
            render.depth_0_spriteholder = Holders(facing + "Depth0", 6, renderObject.transform);
            render.depth_1_spriteholder = Holders(facing + "Depth1", 18, renderObject.transform);
            render.depth_2_spriteholder = Holders(facing + "Depth2", 26, renderObject.transform);
            render.depth_3_spriteholder = Holders(facing + "Depth3", 26, renderObject.transform);
            render.floor = Make(facing + "Floor", renderObject.transform).AddComponent<SpriteRenderer>();
            render.enemySprites = Make(facing + "Enemies", renderObject.transform).transform;
            // One light per Render, shared by every enemy sprite of that Render through
            // enemylight.
            Animator light = SpriteObject(facing + "Light", renderObject.transform, Clip("LightFlash", 0.3f));
            var particles = new ParticleSystem[3];
            // Three particle systems per Render, passed to each of its enemies as p1 to p3.
            for (int p = 0; p < 3; p++) particles[p] = Make(facing + "Particles" + p, renderObject.transform).AddComponent<ParticleSystem>();
            foreach (string type in EnemyTypes)
            {
                // Omnibus's attack fires Spit at 0.3 s. Archenangel's fires LightFlash at 0.2 s
                // and StartParticles at 0.4 s. Every other type gets a plain one-second Attack.
                AnimationClip attack = type == "omnibus" ? Clip("Attack", 1f, (0.3f, "Spit"))
                    : type == "archenangel" ? Clip("Attack", 1f, (0.2f, "LightFlash"), (0.4f, "StartParticles")) : Clip("Attack", 1f);
                // Every type gets the same shake, Furi and Attack_1/Attack_2 clips. Back returns
                // each of them to Idle.
                Animator enemy = SpriteObject(facing + " " + type, render.enemySprites, Clip("Idle", 1f), Clip("Enemy_Shake", 0.5f),
                    Clip("Enemy_Shake_1", 0.5f), Clip("Enemy_Shake_2", 0.5f), Clip("Furi_Transition", 1f), attack,
                    Clip("Attack_1", 1f, (0.1f, "Staff"), (0.3f, "FuriBackspace"), (0.5f, "FuriLaugh")),
                    Clip("Attack_2", 1f, (0.1f, "Staff"), (0.3f, "FuriBackspace"), (0.5f, "Thunder")));
                var events = enemy.gameObject.AddComponent<EnemyAnimationEvent>();
                events.staff = info.staff;
                events.enemylight = light;
                events.p1 = particles[0];
                events.p2 = particles[1];
                events.p3 = particles[2];
                // Enemy sprites start hidden.
                enemy.gameObject.SetActive(false);
            }
            info.renders[d] = render;
            // Per-facing player attack sprite with its full attack and two mini attacks, hidden at
            // start.
            info.attackSprite[d] = SpriteObject(facing + "Attack", renderObject.transform, Clip("Attack", 0.5f), Clip("Mini_Attack_0", 0.3f), Clip("Mini_Attack_1", 0.3f));
            info.attackSprite[d].gameObject.SetActive(false);
            // Furi_Explosion fires EndGame at its very end, at 2 s.
            info.explosionSprite[d] = SpriteObject(facing + "Explosion", renderObject.transform, Clip("Dust", 1f), Clip("Furi_Explosion", 2f, (2f, "EndGame")));
            info.explosionSprite[d].gameObject.AddComponent<ExplosionAnimationEvent>();
            info.enemyattackSprite[d] = SpriteObject(facing + "EnemyAttack", renderObject.transform, Clip("Enemy Attack", 0.5f, (0.2f, "Shake")));
            info.enemyattackSprite[d].gameObject.AddComponent<EnemyAttackAnimationEvent>();
        }

        GameObject renderCamera = Make("RenderCamera");
        // Fall and Glitch fire their finish events at their ends. The loop and the two lines after
        // it add eight zoom clips, each firing FinishCameraZoom at 0.25 s, its end.
        var zooms = new List<AnimationClip> { Clip("Fall", 1f, (1f, "FinishFalling")), Clip("FrostAttack", 1f), Clip("Glitch", 0.5f, (0.5f, "FinishGlitching")) };
        foreach (string zoom in new[] { "Forward", "Left", "Right" })
        {
            zooms.Add(Clip("Zoom" + zoom, 0.25f, (0.25f, "FinishCameraZoom")));
            zooms.Add(Clip("ZoomSoft" + zoom, 0.25f, (0.25f, "FinishCameraZoom")));
        }
        zooms.Add(Clip("ZoomBackwards", 0.25f, (0.25f, "FinishCameraZoom")));
        zooms.Add(Clip("ZoomSoftBackwards", 0.25f, (0.25f, "FinishCameraZoom")));
        // No Back here, so the camera's clips get no transition to Idle.
        Animate(renderCamera, null, zooms.ToArray());
        renderCamera.AddComponent<RenderCameraController>();
        renderCamera.AddComponent<RenderCameraAnimationEvent>();
        // One FrostEffect, disabled at start, is shared by reference in every winter map's
        // frostFX. The normal maps' lists stay empty.
        var frost = renderCamera.AddComponent<FrostEffect>();
        frost.enabled = false;
        foreach (Map map in info.winter_maps) map.frostFX.Add(frost);

        var movement = Make("Movement").AddComponent<Movement>();
        GameObject door = Make("Door");
        door.AddComponent<DoorAnimationEvents>();
        // These clip names match the doorAnim, lockedDoorAnim, switchOnAnim and switchOffAnim
        // strings that Floor sets. Door fires FadeInstantly halfway through and FinishDoor at its
        // end.
        movement.doorAnimator = Animate(door, null,
            Clip("Door", 1f, (0.5f, "FadeInstantly"), (1f, "FinishDoor")),
            Clip("LockedDoor", 1f, (1f, "FinishLockedDoor")),
            Clip("SwitchOn", 0.5f, (0.5f, "FinishSwitch")),
            Clip("SwitchOff", 0.5f, (0.5f, "FinishSwitch")));

        var input = Make("InputManager").AddComponent<InputManager>();
        input.inputText = Text("InputText", string.Empty, hud.transform);
        input.inputText.gameObject.AddComponent<InputAnimationEvent>();
        // The shake clip lives on the input text's own object and fires FinishShake at its end.
        input.inputShake = Animate(input.inputText.gameObject, null, Clip("Shake", 0.5f, (0.5f, "FinishShake")));
        input.hintText = Text("Hint", string.Empty, hud.transform);
        input.timerText = Text("Timer", string.Empty, hud.transform);
        input.bossSpacesText = Text("BossSpaces", string.Empty, hud.transform);
        // Spit text template whose default Spit clip fires Finish_Spit at 0.8 s and Kill at 1 s.
        GameObject spit = Engine.Prefab(Text("SpitText", string.Empty, hud.transform).gameObject);
        spit.AddComponent<SpawnedTextAnimationEvent>();
        Animate(spit, "Spit", Clip("Spit", 1f, (0.8f, "Finish_Spit"), (1f, "Kill")));
        input.spitText = spit;
        var streak = Make("Streak", hud.transform).AddComponent<StreakAnimationEvent>();
        streak.streakNumber = Text("StreakNumber", string.Empty, streak.transform);
        streak.spacesNumber = Text("SpacesNumber", string.Empty, streak.transform);
        streak.wpmNumber = Text("WPMNumber", string.Empty, streak.transform);
        // Streak_Recover returns to Idle through Back after firing FinishStreak at 2 s.
        Back(Animate(streak.gameObject, null, Clip("Streak_Recover", 2f, (2f, "FinishStreak"))));
        input.streak = streak;
        GameObject rig = Make("RigCamera");
        rig.AddComponent<RigCamAnimationEvent>();
        input.rigCamera = Animate(rig, null, Clip("Pan", 1f, (1f, "FinishPan")));
        GameObject fade = Make("Fade", hud.transform);
        fade.AddComponent<FadeAnimationEvent>();
        input.fade = Animate(fade, null, Clip("FadeOut", 2f, (2f, "Ending")));

        var gameover = Make("Gameover", hud.transform).AddComponent<GameoverScript>();
        // The "Game over" view holds the stats text. It and the return view both start hidden.
        gameover.gameoverView = Animate(Text("GameoverView", "Game over", hud.transform).gameObject, null, Clip("Gameover", 1f)).gameObject;
        gameover.statsText = Text("GameoverStats", string.Empty, gameover.gameoverView.transform);
        gameover.gameoverView.SetActive(false);
        gameover.returnView = Animate(Make("ReturnView", hud.transform), null, Clip("Return", 1f, (1f, "ResetGameover"))).gameObject;
        gameover.returnView.AddComponent<GameoverAnimationEvent>();
        gameover.returnView.SetActive(false);
        var spacebar = Make("Spacebar", hud.transform).AddComponent<SpacebarScript>();
        spacebar.spacesText = Text("Spaces", string.Empty, spacebar.transform);

        GameObject musicPrefab = Engine.Prefab(Make("MusicPrefab"));
        musicPrefab.AddComponent<AudioSource>();
        // FadeIn fires StartFadingIn at 0 s and FinishFadingIn at 1 s. FadeOut fires Kill at 1 s.
        // The manager holds the template's Music component.
        Animate(musicPrefab, null, Clip("FadeIn", 1f, (0f, "StartFadingIn"), (1f, "FinishFadingIn")), Clip("FadeOut", 1f, (1f, "Kill")));
        var musicManager = Make("MusicManager").AddComponent<MusicManager>();
        musicManager.musicprefab = musicPrefab.AddComponent<Music>();

        // The tower menu hangs under the HUD and is reachable through input.tower.
        input.tower = TowerMenu(hud.transform);

        Make("SteamScript").AddComponent<SteamScript>();
        Make("CameraResolution").AddComponent<CameraResolution>();
        Make("FramerateLock").AddComponent<FramerateLock>();
    }
}
