// The Title scene: first-run setup, the main menu with its two selectors, the options panel, the
// title music and the camera whose zoom loads the next scene.
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Adds the RectTransform before the TextMeshProUGUI, then sets the text.
    /// </summary>
    static TextMeshProUGUI Text(string name, string text, Transform parent)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<RectTransform>();
        var mesh = go.AddComponent<TextMeshProUGUI>();
        mesh.text = text;
        return mesh;
    }

    /// <summary>
    /// The selectable sits on the same object as its text.
    /// </summary>
    static KeyboardSelection Entry(string name, string word, Transform parent)
    {
        return Text(name, word, parent).gameObject.AddComponent<KeyboardSelection>();
    }

    /// <summary>
    /// Adds 0.5 s FadeIn and FadeOut clips. The return value is null, and callers discard it.
    /// </summary>
    static AnimationClip Fades(GameObject go)
    {
        Animate(go, null, Clip("FadeIn", 0.5f), Clip("FadeOut", 0.5f));
        return null;
    }

    static void Title()
    {
        var title = Make("Title").AddComponent<TitleScript>();
        title.titleMusic = Make("TitleMusic").AddComponent<AudioSource>();
        title.titleMusic.clip = Sound("title theme", 60f);
        title.titleMusic.loop = true;

        GameObject camera = Make("Camera");
        camera.AddComponent<TitleAnimationEvent>();
        // One camera animator, shared by all four New and Load entries. TitleZoom fires LoadGame
        // at its 2 s end.
        Animator cameraAnimator = Animate(camera, null, Clip("TitleZoom", 2f, (2f, "LoadGame")));

        var init = Make("Initialize").AddComponent<InitializeScript>();
        GameObject fade = Make("Fade");
        fade.AddComponent<FadeScript>().init = init;
        // InitFade fires Init at 1 s. The same animator is each entry's fadeAnimator.
        init.fade = Animate(fade, null, Clip("InitFade", 1f, (1f, "Init")), Clip("FadeOut", 2f));

        GameObject logo = Make("Logo");
        init.logo = logo.AddComponent<RectTransform>();
        // The logo and main menu both start hidden.
        logo.SetActive(false);
        GameObject menu = Make("MainMenu");
        init.mainmenu = menu.AddComponent<RectTransform>();
        Animator menuAnimator = Animate(menu, null, Clip("OptionsMenuFadeIn", 0.5f), Clip("OptionsMenuFadeOut", 0.5f));
        menu.SetActive(false);

        TextMeshProUGUI saveInfo = Text("SaveInfo", string.Empty, menu.transform);
        TextMeshProUGUI heartText = Text("HeartText", string.Empty, menu.transform);
        GameObject cursor = Make("Cursor", menu.transform);

        // Two selectors name each other as otherselector, and each owns its two entries through
        // options.
        var newSelector = Entry("NewGame", "New Game", menu.transform).gameObject.AddComponent<OptionSelector>();
        newSelector.newGame = true;
        var loadSelector = Entry("Continue", "Continue", menu.transform).gameObject.AddComponent<OptionSelector>();
        newSelector.otherselector = loadSelector;
        loadSelector.otherselector = newSelector;
        // The final order is NewGame, NewNormal, NewWinter, Continue, LoadNormal, LoadWinter,
        // Options, for seven main selections.
        var selections = new List<KeyboardSelection> { newSelector.GetComponent<KeyboardSelection>() };
        newSelector.options = new List<GameObject>();
        // Normal comes before winter. All entries share one save info text, heart text and cursor.
        foreach (bool winter in new[] { false, true })
        {
            KeyboardSelection entry = Entry(winter ? "NewWinter" : "NewNormal", winter ? "Winter" : "Normal", menu.transform);
            Fades(entry.gameObject);
            var newGame = entry.gameObject.AddComponent<NewGameScript>();
            newGame.winter = winter;
            newGame.cameraAnimator = cameraAnimator;
            newGame.fadeAnimator = init.fade;
            newGame.saveInfo = saveInfo;
            newGame.heartText = heartText;
            newGame.title = title;
            newGame.cursorImage = cursor;
            newGame.selector = newSelector;
            newSelector.options.Add(entry.gameObject);
            selections.Add(entry);
        }
        selections.Add(loadSelector.GetComponent<KeyboardSelection>());
        loadSelector.options = new List<GameObject>();
        foreach (bool winter in new[] { false, true })
        {
            KeyboardSelection entry = Entry(winter ? "LoadWinter" : "LoadNormal", winter ? "Winter" : "Normal", menu.transform);
            Fades(entry.gameObject);
            var loadGame = entry.gameObject.AddComponent<LoadGameScript>();
            loadGame.winter = winter;
            loadGame.cameraAnimator = cameraAnimator;
            loadGame.fadeAnimator = init.fade;
            loadGame.saveInfo = saveInfo;
            loadGame.heartText = heartText;
            loadGame.title = title;
            loadGame.cursorImage = cursor;
            loadGame.selector = loadSelector;
            loadSelector.options.Add(entry.gameObject);
            selections.Add(entry);
        }
        Fades(newSelector.gameObject);
        Fades(loadSelector.gameObject);

        GameObject panel = Make("OptionsMenu");
        panel.AddComponent<RectTransform>();
        Animator panelAnimator = Animate(panel, null, Clip("OptionsMenuFadeIn", 0.5f), Clip("OptionsMenuFadeOut", 0.5f));
        var optionKeys = panel.AddComponent<OptionsKeyboardController>();
        optionKeys.options = new List<OptionItemScript>();
        var items = new Dictionary<string, OptionItemScript>();
        string[] onOff = { "On", "Off" };
        string[] volumes = { "Off", "Low", "Medium", "High" };
        // Six items. Fullscreen, Motion and Screenshake list On first, while Speedrun lists Off
        // first. Music and SFX have four levels.
        foreach (var (item, values) in new[] { ("Fullscreen", onOff), ("Motion", onOff), ("Screenshake", onOff), ("Music", volumes), ("SFX", volumes), ("Speedrun", new[] { "Off", "On" }) })
        {
            var option = Text(item, item, panel.transform).gameObject.AddComponent<OptionItemScript>();
            option.itemName = item;
            option.values = values;
            option.title = title;
            option.optionController = optionKeys;
            optionKeys.options.Add(option);
            // Keyed by item name, so the Back script's lookups below must match the names in the
            // tuple list, or the indexer throws.
            items[item] = option;
        }
        KeyboardSelection back = Entry("Back", "Back", panel.transform);
        var optionsBack = back.gameObject.AddComponent<OptionsBackScript>();
        optionsBack.optionsMenu = panelAnimator;
        optionsBack.mainMenu = menuAnimator;
        optionsBack.fullscreen = items["Fullscreen"];
        optionsBack.motion = items["Motion"];
        optionsBack.screenshake = items["Screenshake"];
        optionsBack.music = items["Music"];
        optionsBack.sfx = items["SFX"];
        optionsBack.speedrun = items["Speedrun"];
        optionsBack.title = title;
        optionsBack.titleMusic = title.titleMusic;
        // The options panel starts hidden once Back is built.
        panel.SetActive(false);

        KeyboardSelection optionsEntry = Entry("Options", "Options", menu.transform);
        var options = optionsEntry.gameObject.AddComponent<OptionsScript>();
        options.optionsMenu = panelAnimator;
        options.mainMenu = menuAnimator;
        options.optionsBack = optionsBack;
        options.title = title;
        selections.Add(optionsEntry);

        // The main controller gets the seven selections, with Back as its only option selection.
        init.keyController = Make("KeyboardController").AddComponent<KeyboardController>();
        init.keyController.title = title;
        init.keyController.mainSelections = selections;
        init.keyController.optionSelections = new List<KeyboardSelection> { back };
        init.initController = Make("InitController").AddComponent<KeyboardController>();
        init.initController.init = init;
        // The single "Begin" entry hangs under the init controller's object, so it is hidden along
        // with it until that object is shown.
        init.initController.mainSelections = new List<KeyboardSelection> { Entry("InitEntry", "Begin", init.initController.transform) };
        init.initController.optionSelections = new List<KeyboardSelection>();
        init.initController.gameObject.SetActive(false);
    }
}
