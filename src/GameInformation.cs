/*
 * Loads the contents of every floor from an XML text asset into lists of battles, signs, NPCs,
 * locked doors, cutscenes, pits, stairs, hearts, snowballs and toggles, and answers per-tile
 * lookups for the current floor. It also saves and restores progress through a binary file and
 * fires the sounds, animations and music the rest of the game asks for. Awake picks the normal or
 * winter map set and XML, gathers Enemy components from child objects, loads sprite sheets for
 * each tileset and parses the XML. Start then restores a save or starts fresh and visits the
 * current map. Saved flags are matched back to entities by EID, so a file only lines up with the
 * XML it was written against. The achievement methods read the same lists and counters and report
 * through SteamScript when it is active.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Xml;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using TMPro;

public class GameInformation : MonoBehaviour
{
    /// <summary>
    /// Battles parsed from XML, plus snowman battles that SpawnSnowball appends at runtime.
    /// FinishEncounter removes by list position, so indexes into this list shift after each
    /// removal.
    /// </summary>
    List<Battle> encounters;
    /// <summary>
    /// Assigned in the inspector. Awake copies one of them into maps. The i-th child of the XML's
    /// game element supplies the contents of floor i, so these lists must follow the same floor
    /// order as their XML.
    /// </summary>
    public List<Map> normal_maps, winter_maps;
    /// <summary>
    /// Active map list; currentFloor and lastFloor index into it.
    /// </summary>
    List<Map> maps;
    List<Sign> signs;
    List<NPC> npcs;
    List<LockedDoor> locks;
    List<Cutscene> cutscenes;
    List<Pit> pits;
    List<Stair> stairs;
    List<HeartContainer> heartcontainers;
    List<Snowball> snowballs;
    /// <summary>
    /// Snowballs the player drops with SpawnSnowball. They have no XML entry and SerializeData does
    /// not write them, so they exist only for the current session.
    /// </summary>
    List<Snowball> placedsnowballs;
    List<Toggle> toggles;
    /// <summary>
    /// Per-floor number of tiles the player can see, written through SetViewableTiles and used as
    /// the denominator in GetMapProgress. Start sizes it to maps.Count, and LoadData replaces the
    /// whole array with the saved one.
    /// </summary>
    int[] viewableTileCount;

    //Map Specific information
    public Color stairsDown, stairsUp;

    /// <summary>
    /// Clips below are assigned in the inspector. Effects are played through PlaySFX and songs are
    /// queued through MusicManager.
    /// </summary>
    public AudioClip battleMusic, winterBattleMusic;
    public AudioClip winterBossMusicTrack, bossMusicTrack, secretBossMusicTrack, firstFuriTrack, secondFuriTrack, mapmakerTheme, asteriskTheme;
    public AudioClip spaceSFX, smallbackspaceSFX, endbackspaceSFX, mistakeSFX;
    public AudioClip keySFX, doorSFX, towerSFX, attackSFX, specialAttackSFX, explosionSFX, stunSFX, inhaleSFX, heartSFX, recoverSFX, fallSFX, heartTransferSFX, saveSFX, frostSFX, whooshSFX, dodgenowSFX, immediateDodgeSFX, panSFX, asteriskSFX, mapmakertalkSFX, mapmakerleaveSFX, boytalkSFX, boyleaveSFX, girltalkSFX, girlleaveSFX, menucloseSFX, menuopenSFX, pageturnSFX, stairsSFX, thunderSFX, dogtalkSFX, dogleaveSFX, goosetalkSFX, gooseleaveSFX, computertalkSFX, computerleaveSFX, errorSFX, skeletontalkSFX, skeletonleaveSFX, oldtalkSFX, oldleaveSFX, alientalkSFX, alienleaveSFX, completefloorSFX, scientisttalkSFX, scientistleaveSFX, teleportSFX, furibackspaceSFX, furideathSFX, furilaughSFX, staffSFX, staffSFX2, transitionSFX, beartalkSFX, bearleaveSFX, elftalkSFX, elfleaveSFX, evergreenTalk, evergreenLeave;
    public AudioClip snowballPickupSFX, snowballPlaceSFX;
    /// <summary>
    /// mini_attack picks index 0 or 1 with the integer Random.Range, whose upper bound is
    /// exclusive. The array needs at least two clips, and any after the second are not chosen.
    /// </summary>
    public AudioClip[] miniAttackSFX;
    /// <summary>
    /// Base volumes for effects. PlaySFX and checkLowHP multiply them by
    /// CrossSceneInformation.GetSFXModifier before use.
    /// </summary>
    public float defaultVol, spaceVol, backspaceVol, endbackspaceVol, mistakeVol, keyVol, doorVol, attackVol, enemyAttackVol, explosionVol, stunVol, lowHPVol, inhaleVol, heartVol, fallVol, recoverVol, saveVol, moveVol;
    /// <summary>
    /// move chooses from indexes 0 and 1 only, the same way miniAttackSFX is used.
    /// </summary>
    public AudioClip[] moveSFX;
    public AudioSource music;
    /// <summary>
    /// Template source that PlaySFX clones once per effect. It must carry a CustomSFX component,
    /// because each clone schedules its own Kill through it.
    /// </summary>
    public AudioSource sfx;
    /// <summary>
    /// Driven only by checkLowHP, which starts it while hearts are low during battle and stops it
    /// otherwise.
    /// </summary>
    public AudioSource lowHP;

    /// <summary>
    /// A single held source, unlike the per-effect clones, so startbackspace and pausebackspace can
    /// resume it from where it paused. Start sets its volume once because it bypasses PlaySFX.
    /// </summary>
    public AudioSource backspaceSFX;

    public bool isFinalDungeon;

    /// <summary>
    /// Indexed by (int)Movement.Direction, like renders, so each array needs an entry per
    /// direction.
    /// </summary>
    public Animator[] attackSprite, explosionSprite, enemyattackSprite;
    public Animator stunSprite, specialAttack;

    /// <summary>
    /// kana takes reaction and stun animations; flash plays the pickup and teleport flashes.
    /// </summary>
    public Animator kana, flash;

    /// <summary>
    /// Start enables exactly one of these two images, depending on CrossSceneInformation.winter.
    /// </summary>
    public Image kanaNormal, kanaSanta;

    /// <summary>
    /// Shown and hidden only through StaffActivate and StaffDeactivate.
    /// </summary>
    public StaffScript staff;

    //0 = Backrooms, 1 = Card Castle, 2 = Forest, 3 = Ice Cavern, 4 = Egypt, 5 = Sky, 6 = Corps, 7 = Cosmos, 8 = Beach, 9 = Complete, 10 = Furi
    public Texture2D[] wallTex, doorTex, lockTex, signTex, blanksignTex, pitTex, npcTex, heartTex, heartPieceTex, snowballTex, twosnowballTex, bushTex, polishTex, exitTex, entranceTex, toggleOffTex, toggleOnTex, floorTex;
    /// <summary>
    /// toggleswitch indexes this array by currentFloor, not by tileset, so it needs an entry for
    /// every floor that has toggles.
    /// </summary>
    public AudioClip[] toggleSFX;

    /// <summary>
    /// Jagged arrays. The outer index matches the texture arrays above and is chosen by
    /// Map.tileset; the inner array holds every sprite Resources.LoadAll found under that texture's
    /// name.
    /// </summary>
    Sprite[][] wallsprites, doorsprites, locksprites, signsprites, blanksignsprites, pitsprites, npcsprites, heartsprites, heartpiecesprites, snowballsprites, twosnowballsprites, bushsprites, polishsprites, exitsprites, entrancesprites, toggleoffsprites, toggleonsprites, floorsprites;

    /// <summary>
    /// These three parallel lists become the sentence, timer and italics lists of each snowman
    /// battle that SpawnSnowball creates.
    /// </summary>
    public List<string> snowmanSentences;
    public List<float> snowmanTimers;
    public List<bool> snowmanItalics;

    /// <summary>
    /// Set by the first instance that runs Awake. A later instance leaves it unchanged but still
    /// runs its own Awake and Start.
    /// </summary>
    public static GameInformation instance = null;

    /// <summary>
    /// lastFloor is copied from currentFloor before each floor change here, so GetLastMap can refer
    /// back to the floor the player came from.
    /// </summary>
    public int currentFloor, lastFloor;

    public Screenshake shake;

    /// <summary>
    /// One render per view direction, indexed by (int)Movement.Direction.
    /// </summary>
    public Render[] renders;

    public TextAsset normal_xml, winter_xml;

    /// <summary>
    /// Whichever of normal_xml and winter_xml Awake selected; PopulateFromXML parses it.
    /// </summary>
    TextAsset xml;

    /// <summary>
    /// Subfolder under Application.persistentDataPath that holds both save files.
    /// </summary>
    const string folderName = "BinarySaveData";
    /// <summary>
    /// Seconds played, accumulated at each SerializeData. timeLoaded marks the Time.time already
    /// counted; for example, timeLoaded 100 and a save at 160 add 60 seconds and move timeLoaded to
    /// 160.
    /// </summary>
    float playtime;
    float timeLoaded;
    /// <summary>
    /// Highest streak seen, raised only through SetMaxStreak and restored by LoadData.
    /// </summary>
    public int maxstreak;
    /// <summary>
    /// Counter raised by AddContraction, saved with the file and checked against the contraction
    /// achievement thresholds.
    /// </summary>
    public int contractions;

    /// <summary>
    /// Fallback sentence timers, used by PopulateFromXML when a sentence has no time attribute; the
    /// winter value applies when CrossSceneInformation.winter is set.
    /// </summary>
    public float defaultSentenceTimer = 15;
    public float defaultWinterSentenceTimer = 10;
    /// <summary>
    /// Fallback atk value for encounter elements that lack an atk attribute.
    /// </summary>
    public double defaultAtk = 0.5;

    // the list of enemies used in the game. Placement in this list determines id#.
    string[] enemyTypes = {"asterisk", "uncorps", "uncorpsofficer", "interstellaruncorps", 
                         "layzbones", "wrapnea", "upsetimentary", "archenangel","polcante", "rancigerator", "carboniferous", "complaingelfish", 
                         "guilluminate", "tunnelcarp", "mereswear", "yoyo", "onomatobeea", 
                         "cucumbersome", "morsouls", "omnibus", "astronatto", "siclops", "softwarethug",
                         "furi", "festiveuncorps", "missiletoe", "blitzenkrieg", "snowsuki", 
                         "chestnaughty", "microecon", "evergreen"};
    /// <summary>
    /// The declaration order is significant: GetDifficultyModifier uses the ordinal as an array
    /// index, and SetDifficultyAchievements compares levels with &gt;=.
    /// </summary>
    public enum Difficulty
    {
        Easy,
        Normal,
        Hard,
        Lunatic
    }

    public Difficulty difficultyLevel = Difficulty.Normal;
    /// <summary>
    /// Indexed by Difficulty ordinal (Easy 0 to Lunatic 3), so both arrays need four entries in
    /// that order.
    /// </summary>
    public float[] difficultymod = { 1.5f, 1.0f, .8f, .65f };
    public float[] winter_difficultymod = { 1.5f, .85f, .65f, .55f };

    /// <summary>
    /// Filled in Awake from direct children in hierarchy order. enemy_attack indexes both this list
    /// and enemyTypes with the same e.ID, so the child order is expected to follow enemyTypes.
    /// </summary>
    public List<Enemy> enemies;


    /// <summary>
    /// The map set and XML must be chosen before PopulateFromXML runs, because the parser reads
    /// xml. The sprite tables are built here so the sprite getters work from the first frame.
    /// </summary>
    void Awake() {

        // CrossSceneInformation.winter is read before this scene's objects start, so it decides
        // the whole session's content.
        if (CrossSceneInformation.winter) {
            maps = winter_maps;
            xml = winter_xml;
        }
        else {
            maps = normal_maps;
            xml = normal_xml;
        }
        

        // Only the first instance becomes the shared singleton.
        if (instance == null)
            instance = this;

        enemies = new List<Enemy>();

        // Iterating a Transform visits direct children only. A child without an Enemy is skipped,
        // so it does not take an index in enemies.
        foreach (Transform child in transform) {
            var enemy = child.GetComponent<Enemy>();
            if (enemy != null)
            {
                enemies.Add(enemy);
            }
        }

        // Each outer array gets one slot per texture; the loops below fill the inner arrays.
        wallsprites = new Sprite[wallTex.Length][];
        doorsprites = new Sprite[doorTex.Length][];
        locksprites = new Sprite[lockTex.Length][];
        signsprites = new Sprite[signTex.Length][];
        blanksignsprites = new Sprite[blanksignTex.Length][];
        pitsprites = new Sprite[pitTex.Length][];
        npcsprites = new Sprite[npcTex.Length][];
        heartsprites = new Sprite[heartTex.Length][];
        snowballsprites = new Sprite[snowballTex.Length][];
        twosnowballsprites = new Sprite[twosnowballTex.Length][];
        heartpiecesprites = new Sprite[heartPieceTex.Length][];
        polishsprites = new Sprite[polishTex.Length][];
        bushsprites = new Sprite[bushTex.Length][];
        exitsprites = new Sprite[exitTex.Length][];
        entrancesprites = new Sprite[entranceTex.Length][];
        toggleoffsprites = new Sprite[toggleOffTex.Length][];
        toggleonsprites = new Sprite[toggleOnTex.Length][];
        floorsprites = new Sprite[floorTex.Length][];


        // Loads every sprite stored under the texture's asset name, so each texture needs a sliced
        // asset of that name in a Resources folder. If nothing is found, the slot holds an empty
        // array.
        for (int i = 0; i < wallTex.Length; i++) {
            wallsprites[i] = Resources.LoadAll<Sprite>(wallTex[i].name);
        }
        for(int i = 0; i < doorTex.Length; i++) {
            doorsprites[i] = Resources.LoadAll<Sprite>(doorTex[i].name);
        }
        for (int i = 0; i < lockTex.Length; i++) {
            locksprites[i] = Resources.LoadAll<Sprite>(lockTex[i].name);
        }
        for (int i = 0; i < signTex.Length; i++) {
            signsprites[i] = Resources.LoadAll<Sprite>(signTex[i].name);
        }
        for (int i = 0; i < blanksignTex.Length; i++) {
            blanksignsprites[i] = Resources.LoadAll<Sprite>(blanksignTex[i].name); 
        }
        for (int i = 0; i < pitTex.Length; i++) {
            pitsprites[i] = Resources.LoadAll<Sprite>(pitTex[i].name);
        }
        for (int i = 0; i < npcTex.Length; i++) {
            npcsprites[i] = Resources.LoadAll<Sprite>(npcTex[i].name);
        }
        for (int i = 0; i < heartTex.Length; i++) {
            heartsprites[i] = Resources.LoadAll<Sprite>(heartTex[i].name);
        }
        for (int i = 0; i < snowballTex.Length; i++) {
            snowballsprites[i] = Resources.LoadAll<Sprite>(snowballTex[i].name);
        }
        for (int i = 0; i < twosnowballTex.Length; i++) {
            twosnowballsprites[i] = Resources.LoadAll<Sprite>(twosnowballTex[i].name);
        }
        for (int i = 0; i < heartPieceTex.Length; i++) {
            heartpiecesprites[i] = Resources.LoadAll<Sprite>(heartPieceTex[i].name);
        }
        for (int i = 0; i < bushTex.Length; i++) {
            bushsprites[i] = Resources.LoadAll<Sprite>(bushTex[i].name);
        }
        for (int i = 0; i < polishTex.Length; i++) {
            polishsprites[i] = Resources.LoadAll<Sprite>(polishTex[i].name);
        }
        for (int i = 0; i < exitTex.Length; i++) {
            exitsprites[i] = Resources.LoadAll<Sprite>(exitTex[i].name);
        }
        for (int i = 0; i < entranceTex.Length; i++) {
            entrancesprites[i] = Resources.LoadAll<Sprite>(entranceTex[i].name);
        }
        for (int i = 0; i < toggleOffTex.Length; i++) {
            toggleoffsprites[i] = Resources.LoadAll<Sprite>(toggleOffTex[i].name);
        }
        for (int i = 0; i < toggleOnTex.Length; i++) {
            toggleonsprites[i] = Resources.LoadAll<Sprite>(toggleOnTex[i].name);
        }
        for (int i = 0; i < floorTex.Length; i++) {
            floorsprites[i] = Resources.LoadAll<Sprite>(floorTex[i].name);
        }


        // Rebuilds every entity list from the selected XML.
        PopulateFromXML();
        
    }

    void Start()
    {
        // backspaceSFX does not go through PlaySFX, so the global SFX modifier is applied to it
        // once here.
        backspaceSFX.volume = CrossSceneInformation.GetSFXModifier();

        // A winter run starts with 150 spaces and refreshes the counter display straight away.
        if (CrossSceneInformation.winter) {
            SetNumbAchievement();
            InputManager.instance.spaces = 150;
            SpacebarScript.instance.ShowSpaces(InputManager.instance.spaces);

            kanaSanta.enabled = true;
            kanaNormal.enabled = false;
        }
        else {
            kanaSanta.enabled = false;
            kanaNormal.enabled = true;
        }
        // Allocated here rather than in Awake. LoadData below replaces it when a save is read, and
        // the saved array's length is what is used from then on.
        viewableTileCount = new int[maps.Count];

        if (CrossSceneInformation.isLoadingFromDeath) {
            // Runs before the map loads, so the game-over screen's load path is set up first.
            GameoverScript.instance.LoadAsDeath();
        }

        // If the save file is missing, LoadData changes nothing, and the player continues on the
        // default floor with LoadMap(false) already applied.
        if (CrossSceneInformation.isLoading || CrossSceneInformation.isLoadingFromDeath)
        {
            Movement.instance.LoadMap(false);
            LoadData(CrossSceneInformation.winter);

            // Visit runs after LoadData so the restored currentFloor is the one marked visited.
            maps[currentFloor].Visit();
        }
        //If this is a new file, begin the game on the first floor.
        else {
            // A fresh game starts its playtime clock now; a loaded game sets timeLoaded inside
            // LoadData.
            timeLoaded = Time.time;
            Movement.instance.LoadMap(true);
            maps[currentFloor].Visit();
        }
         
        // Awards any achievements the current state already qualifies for, such as those earned in
        // a loaded save.
        SetAchievements();
    }
    
    // Update is called once per frame
    void Update(){

       
    }
    /// <summary>
    /// Reloads the whole save into the live objects, then puts back the old timeLoaded so the next
    /// write adds the full time since that mark. For example, a file holding 500 s, oldLoad 100 and
    /// now 160 gives 500 + 60 = 560 s. Every other value written comes from the file as just
    /// loaded, so only the playtime grows.
    /// </summary>
    public void AddPlayTime() {
        float oldLoad = timeLoaded;
        LoadData(CrossSceneInformation.winter);
        timeLoaded = oldLoad;
        SerializeData(false, CrossSceneInformation.winter);
    }
    /// <summary>
    /// Builds a SaveData snapshot and writes it to the normal or winter file. For each entity kind,
    /// a bool array is sized by the highest EID and each entity writes its flag at its EID. With
    /// EIDs 0, 3 and 7, the array has length 8, and slots 1, 2, 4, 5 and 6 stay false. An empty
    /// list still yields a one-element array. sfx only controls the save sound.
    /// </summary>
    public void SerializeData(bool sfx, bool winter)
    {
        int newSpaces = InputManager.instance.GetSpaces();
        double newHearts = InputManager.instance.GetHearts();
        double newMaxHearts = InputManager.instance.GetMaxHearts();
        int newHeartPieces = InputManager.instance.GetHeartPieces();
        int newSnowballCount = InputManager.instance.GetSnowballs();
        int newX = Movement.instance.getX();
        int newY = Movement.instance.getY();

        // Per-floor grids of viewed minimap tiles, taken from Movement so they can be written with
        // the rest.
        List<List<List<bool>>> mapViewed = Movement.instance.GetMinimapViewed();

        // maxID is reset to 0 before each kind, so even a list whose EIDs are all -1 gets a
        // one-slot array.
        int maxID = 0;
        foreach (Battle b in encounters) {
            if (b.EID > maxID) {
                maxID = b.EID;
            }
        }
        
        bool[] newEncounters = new bool[maxID + 1];

        maxID = 0;
        foreach (Sign s in signs)
        {
            if (s.EID > maxID)
            {
                maxID = s.EID;
            }
        }
        bool[] newSigns = new bool[maxID + 1];

        maxID = 0;
        foreach (NPC n in npcs)
        {
            if (n.EID > maxID)
            {
                maxID = n.EID;
            }
        }
        bool[] newNPCs = new bool[maxID + 1];

        maxID = 0;
        foreach (LockedDoor l in locks)
        {
            if (l.EID > maxID)
            {
                maxID = l.EID;
            }
        }
        bool[] newLocks = new bool[maxID + 1];

        maxID = 0;
        foreach (Cutscene c in cutscenes)
        {
            if (c.EID > maxID)
            {
                maxID = c.EID;
            }
        }
        bool[] newCutscenes = new bool[maxID + 1];

        maxID = 0;
        foreach (HeartContainer hc in heartcontainers)
        {
            if (hc.EID > maxID)
            {
                maxID = hc.EID;
            }
        }
        bool[] newHeartContainers = new bool[maxID + 1];

        maxID = 0;
        foreach (Snowball s in snowballs)
        {
            if (s.EID > maxID)
            {
                maxID = s.EID;
            }
        }
        bool[] newSnowballs = new bool[maxID + 1];

        maxID = 0;
        foreach (Toggle t in toggles)
        {
            if (t.EID > maxID)
            {
                maxID = t.EID;
            }
        }
        bool[] newToggles = new bool[maxID + 1];

        // Entities with EID -1 have no slot and are not saved. If two entities share an EID, the
        // later one in the list decides the stored value.
        foreach (Battle b in encounters) {
            if (b.EID > -1) {
                newEncounters[b.EID] = b.isFinished();
            }
        }

        foreach (Sign s in signs)
        {
            if (s.EID > -1)
            {
                newSigns[s.EID] = s.isFinished();

            }
        }

        foreach (NPC n in npcs)
        {
            if (n.EID > -1)
            {
                newNPCs[n.EID] = n.isFinished();
            }
        }

        foreach (LockedDoor l in locks)
        {
            if (l.EID > -1)
            {
                // Doors store isUnlocked rather than isFinished; LoadData feeds the value back
                // through SetFinished.
                newLocks[l.EID] = l.isUnlocked();
            }
        }

        foreach (Cutscene c in cutscenes)
        {
            if (c.EID > -1)
            {
                newCutscenes[c.EID] = c.isFinished();
            }
        }

        foreach (HeartContainer hc in heartcontainers)
        {
            if (hc.EID > -1)
            {
                newHeartContainers[hc.EID] = hc.isFinished();
            }
        }

        foreach (Snowball s in snowballs)
        {
            if (s.EID > -1)
            {
                newSnowballs[s.EID] = s.isFinished();
            }
        }

        foreach (Toggle t in toggles)
        {
            if (t.EID > -1)
            {
                newToggles[t.EID] = t.isFinished();
            }
        }

        //MAPS
        bool[] mapsVisited = new bool[maps.Count];
        // Visited flags are stored by map index, so the array matches maps.Count at save time.
        for (int i = 0; i < maps.Count; i++) {
            mapsVisited[i] = maps[i].isVisited;
        }

        // Adds the time since the last mark and moves the mark, so repeated saves never count the
        // same seconds twice.
        playtime += Time.time - timeLoaded;
        timeLoaded = Time.time;

        // The player's position, floor, resources and direction are taken from InputManager and
        // Movement at this moment.
        SaveData data = new SaveData(newX, newY, currentFloor, newSpaces, maxstreak, contractions, newHearts, newMaxHearts, newHeartPieces, newSnowballCount, playtime, difficultyLevel, newEncounters, newSigns, newNPCs, newLocks, newCutscenes, newHeartContainers, newSnowballs, newToggles, mapsVisited, viewableTileCount, mapViewed, Movement.instance.dir);

        //Save it to the right file!
        if (!Directory.Exists(GetFolderPath())) {
             // Creates the save folder on first save.
             Directory.CreateDirectory(GetFolderPath());
        }

        // FileMode.Create truncates an existing file, so each save replaces the previous one
        // completely.
        BinaryFormatter formatter = new BinaryFormatter();
        using (FileStream fs = File.Open(GetDataPath(winter), FileMode.Create)) {
            formatter.Serialize(fs, data);
        }

        if (sfx) {
            PlaySFX(saveSFX, saveVol);
        }
    }
    
    /// <summary>
    /// Folder that holds both save files, under Unity's persistent data path.
    /// </summary>
    public static string GetFolderPath()
    { return Path.Combine(Application.persistentDataPath, folderName); }
    /// <summary>
    /// Normal and winter runs write separate files, so saving one never overwrites the other.
    /// </summary>
    public static string GetDataPath(bool winter) {


        if (winter) {
            return Path.Combine(GetFolderPath(), "winter_save.dat");
        }
        else {
            return Path.Combine(GetFolderPath(), "save.dat");
        }
    }

    /// <summary>
    /// True only when the folder and the chosen save file both exist.
    /// </summary>
    public static bool DirectoryExists(bool winter) { return Directory.Exists(GetFolderPath()) && File.Exists(GetDataPath(winter)); }

    /// <summary>
    /// Reads the binary save and pushes its state back into the parsed XML entities, then into
    /// Movement and InputManager. If the file is absent, nothing changes. A deserialisation failure
    /// propagates to the caller, because there is no handling here.
    /// </summary>
    void LoadData(bool winter)
    {
        Debug.Log("Attempting to load from "+GetDataPath(winter));
        if (DirectoryExists(winter))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            SaveData data;
            using (FileStream fs = File.Open(GetDataPath(winter), FileMode.Open))
            {
                 data = (SaveData)formatter.Deserialize(fs);
            }
            // Difficulty is restored first, so GetDifficultyModifier reflects the saved level for
            // everything that follows.
            difficultyLevel = data.GetDifficulty();
            bool[] newEncounters = data.GetEncounters();
            bool[] newSigns = data.GetSigns();
            bool[] newNPCs = data.GetNPCs();
            bool[] newLocks = data.GetLocks();
            bool[] newCutscenes = data.GetCutscenes();
            bool[] newHeartContainers = data.GetHeartContainers();
            bool[] newSnowballs = data.GetCollectedSnowballs();
            bool[] newToggles = data.GetToggledSwitches();
            bool[] mapsVisited = data.GetMapsVisited();
            viewableTileCount = data.GetViewableTileCount();

            maxstreak = data.GetMaxStreak();
            contractions = data.GetContractions();

            Movement.instance.SetDirection(data.GetDirection(), false);

            // For each saved slot, FirstOrDefault finds the first entity with that EID. Slots with
            // no matching entity are ignored, and entities whose EID is past the end of the saved
            // array keep their state from the XML.
            for (int i = 0; i < newEncounters.Length; i++)
            {
                Encounter e = encounters.FirstOrDefault(x => x.EID == i);
                if (e != null)
                {
                    e.SetFinished(newEncounters[i]);
                }
            }
            for (int i = 0; i < newSigns.Length; i++)
            {
                Sign s = signs.FirstOrDefault(x => x.EID == i);
                if (s != null)
                {
                    s.SetFinished(newSigns[i]);
                }
            }
            for (int i = 0; i < newNPCs.Length; i++)
            {
                NPC n = npcs.FirstOrDefault(x => x.EID == i);
                if (n != null)
                {
                    n.SetFinished(newNPCs[i]);
                }
            }
            for (int i = 0; i < newLocks.Length; i++)
            {
                LockedDoor l = locks.FirstOrDefault(x => x.EID == i);
                if (l != null)
                {
                    l.SetFinished(newLocks[i]);
                }
            }
            for (int i = 0; i < newCutscenes.Length; i++)
            {
                Cutscene c = cutscenes.FirstOrDefault(x => x.EID == i);
                if (c != null)
                {
                    c.SetFinished(newCutscenes[i]);
                }
            }
            for (int i = 0; i < newHeartContainers.Length; i++)
            {
                HeartContainer hc = heartcontainers.FirstOrDefault(x => x.EID == i);
                if (hc != null)
                {
                    hc.SetFinished(newHeartContainers[i]);
                }
            }
            // Only the snowball array is null-checked; if it is null, every snowball keeps its
            // state from the XML.
            if (newSnowballs != null) {
                for (int i = 0; i < newSnowballs.Length; i++) {
                    Snowball s = snowballs.FirstOrDefault(x => x.EID == i);
                    if (s != null) {
                        s.SetFinished(newSnowballs[i]);
                    }
                }
            }
            for (int i = 0; i < newToggles.Length; i++) {
                Toggle t = toggles.FirstOrDefault(x => x.EID == i);
                if (t != null) {
                    t.SetFinished(newToggles[i]);
                }
            }

            // Walks maps, not the saved array, so the saved array must be at least maps.Count long
            // or indexing throws.
            for (int i = 0; i < maps.Count; i++) {
                maps[i].isVisited = mapsVisited[i];
            }

            // lastFloor is set equal to the loaded floor, so GetLastMap does not point at a floor
            // from before the load.
            currentFloor = data.GetFloor();
            lastFloor = currentFloor;
            Movement.instance.SetCoords(data.GetX(), data.GetY());
            // The map is loaded only after the floor and coordinates are restored, so it is built
            // for the saved position.
            Movement.instance.LoadMap(false);

            // The minimap is restored after LoadMap, so the saved viewed grid takes effect on the
            // freshly built map.
            Movement.instance.SetMinimapViewed(data.GetMinimapViewed());
            playtime = data.GetPlaytime();
            // The clock restarts from now, so the seconds before this load are counted only
            // through the saved playtime.
            timeLoaded = Time.time;
            // Spaces, hearts, max hearts, heart pieces and snowballs are handed back to
            // InputManager in one call.
            InputManager.instance.SetPlayerInformation(data.GetSpaces(), data.GetHearts(), data.GetMaxHearts(), data.GetHeartPieces(), data.GetSnowballs());

            Debug.Log("Loading the save file was a success.");
        }
    }

    /// <summary>
    /// Same result as GetCurrentMap.
    /// </summary>
    public Map GetMap()
    {
        return maps[currentFloor];
    }
    public List<Map> GetMaps() {
        return maps;
    }
    public int GetFloorAmount() {
        return maps.Count;
    }
    /// <summary>
    /// The render facing dir shows or hides the battle's enemy, using the battle's ID.
    /// </summary>
    public void displayEnemy(Battle e, Movement.Direction dir, bool display)
    {
        renders[(int)dir].displayEncounter(e.ID, display);
    }
    public void displayCutscene(Cutscene e, Movement.Direction dir, bool display)
    {
        renders[(int)dir].displayEncounter(e.ID, display);
    }

    /// <summary>
    /// Finds the boss floor named by the current map, then returns the minimum spaces of the first
    /// unfinished boss battle on that floor. Returns -1 when there is none, for example after the
    /// boss is beaten.
    /// </summary>
    public int GetBossSpaces() {

        int boss = maps[GetCurrentFloor()].GetBossFloor();

        foreach (Battle e in encounters) {
            if (e.isBoss() && !e.isFinished() && e.floor == boss) {
                return e.MinimumSpaces();
            }
        }
        return -1;
    }

    /// <summary>
    /// Moves up one map index, marks the new map visited, queues its music and refreshes the spaces
    /// display. maps must have an entry at the new index, or the indexing throws.
    /// </summary>
    public void AdvanceFloor()
    {
        lastFloor = currentFloor;
        currentFloor++;
        maps[currentFloor].Visit();
        normalMusic();

        InputManager.instance.UpdateSpaces();
    }
    /// <summary>
    /// Records lastFloor before switching scenes.
    /// </summary>
    public void Credits()
    {
        lastFloor = currentFloor;
        SceneManager.LoadScene("Credits");
    }

    /// <summary>
    /// Stops InputManager's timer before leaving the scene.
    /// </summary>
    public void WinterCredits() {
        InputManager.instance.timer.Stop();
        SceneManager.LoadScene("Winter Credits");
    }
    
    /// <summary>
    /// Jumps straight to map index 5, whatever the current floor is.
    /// </summary>
    public void AdvanceWinter()
    {
        lastFloor = currentFloor;
        currentFloor = 5;
        maps[currentFloor].Visit();
        normalMusic();

        InputManager.instance.UpdateSpaces();
    }

    /// <summary>
    /// Skips one map. For example, from floor 0 it lands on floor 2.
    /// </summary>
    public void AdvanceIntro()
    {
        lastFloor = currentFloor;
        currentFloor = currentFloor + 2;
        maps[currentFloor].Visit();
        normalMusic();

        InputManager.instance.UpdateSpaces();
    }
    /// <summary>
    /// Mirror of AdvanceFloor, moving down one index; floor 0 has no lower index to move to.
    /// </summary>
    public void DownFloor()
    {
        lastFloor = currentFloor;
        currentFloor--;
        maps[currentFloor].Visit();
        normalMusic();

        InputManager.instance.UpdateSpaces();
    }
    /// <summary>
    /// Queues the current map's own track. normalBattleMusic and first_finalBattleMusic pass false
    /// as the second argument, while the other music calls pass true.
    /// </summary>
    public void normalMusic()
    {
        MusicManager.instance.QueueSong(GetCurrentMap().GetMusic(), true);
    }
    /// <summary>
    /// The winter and normal runs use different boss tracks.
    /// </summary>
    public void bossMusic()
    {
        if (CrossSceneInformation.winter) {
            MusicManager.instance.QueueSong(winterBossMusicTrack, true);
        }
        else {
            MusicManager.instance.QueueSong(bossMusicTrack, true);
        }
    }

    public void secretbossMusic()
    {
        MusicManager.instance.QueueSong(secretBossMusicTrack, true);
    }

    public void mapMakerMusic() {
        MusicManager.instance.QueueSong(mapmakerTheme, true);
    }

    public void asteriskMusic()
    {
        MusicManager.instance.QueueSong(asteriskTheme, true);
    }

    public void normalBattleMusic()
    {
        if (CrossSceneInformation.winter) {
            MusicManager.instance.QueueSong(winterBattleMusic, false);
        }
        else {
            MusicManager.instance.QueueSong(battleMusic, false);
        }
    }

    public void first_finalBattleMusic() {
        MusicManager.instance.QueueSong(firstFuriTrack, false);
    }
    public void second_finalBattleMusic() {
        MusicManager.instance.QueueSong(secondFuriTrack, true);
    }

    /// <summary>
    /// The XML's first game element holds one child per floor, and that child's position is the
    /// floor number. Its children are entity elements whose tag picks the type built below; other
    /// tags are skipped. An id attribute becomes the entity's EID, which save files use to match
    /// state. Required attributes that are missing cause a NullReferenceException, and non-numeric
    /// values make Convert throw.
    /// </summary>
    public void PopulateFromXML()
    {

        // Every list is recreated, so calling this again drops placed snowballs and runtime
        // battles and resets all entities to their XML state.
        encounters = new List<Battle>();
       
        signs = new List<Sign>();
        npcs = new List<NPC>();
        locks = new List<LockedDoor>();
        cutscenes = new List<Cutscene>();
        pits = new List<Pit>();
        heartcontainers = new List<HeartContainer>();
        snowballs = new List<Snowball>();
        placedsnowballs = new List<Snowball>();
        stairs = new List<Stair>();
        toggles = new List<Toggle>();

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(xml.text);
        // Only the first game element is read.
        XmlNodeList levelsList = xmlDoc.GetElementsByTagName("game");
        XmlNodeList levelcontent = levelsList[0].ChildNodes;
        int index = 0;
        // i is passed where each constructor takes the floor, so an entity belongs to the floor
        // element it sits in.
        for (int i = 0; i < levelcontent.Count; i++)
        {
            XmlNodeList levelsItens = levelcontent[i].ChildNodes;
            foreach (XmlNode levelsInfo in levelsItens)
            {
                index++;
                // -1 means no id attribute; the entity then keeps whatever EID its constructor
                // set, and a -1 EID is skipped by SerializeData.
                int id = -1;
                int heartx = 0, hearty = 0;

                // The id is parsed as a whole number; text that is not an integer throws
                // FormatException.
                if (levelsInfo.Attributes["id"] != null) {
                    id = Convert.ToInt32(levelsInfo.Attributes["id"].InnerText);
                }

                if (levelsInfo.Name == "encounter") {
                    bool boss = false;
                    // Only the exact text "true" marks a boss. Heart coordinates are read only for
                    // bosses, and hearty is required whenever heartx is present.
                    if (levelsInfo.Attributes["boss"] != null && levelsInfo.Attributes["boss"].InnerText == "true")
                    {
                        if (levelsInfo.Attributes["heartx"] != null) {
                            heartx = Convert.ToInt32(levelsInfo.Attributes["heartx"].InnerText);
                            hearty = Convert.ToInt32(levelsInfo.Attributes["hearty"].InnerText);
                        }
                        
                        boss = true;
                    }

                    // Non-boss battles and bosses without heartx get (0, 0).
                    Vector2Int heartref = new Vector2Int(heartx, hearty);

                    // type and hint are required on every encounter element.
                    string enemyType = levelsInfo.Attributes["type"].InnerText;
                    string hint = levelsInfo.Attributes["hint"].InnerText;
                    // The enemy's position in enemyTypes becomes its ID; a type not in the list
                    // gives -1.
                    int encounterId = Array.IndexOf(enemyTypes, enemyType);
                    int x = Convert.ToInt32(levelsInfo.Attributes["x"].InnerText);
                    int y = Convert.ToInt32(levelsInfo.Attributes["y"].InnerText);
                    // The atk attribute, when present, overrides defaultAtk.
                    double atk = defaultAtk;
                    if (levelsInfo.Attributes["atk"] != null) {
                        atk = Convert.ToDouble(levelsInfo.Attributes["atk"].InnerText);
                    }

                    // Info text is collected for GetEncounterInfo, which lists it once the battle
                    // is finished.
                    string info = string.Empty;
                    if (levelsInfo.Attributes["info"] != null)
                    {
                        info = levelsInfo.Attributes["info"].InnerText;
                    }

                    // Each child node adds exactly one entry to all three lists, so the sentence,
                    // timer and italics entries stay aligned by index.
                    List<string> sentences = new List<string>();
                    List<float> timers = new List<float>();
                    List<bool> italics = new List<bool>();

                    XmlNodeList sentList = levelsInfo.ChildNodes;
                    foreach (XmlNode node in sentList) {
                        sentences.Add(node.InnerText);
                        if (node.Attributes["time"] != null)
                        {
                            // Times are parsed with Convert.ToInt32, so a value such as "7.5"
                            // throws. Whole seconds are then stored as floats.
                            timers.Add(Convert.ToInt32(node.Attributes["time"].InnerText));
                        }
                        else {
                            // With no time attribute, a winter sentence gets 10 and a normal one
                            // gets 15, using the default fields.
                            if (CrossSceneInformation.winter) {
                                timers.Add(defaultWinterSentenceTimer);
                            }
                            else {
                                timers.Add(defaultSentenceTimer);
                            }
                        }

                        // Only italics="true" marks a sentence italic.
                        if (node.Attributes["italics"] != null && node.Attributes["italics"].InnerText == "true")
                        {
                            italics.Add(true);
                        }
                        else {
                            italics.Add(false);
                        }
                    }
                    // The encounterId position in enemyTypes is what later selects the enemy
                    // object and its sounds.
                    Battle b = new Battle(x, y, heartref, atk, hint, info, sentences, timers, italics, boss, i, encounterId);
                    
                    if (id != -1) {
                        b.EID = id;
                    }
                    encounters.Add(b);

                }
                else if (levelsInfo.Name == "sign")
                {
                    // A sign's text is the element's whole inner text, including the text of any
                    // nested elements.
                    int x = Convert.ToInt32(levelsInfo.Attributes["x"].InnerText);
                    int y = Convert.ToInt32(levelsInfo.Attributes["y"].InnerText);
                    string sentence = levelsInfo.InnerText;

                    string info = string.Empty;
                    if (levelsInfo.Attributes["info"] != null)
                    {
                        info = levelsInfo.Attributes["info"].InnerText;
                    }

                    // Signs with info text feed GetEncounterInfo once they are read.
                    Sign s = new Sign(sentence, info, x, y, i);
                    if (id != -1) {
                        s.EID = id;
                    }
                    signs.Add(s);
                }
                else if (levelsInfo.Name == "lock")
                {
                    // A door's password is its element's inner text.
                    int x = Convert.ToInt32(levelsInfo.Attributes["x"].InnerText);
                    int y = Convert.ToInt32(levelsInfo.Attributes["y"].InnerText);

                    string password = levelsInfo.InnerText;
                    LockedDoor l = new LockedDoor(password, x, y, i);
                    if (id != -1) {
                        l.EID = id;
                    }
                    locks.Add(l);
                }
                else if (levelsInfo.Name == "cutscene") {
                    // save and music are true only for the exact text "true".
                    bool save = false;
                    bool music = false;
                    if (levelsInfo.Attributes["save"] != null && levelsInfo.Attributes["save"].InnerText == "true")
                    {
                        save = true;
                    }
                    if (levelsInfo.Attributes["music"] != null && levelsInfo.Attributes["music"].InnerText == "true")
                    { 
                        music = true;
                    }
                    int x = Convert.ToInt32(levelsInfo.Attributes["x"].InnerText);
                    int y = Convert.ToInt32(levelsInfo.Attributes["y"].InnerText);

                    List<string> sentences = new List<string>();

                    // Cutscene lines come from the child nodes in document order.
                    XmlNodeList sentList = levelsInfo.ChildNodes;
                    foreach (XmlNode node in sentList)
                    {
                        sentences.Add(node.InnerText);
                    }

                    Cutscene c = new Cutscene(x, y, save, music, sentences, i);
                    if (id != -1)
                    {
                        c.EID = id;
                    }
                    cutscenes.Add(c);
                }
                else if (levelsInfo.Name == "npc")
                {
                    // The index attribute is the image index. NPCSFX uses it to choose voices, and
                    // GetMapmaker and SetAchievements use it to pick out specific NPCs.
                    int x = Convert.ToInt32(levelsInfo.Attributes["x"].InnerText);
                    int y = Convert.ToInt32(levelsInfo.Attributes["y"].InnerText);
                    int imageIndex = Convert.ToInt32(levelsInfo.Attributes["index"].InnerText);

                    List<string> sentences = new List<string>();

                    XmlNodeList sentList = levelsInfo.ChildNodes;
                    foreach (XmlNode node in sentList)
                    {
                        sentences.Add(node.InnerText);
                    }


                    NPC n = new NPC(x, y, imageIndex, sentences, i);
                    if (id != -1) {
                        n.EID = id;
                    }
                    npcs.Add(n);

                }
                else if (levelsInfo.Name == "pit")
                {
                    // Pits carry a target tile as well as their own position.
                    int x = Convert.ToInt32(levelsInfo.Attributes["x"].InnerText);
                    int y = Convert.ToInt32(levelsInfo.Attributes["y"].InnerText);

                    int targetX = Convert.ToInt32(levelsInfo.Attributes["targetx"].InnerText);
                    int targetY = Convert.ToInt32(levelsInfo.Attributes["targety"].InnerText);

                    Pit p = new Pit(x, y, targetX, targetY, i);
                    if (id != -1)
                    {
                        p.EID = id;
                    }
                    pits.Add(p);
                }
                else if (levelsInfo.Name == "stairup" || levelsInfo.Name == "stairdown")
                {
                    // North is the default. A recognised name is matched case-insensitively
                    // through ToLower, and any other value leaves North.
                    Movement.Direction dir = Movement.Direction.North;
                    if (levelsInfo.Attributes["dir"].InnerText != null) {
                        string dirName = levelsInfo.Attributes["dir"].InnerText;
                        if (dirName.ToLower() == "north") {
                            dir = Movement.Direction.North;
                        }
                        else if (dirName.ToLower() == "east") {
                            dir = Movement.Direction.East;
                        }
                        else if (dirName.ToLower() == "south")
                        {
                            dir = Movement.Direction.South;
                        }
                        else if (dirName.ToLower() == "west")
                        {
                            dir = Movement.Direction.West;
                        }
                    }

                    // Stairs carry a target tile as well as their own position.
                    int x = Convert.ToInt32(levelsInfo.Attributes["x"].InnerText);
                    int y = Convert.ToInt32(levelsInfo.Attributes["y"].InnerText);

                    int targetX = Convert.ToInt32(levelsInfo.Attributes["targetx"].InnerText);
                    int targetY = Convert.ToInt32(levelsInfo.Attributes["targety"].InnerText);

                    // The tag name alone decides direction: stairup builds an up stair, and
                    // stairdown builds a down one.
                    bool up = (levelsInfo.Name == "stairup");

                    Stair s = new Stair(x, y, targetX, targetY, i, up, dir);
                    if (id != -1)
                    {
                        s.EID = id;
                    }
                    stairs.Add(s);
                }
                else if (levelsInfo.Name == "heart")
                {
                    int x = Convert.ToInt32(levelsInfo.Attributes["x"].InnerText);
                    int y = Convert.ToInt32(levelsInfo.Attributes["y"].InnerText);

                    // The container attribute is required. Only the exact text "true" makes a
                    // container; anything else is counted as a piece by
                    // SetEnvironmentAchievements.
                    bool container = (levelsInfo.Attributes["container"].InnerText == "true");

                    HeartContainer hc = new HeartContainer(x, y, i, container);
                    if (id != -1)
                    {
                        hc.EID = id;
                    }
                    heartcontainers.Add(hc);
                }
                else if (levelsInfo.Name == "snowball")
                {
                    int x = Convert.ToInt32(levelsInfo.Attributes["x"].InnerText);
                    int y = Convert.ToInt32(levelsInfo.Attributes["y"].InnerText);

                    // XML snowballs are built with false as the last argument, and SpawnSnowball
                    // passes true. snowballcollect removes a snowball from placedsnowballs only
                    // when its placed flag is set.
                    Snowball s = new Snowball(x, y, i, false);
                    if (id != -1)
                    {
                        s.EID = id;
                    }
                    snowballs.Add(s);
                }
                else if (levelsInfo.Name == "toggle") {
                    int x = Convert.ToInt32(levelsInfo.Attributes["x"].InnerText);
                    int y = Convert.ToInt32(levelsInfo.Attributes["y"].InnerText);

                    // Each child names one controlled tile and whether it starts enabled; the two
                    // lists stay aligned by index.
                    List<Vector2Int> blocks = new List<Vector2Int>();
                    List<bool> startingStates = new List<bool>();

                    XmlNodeList tList = levelsInfo.ChildNodes;
                    foreach (XmlNode node in tList) {
                        bool powered = (node.Attributes["enabled"].InnerText == "true");
                        int currX = Convert.ToInt32(node.Attributes["x"].InnerText);
                        int currY = Convert.ToInt32(node.Attributes["y"].InnerText);
                        Vector2Int tile = new Vector2Int(currX, currY);

                        blocks.Add(tile);
                        startingStates.Add(powered);
                    }

                    Toggle t = new Toggle(x, y, i, blocks, startingStates);
                    if (id != -1)
                    {
                        t.EID = id;
                    }
                    toggles.Add(t);
                }
            }
        }
    }


    /// <summary>
    /// Each sprite getter returns the set for the current map's tileset. Map.tileset must therefore
    /// be a valid index into every texture array, and a tileset change through SwapTileset takes
    /// effect on the next call.
    /// </summary>
    public Sprite[] GetSpriteset_Walls() {
        return wallsprites[maps[currentFloor].tileset];
    }
    public Sprite[] GetSpriteset_Doors() {
        return doorsprites[maps[currentFloor].tileset];
    }
    public Sprite[] GetSpriteset_Locks() {
        return locksprites[maps[currentFloor].tileset];
    }
    public Sprite[] GetSpriteset_Signs()
    {
        return signsprites[maps[currentFloor].tileset];
    }
    public Sprite[] GetSpriteset_BlankSigns()
    {
        return blanksignsprites[maps[currentFloor].tileset];
    }
    public Sprite[] GetSpriteset_Pits()
    {
        return pitsprites[maps[currentFloor].tileset];
    }
    public Sprite[] GetSpriteset_NPCs()
    {
        return npcsprites[maps[currentFloor].tileset];
    }
    public Sprite[] GetSpriteset_Hearts()
    {
        return heartsprites[maps[currentFloor].tileset];
    }
    public Sprite[] GetSpriteset_Snowballs() {
        return snowballsprites[maps[currentFloor].tileset];
    }
    public Sprite[] GetSpriteset_TwoSnowballs() {
        return twosnowballsprites[maps[currentFloor].tileset];
    }
    public Sprite[] GetSpriteset_HeartPieces()
    {
        return heartpiecesprites[maps[currentFloor].tileset];
    }
    public Sprite[] GetSpriteset_Exits() {
        return exitsprites[maps[currentFloor].tileset];
    }
    public Sprite[] GetSpriteset_Entrances() {
        return entrancesprites[maps[currentFloor].tileset];
    }
    public Sprite[] GetSpriteset_Toggles_Off()
    {
        return toggleoffsprites[maps[currentFloor].tileset];
    }
    public Sprite[] GetSpriteset_Toggles_On()
    {
        return toggleonsprites[maps[currentFloor].tileset];
    }
    public Sprite[] GetSpriteset_Floors() {
        return floorsprites[maps[currentFloor].tileset];
    }
    public Sprite[] GetSpriteset_Bushes() {
        return bushsprites[maps[currentFloor].tileset];
    }
    public Sprite[] GetSpriteset_Polish() {
        return polishsprites[maps[currentFloor].tileset];
    }

    /// <summary>
    /// Plays the FrostAttack state on the Animator attached to the render camera's object.
    /// </summary>
    public void frost()
    {
        RenderCameraController.instance.gameObject.GetComponent<Animator>().Play("FrostAttack");
    }

    /// <summary>
    /// Flips the FrostEffect component each call, so two calls restore the original state.
    /// </summary>
    public void ToggleFrost()
    {
        var f = RenderCameraController.instance.GetComponent<FrostEffect>();
        f.enabled = !f.enabled;
    }

    /// <summary>
    /// The one-line sound methods here pair a clip with its volume field and play it through
    /// PlaySFX.
    /// </summary>
    public void space()
    {
        PlaySFX(spaceSFX, spaceVol);
    }
    public void smallbackspace()
    {
        PlaySFX(smallbackspaceSFX, backspaceVol);
    }

    public void furibackspace() {
        PlaySFX(furibackspaceSFX, backspaceVol);
    }

    public void furilaugh()
    {
        PlaySFX(furilaughSFX, defaultVol);
    }

    public void staffwoosh1() {
        PlaySFX(staffSFX, defaultVol);
    }
    public void staffwoosh2() {
        PlaySFX(staffSFX2, defaultVol);
    }

    public void startbackspace()
    {
        // The isPlaying check keeps repeated calls from restarting the clip, and after a pause
        // Play resumes from the paused position.
        if (!backspaceSFX.isPlaying)
        {
            backspaceSFX.Play();
        }
    }

    public void pausebackspace()
    {
        if (backspaceSFX.isPlaying)
        {
            backspaceSFX.Pause();
        }
    }

    public void endbackspace()
    {
        // Stop rewinds the held sound, so the next startbackspace begins from the start. Then the
        // closing clip plays as a one-shot.
        backspaceSFX.Stop();
        PlaySFX(endbackspaceSFX, endbackspaceVol);
    }

    public void key()
    {
        PlaySFX(keySFX, keyVol);
    }

    public void door()
    {
        PlaySFX(doorSFX, doorVol);
    }
    public void towerdoor() {
        PlaySFX(towerSFX, doorVol);
    }

    public void toggleswitch() {
        // Uses the floor number, not the tileset, to pick the switch sound.
        PlaySFX(toggleSFX[currentFloor], defaultVol);
    }

    public void pan()
    {
        PlaySFX(panSFX, defaultVol);
    }

    public void asteriskNoise()
    {
        PlaySFX(asteriskSFX, defaultVol);
    }

    public void immediateDodge() {
        PlaySFX(immediateDodgeSFX, defaultVol);
    }

    public void move() {
        // Random.Range with integers excludes the upper bound, so index is 0 or 1.
        int index = UnityEngine.Random.Range(0, 2);
        PlaySFX(moveSFX[index], moveVol);
    }

    public void inhale()
    {
        PlaySFX(inhaleSFX, inhaleVol);
    }

    public void heartcollect()
    {
        // The pickup flash and sound play together.
        flash.Play("FruitFlash");
        PlaySFX(heartSFX, heartVol);
    }

    public void snowballcollect(Snowball nextSnowball) {
        // Only snowballs made by SpawnSnowball are removed from placedsnowballs; XML snowballs
        // stay in their list.
        if (nextSnowball.placed) {
            placedsnowballs.Remove(nextSnowball);
        }
        flash.Play("FruitFlash");
        PlaySFX(snowballPickupSFX, heartVol);
    }

    public void hearttransfer()
    {
        PlaySFX(heartTransferSFX, recoverVol);
    }

    public void mistake()
    {
        // A wrong key shakes the screen as well as playing a sound.
        shake.Shake();
        PlaySFX(mistakeSFX, mistakeVol);
    }

    public void recover()
    {
        PlaySFX(recoverSFX, heartVol);
    }

    public void fall()
    {
        PlaySFX(fallSFX, fallVol);
    }

    public void menuclose()
    {
        PlaySFX(menucloseSFX, defaultVol);
    }
    public void menuopen()
    {
        PlaySFX(menuopenSFX, defaultVol);
    }
    public void pageturn()
    {
        PlaySFX(pageturnSFX, defaultVol);
    }
    public void thunder()
    {
        PlaySFX(thunderSFX, defaultVol);
    }
    public void teleportfuri() {
        // Layer -1 with normalized time 0 restarts the Teleport state from its start, even if it
        // is already playing.
        flash.Play("Teleport", -1, 0);
        PlaySFX(teleportSFX, defaultVol);
    }

    public void error()
    {
        PlaySFX(errorSFX, defaultVol);
    }

    /// <summary>
    /// Inside battle, the low-health loop plays while hearts are above 0 and at most 1, and stops
    /// otherwise; outside battle it is stopped. For example, 0.5 hearts plays it, while 1.5 or 0
    /// stops it. The isPlaying check keeps repeated calls from restarting the loop.
    /// </summary>
    public void checkLowHP(int spaces, bool inBattle)
    {
        if (inBattle)
        {
            if (InputManager.instance.GetHearts() <= 1.0f && InputManager.instance.GetHearts() > 0.0f)
            {
                if (!lowHP.isPlaying)
                {
                    // Volume is recomputed at each start, so a changed SFX setting applies the
                    // next time the loop begins.
                    lowHP.volume = lowHPVol * CrossSceneInformation.GetSFXModifier();
                    lowHP.Play();
                }
            }
            else if (InputManager.instance.GetHearts() > 1.0f || InputManager.instance.GetHearts() <= 0.0f)
            {
                lowHP.Stop();
            }
        }
        else
        {
            lowHP.Stop();
        }
    }

    /// <summary>
    /// Moves the attack animation for this direction onto the enemy's local position, two units
    /// lower on z, then shows and plays it with a shake.
    /// </summary>
    public void attack(Movement.Direction dir)
    {
        Transform position = renders[(int)dir].getEnemyPosition();
        PlaySFX(attackSFX, attackVol);
        attackSprite[(int)dir].transform.localPosition = new Vector3(position.localPosition.x, position.localPosition.y, position.localPosition.z - 2);
        attackSprite[(int)dir].gameObject.SetActive(true);
        attackSprite[(int)dir].Play("Attack");
        shake.Shake();
    }

    public void mini_attack(Movement.Direction dir) {
        // The sound and the animation are picked independently from 0 or 1, giving four
        // combinations such as Mini_Attack_1 with the first clip.
        int sfxIndex = UnityEngine.Random.Range(0, 2);
        int animIndex = UnityEngine.Random.Range(0, 2);
        PlaySFX(miniAttackSFX[sfxIndex], defaultVol);
        attackSprite[(int)dir].Play("Mini_Attack_" + animIndex);
        shake.SmallShake();
    }
    /// <summary>
    /// Uses the single specialAttack animator whatever dir is passed.
    /// </summary>
    public void special_attack(Movement.Direction dir) {
        PlaySFX(specialAttackSFX, attackVol);
        specialAttack.Play("Special Attack");
        shake.Shake();
    }

    /// <summary>
    /// The stun graphic is activated before it plays, and Kana plays her own Stun state.
    /// </summary>
    public void stun() {
        PlaySFX(stunSFX, stunVol);
        stunSprite.gameObject.SetActive(true);
        stunSprite.Play("Stun");
        kana.Play("Stun");
        shake.Shake();
    }

    public void whoosh()
    {
        PlaySFX(whooshSFX, defaultVol);
    }

    public void dodgenow()
    {
        PlaySFX(dodgenowSFX, defaultVol);
    }

    public void stairsfx()
    {
        PlaySFX(stairsSFX, defaultVol);
    }

    /// <summary>
    /// Floor completion also re-checks the map achievements.
    /// </summary>
    public void completefloor()
    {
        PlaySFX(completefloorSFX, defaultVol);
        SetMapAchievements();
    }

    /// <summary>
    /// The enemy's attack animation always plays in the direction's slot. A dodge plays the enemy's
    /// miss sound and Kana's Hmph state. A hit plays the enemy's attack sound when it has one, the
    /// general attack sound, and Kana's reaction. A carboniferous attack uses a big shake, and
    /// enemies flagged noshake skip the shake.
    /// </summary>
    public void enemy_attack(Battle e, Movement.Direction dir, bool dodging) {
        enemyattackSprite[(int)dir].Play(enemies[e.ID].GetAttackSpriteAnim());
        if (dodging) {
            PlaySFX(enemies[e.ID].GetEnemyMissSFX(), enemyAttackVol);
            kana.Play("Hmph");
        }
        else {
            if (enemies[e.ID].GetEnemyAttackSFX() != null)
            {
                PlaySFX(enemies[e.ID].GetEnemyAttackSFX(), enemyAttackVol);
            }
            PlaySFX(attackSFX, attackVol);
            kana.Play(enemies[e.ID].GetReaction());
            if (enemyTypes[e.ID] == "carboniferous") {
                shake.BigShake();
            }
            else if (!GetEnemy(e.ID).noshake)
            {
                shake.Shake();
            }
            
        }
        // Whether dodged or not, the render shows the enemy's attack.
        renders[(int)dir].EnemyAttack(e.ID);
        
    }

    /// <summary>
    /// The phase advances before the render transition and the second-phase track, so the render
    /// can show the new phase.
    /// </summary>
    public void FuriPhase2(Battle e, Movement.Direction dir) {
        enemies[e.ID].AdvancePhase();
        renders[(int)dir].FuriTransition(e.ID);
        second_finalBattleMusic();
        PlaySFX(transitionSFX, defaultVol);
        
    }

    public void StaffActivate() {
        staff.gameObject.SetActive(true);
    }
    public void StaffDeactivate() {
        staff.gameObject.SetActive(false);
    }

    /// <summary>
    /// index is an enemy ID, a position in enemies and enemyTypes.
    /// </summary>
    public string GetEnemyName(int index) {
        return enemies[index].GetName();
    }

    public Enemy GetEnemy(int index) {
        return enemies[index];
    }

    public void enemy_shake(Battle e, Movement.Direction dir) {
        renders[(int)dir].EnemyShake(e.ID);
    }
    public void enemy_stop_shake(Battle e, Movement.Direction dir) {
        renders[(int)dir].EnemyStopShake(e.ID);
    }

    public void explode(Movement.Direction dir)
    {
        PlaySFX(explosionSFX, explosionVol);
        explosionSprite[(int)dir].Play("Dust");
        shake.Shake();
    }

    /// <summary>
    /// Queuing null as the next song takes the place of the current music while the final explosion
    /// plays.
    /// </summary>
    public void furi_explode(Movement.Direction dir) {
        PlaySFX(furideathSFX, defaultVol);
        MusicManager.instance.QueueSong(null, true);
        explosionSprite[(int)dir].Play("Furi_Explosion");
        shake.Shake();
    }

    /// <summary>
    /// Clones the sfx template so overlapping effects each get their own source. The clone's volume
    /// is the base volume times the global modifier, for example 0.8 × 0.5 = 0.4. It then schedules
    /// Kill after the clip's length. clip must not be null, because clip.length is read.
    /// </summary>
    void PlaySFX(AudioClip clip, float volume) {
        AudioSource source = Instantiate(sfx);
        source.clip = clip;
        source.volume = volume * CrossSceneInformation.GetSFXModifier();
        source.Play();
        source.GetComponent<CustomSFX>().SetInvoke("Kill", clip.length);
    }

    public void PlayKana(string anim) {
        kana.Play(anim);
    }

    /// <summary>
    /// Checks only animator layer 0's current state, so it is false during a transition to that
    /// state.
    /// </summary>
    public bool IsKana(string anim) {
        return kana.GetCurrentAnimatorStateInfo(0).IsName(anim);
    }
    public void SetKana(string property, bool state) {
        kana.SetBool(property, state);
    }

    /// <summary>
    /// Returns the live list, so callers see and cause removals, for example through
    /// FinishEncounter.
    /// </summary>
    public List<Battle> GetBattles()
    {
        return encounters;
    }

    public List<Sign> GetSigns()
    {
        return signs;
    }

    public Color GetDownColor()
    {
        return stairsDown;
    }

    public Color GetUpColor()
    {
        return stairsUp;
    }

    /// <summary>
    /// Returns the first stair on the current floor at (x, y), but only when
    /// Movement.isBlockEnabled, called as (y, x), reports the tile enabled; otherwise null.
    /// </summary>
    public Stair stairAt(int x, int y)
    {
        if (Movement.instance.isBlockEnabled(y, x))
        {
            for (int i = 0; i < stairs.Count; i++)
            {
                if (stairs[i].GetX() == x && stairs[i].GetY() == y && stairs[i].floor == currentFloor)
                {

                    return stairs[i];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Removes by list position, not by EID. Every later battle moves down one index, and the
    /// removed battle is no longer written by SerializeData.
    /// </summary>
    public void FinishEncounter(int encounterIndex) {
       
        encounters.RemoveAt(encounterIndex);
    }

    /// <summary>
    /// Finished battles are still returned; callers must check isFinished themselves.
    /// </summary>
    public Battle encounterAt(int x, int y)
    {
        if (Movement.instance.isBlockEnabled(y, x))
        {
            for (int i = 0; i < encounters.Count; i++)
            {
                if (encounters[i].GetX() == x && encounters[i].GetY() == y && encounters[i].floor == currentFloor)
                {
                    return encounters[i];
                }
            }
        }
        return null;
    }

    public Sign signAt(int x, int y)
    {
        if (Movement.instance.isBlockEnabled(y, x))
        {
            for (int i = 0; i < signs.Count; i++)
            {
                if (signs[i].GetX() == x && signs[i].GetY() == y && signs[i].floor == currentFloor)
                {

                    return signs[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Skips NPCs already finished, so a finished NPC no longer blocks or triggers at its tile.
    /// </summary>
    public NPC NPCAt(int x, int y)
    {
        if (Movement.instance.isBlockEnabled(y, x))
        {
            for (int i = 0; i < npcs.Count; i++)
            {
                if (!npcs[i].isFinished() && npcs[i].GetX() == x && npcs[i].GetY() == y && npcs[i].floor == currentFloor)
                {

                    return npcs[i];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Same search as NPCAt but finished NPCs are included.
    /// </summary>
    public NPC NPCAtSomePoint(int x, int y) {
        if (Movement.instance.isBlockEnabled(y, x))
        {
            for (int i = 0; i < npcs.Count; i++)
            {
                if (npcs[i].GetX() == x && npcs[i].GetY() == y && npcs[i].floor == currentFloor)
                {

                    return npcs[i];
                }
            }
        }
        return null;
    }

    public Toggle toggleAt(int x, int y) {
        if (Movement.instance.isBlockEnabled(y, x))
        {
            for (int i = 0; i < toggles.Count; i++)
            {
                if (toggles[i].GetX() == x && toggles[i].GetY() == y && toggles[i].floor == currentFloor)
                {

                    return toggles[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Builds a new list on each call, so changes to the result do not affect toggles.
    /// </summary>
    public List<Toggle> GetToggles(int floor) {
        List<Toggle> t = new List<Toggle>();
        foreach (Toggle tog in toggles) {
            if (tog.floor == floor) {
                t.Add(tog);
            }
        }
        return t;
    }

    /// <summary>
    /// True when any toggle on the floor lists this tile among its controlled blocks. Unlike the
    /// tile lookups, it does not consult isBlockEnabled.
    /// </summary>
    public bool IsToggleable(int x, int y, int floor) {
        foreach (Toggle tog in toggles) {
            if (tog.floor == floor) {
                foreach (Vector2Int p in tog.GetBlocks()) {
                    if (p.x == x && p.y == y) {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Collected hearts are still returned; callers decide from the heart's own state.
    /// </summary>
    public HeartContainer heartAt(int x, int y)
    {
        if (Movement.instance.isBlockEnabled(y, x))
        {
            for (int i = 0; i < heartcontainers.Count; i++)
            {
                if (heartcontainers[i].GetX() == x && heartcontainers[i].GetY() == y && heartcontainers[i].floor == currentFloor)
                {

                    return heartcontainers[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Not gated by isBlockEnabled. XML snowballs are searched first, so a placed snowball on the
    /// same tile is only found when no XML one is there.
    /// </summary>
    public Snowball snowballAt(int x, int y) {
        for (int i = 0; i < snowballs.Count; i++)
        {
            if (snowballs[i].GetX() == x && snowballs[i].GetY() == y && snowballs[i].floor == currentFloor)
            {
                return snowballs[i];
            }
        }
        for (int i = 0; i < placedsnowballs.Count; i++) {
            if (placedsnowballs[i].GetX() == x && placedsnowballs[i].GetY() == y && placedsnowballs[i].floor == currentFloor) {
                return placedsnowballs[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Uses the snowball found by snowballAt to choose one of four cases. With none, a new placed
    /// snowball is added. A collected one goes back to a count of 1. A count of 1 becomes 2. A
    /// count of 2 starts a snowman battle and empties the pile. So three placements on an empty
    /// collected spot give 1, then 2, then a battle. The scene is re-rendered in every case.
    /// </summary>
    public void SpawnSnowball(int x, int y) {
        Snowball nearSnowball = instance.snowballAt(y, x);
        PlaySFX(snowballPlaceSFX, heartVol);
        if (nearSnowball == null) {
            placedsnowballs.Add(new Snowball(x, y, currentFloor, true));
        }
        else if (nearSnowball.isFinished()) {
            nearSnowball.snowballs = 1;
            nearSnowball.SetFinished(false);
        }
        else if (nearSnowball.snowballs == 1) {
            nearSnowball.snowballs = 2;
            nearSnowball.SetFinished(false);
        }
        else if (nearSnowball.snowballs == 2) {
            SetSnowmanAchievement();
            int id = Array.IndexOf(enemyTypes, "snowsuki");
            // The snowman battle is built at the camera position with atk 1.5, no hint, the
            // snowsuki enemy ID and the current floor. It has no id attribute, so its EID stays at
            // the constructor default.
            encounters.Add(new Battle(Movement.instance.cameraX, Movement.instance.cameraY, new Vector2Int(0, 0), 1.5f, string.Empty, "The password is apparently 'frosty'.", snowmanSentences, snowmanTimers, snowmanItalics, false, currentFloor, id));
            // CheckEncounters runs straight away, so the new battle starts without another move.
            Movement.instance.CheckEncounters();
            nearSnowball.snowballs = 0;
            nearSnowball.SetFinished(true);
            
        }
        Movement.instance.ReRender();
    }
    

    /// <summary>
    /// Returns the first door on the current floor at (x, y), gated by isBlockEnabled(y, x) like
    /// the other lookups.
    /// </summary>
    public LockedDoor lockAt(int x, int y)
    {
        if (Movement.instance.isBlockEnabled(y, x))
        {
            for (int i = 0; i < locks.Count; i++)
            {
                if (locks[i].GetX() == x && locks[i].GetY() == y && locks[i].floor == currentFloor)
                {

                    return locks[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Same lookup pattern as lockAt, over cutscenes.
    /// </summary>
    public Cutscene cutsceneAt(int x, int y)
    {
        if (Movement.instance.isBlockEnabled(y, x))
        {
            for (int i = 0; i < cutscenes.Count; i++)
            {
                if (cutscenes[i].GetX() == x && cutscenes[i].GetY() == y && cutscenes[i].floor == currentFloor)
                {

                    return cutscenes[i];
                }
            }
        }
        return null;
    }


    /// <summary>
    /// Same lookup pattern as lockAt, over pits.
    /// </summary>
    public Pit pitAt(int x, int y)
    {
        if (Movement.instance.isBlockEnabled(y, x))
        {
            for (int i = 0; i < pits.Count; i++)
            {
                if (pits[i].GetX() == x && pits[i].GetY() == y && pits[i].floor == currentFloor)
                {

                    return pits[i];
                }
            }
        }
        return null;
    }

    public void ResetAll()
    {
          
    }

    public int GetCurrentFloor()
    {
        return currentFloor;
    }

    public int GetLastFloor()
    {
        return lastFloor;
    }


    public Map GetCurrentMap()
    {

        return maps[currentFloor];
    }

    /// <summary>
    /// lastFloor is updated before each floor change, so this is the floor the player came from;
    /// after a load it equals the current floor.
    /// </summary>
    public Map GetLastMap() {
        return maps[lastFloor];
    }

    public Map GetFirstMap()
    {
        return maps[0];
    }

    /// <summary>
    /// Animation names come from the current map, so each floor can use its own door and switch
    /// animations.
    /// </summary>
    public string GetDoorAnim()
    {
        return maps[currentFloor].doorAnim;
    }

    public string GetSwitchAnim(bool on) {
        if (on) {
            return maps[currentFloor].switchOnAnim;
        }
        else {
            return maps[currentFloor].switchOffAnim;
        }
        
    }

    public string GetLockedDoorAnim()
    {
        return maps[currentFloor].lockedDoorAnim;
    }

    public List<NPC> GetNPCs()
    {
        return npcs;
    }

    /// <summary>
    /// Concatenates the info text of finished battles, then read signs, on the given floor, each
    /// followed by a newline. For example, two battles with "A" and "B" give "A\nB\n". With nothing
    /// to show, it returns an empty string.
    /// </summary>
    public string GetEncounterInfo(int floor)
    {
        string info = string.Empty;

        foreach (Battle b in encounters)
        {
            /* only display encounter data if the player is on the correct floor and has defeated the encounter */
            if (b.floor == floor && b.isFinished() && b.GetInfo() != string.Empty)
            {
                info += b.GetInfo() + '\n';
            }
        }

        foreach (Sign s in signs)
        {
            /* only display sign data if the player is on the correct floor and has read the sign */
            if (s.floor == floor && s.isFinished() && s.GetInfo() != string.Empty)
            {
                info += s.GetInfo() + '\n';
            }
        }

        return info;
    }

    /// <summary>
    /// floor must be within viewableTileCount, which has maps.Count entries unless a loaded save
    /// replaced it.
    /// </summary>
    public void SetViewableTiles(int floor, int amount) {
        viewableTileCount[floor] = amount;
    }

    /// <summary>
    /// Returns the viewed fraction for a visited floor and 0 for an unvisited one. For example, 45
    /// viewed of 60 viewable gives 0.75. The achievement checks treat a result of 1 or more as
    /// complete.
    /// </summary>
    public float GetMapProgress(int floor) {
        if (maps[floor].isVisited) {
            int max = viewableTileCount[floor];
            int current = Movement.instance.GetViewedTileCount(floor);
            return (float)current / max;
        }
        return 0;
    }

    /// <summary>
    /// Floor 0 and maps not marked completable return null. Otherwise it returns the first NPC on
    /// the floor whose image index is 1 or 21.
    /// </summary>
    public NPC GetMapmaker(int floor) {
        foreach (NPC n in npcs) {
            if (floor != 0 && n.floor == floor && maps[floor].completable) {
                if (n.GetIndex() == 1 || n.GetIndex() == 21) {
                    return n;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Only NPCs on floors 1 to 10 count; it returns true when every one of them is finished,
    /// including when there are none.
    /// </summary>
    public bool allNPCsFound() {
        foreach (NPC n in npcs) {
            if (n.floor > 0 && n.floor < 11) {
                if (!n.isFinished()) {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Fraction of battles finished on a visited floor, for example 3 of 4 gives 0.75. A visited
    /// floor with no battles counts as 1, and an unvisited floor as 0. Battles removed through
    /// FinishEncounter drop out of both counts.
    /// </summary>
    public float GetMonsterProgress(int floor) {
        if (maps[floor].isVisited) {
            int finished = 0;
            int total = 0;
            foreach (Battle b in encounters) {
                if (b.floor == floor) {
                    total++;
                    if (b.isFinished()) {
                        finished++;
                    }
                }
            }
            if (total == 0) {
                return 1;
            }
            
            return (float)finished / total;
        }
        
        return 0;
    }

    /// <summary>
    /// Maps an NPC image index to a talk clip when start is true and a leave clip otherwise. An
    /// index not listed here plays nothing.
    /// </summary>
    public void NPCSFX(int npcIndex, bool start) {
        if (npcIndex == 1 || npcIndex == 21) {
            if (start) {
                PlaySFX(mapmakertalkSFX, defaultVol);
            }
            else {
                PlaySFX(mapmakerleaveSFX, defaultVol);
            }
        }
        else if (npcIndex == 2 || npcIndex == 9 || npcIndex == 12 || npcIndex == 20) {
            if (start) {
                PlaySFX(boytalkSFX, defaultVol);
            }
            else {
                PlaySFX(boyleaveSFX, defaultVol);
            }
        }
        else if (npcIndex == 3 || npcIndex == 4 || npcIndex == 5 || npcIndex == 7 || npcIndex == 8 || npcIndex == 19) {
            if (start) {
                PlaySFX(girltalkSFX, defaultVol);
            }
            else {
                PlaySFX(girlleaveSFX, defaultVol);
            }
        }
        else if (npcIndex == 10 || npcIndex == 11) {
            if (start) {
                PlaySFX(scientisttalkSFX, defaultVol);
            }
            else {
                PlaySFX(scientistleaveSFX, defaultVol);
            }
        }
        else if (npcIndex == 13) {
            if (start) {
                PlaySFX(oldtalkSFX, defaultVol);
            }
            else {
                PlaySFX(oldleaveSFX, defaultVol);
            }
        }
        else if (npcIndex == 6 || npcIndex == 24) {
            if (start) {
                PlaySFX(dogtalkSFX, defaultVol);
            }
            else {
                PlaySFX(dogleaveSFX, defaultVol);
            }
        }
        else if (npcIndex == 14 || npcIndex == 18) {
            if (start) {
                PlaySFX(goosetalkSFX, defaultVol);
            }
            else {
                PlaySFX(gooseleaveSFX, defaultVol);
            }
        }
        else if (npcIndex == 15) {
            if (start) {
                PlaySFX(skeletontalkSFX, defaultVol);
            }
            else {
                PlaySFX(skeletonleaveSFX, defaultVol);
            }
        }
        else if (npcIndex == 17) {
            if (start) {
                PlaySFX(computertalkSFX, defaultVol);
            }
            else {
                PlaySFX(computerleaveSFX, defaultVol);
            }
        }
        else if (npcIndex == 16) {
            if (start) {
                PlaySFX(alientalkSFX, defaultVol);
            }
            else {
                PlaySFX(alienleaveSFX, defaultVol);
            }
        }
        else if (npcIndex == 22) {
            if (start) {
                PlaySFX(elftalkSFX, defaultVol);
            }
            else {
                PlaySFX(elfleaveSFX, defaultVol);
            }
        }
        else if (npcIndex == 23) {
            if (start) {
                PlaySFX(evergreenTalk, defaultVol);
            }
            else {
                PlaySFX(evergreenLeave, defaultVol);
            }
        }
        else if (npcIndex == 25) {
            if (start)
            {
                PlaySFX(beartalkSFX, defaultVol);
            }
            else
            {
                PlaySFX(bearleaveSFX, defaultVol);
            }
        }
    }

    /// <summary>
    /// Thresholds in words per minute: 90 and up gives Lunatic, 65 to 89 Hard, 30 to 64 Normal and
    /// below 30 Easy. For example, 70 gives Hard. Achievements for the new level are checked
    /// immediately.
    /// </summary>
    public void SetDifficulty(int wpm) {
        if (wpm >= 90)
        {
            difficultyLevel = Difficulty.Lunatic;
        }
        else if (wpm >= 65)
        {
            difficultyLevel = Difficulty.Hard;
        }
        else if (wpm >= 30)
        {
            difficultyLevel = Difficulty.Normal;
        }
        else
        {
            difficultyLevel = Difficulty.Easy;
        }
        SetDifficultyAchievements();
    }

    /// <summary>
    /// Changes only the current map's tileset, so the sprite getters return the new sets. Movement
    /// then redraws with them, and the teleport flash and sound play first.
    /// </summary>
    public void SwapTileset(int t) {
        teleportfuri();
        GetCurrentMap().tileset = t;
        Movement.instance.SwapTileset();
    }

    //----------Achievement Code
    public void SetDifficultyAchievements() {
        // The checks are cumulative because they compare enum order, so Lunatic awards all three
        // and Normal awards only DIFF_1.
        if (SteamScript.IsActive()) {
            if (difficultyLevel >= Difficulty.Normal) {
                SteamScript.instance.SetAchievement("DIFF_1");
            }
            if (difficultyLevel >= Difficulty.Hard) {
                SteamScript.instance.SetAchievement("DIFF_2");
            }
            if (difficultyLevel >= Difficulty.Lunatic) {
                SteamScript.instance.SetAchievement("DIFF_3");
            }
        }
    }

    /// <summary>
    /// Each finished battle awards BATTLE plus any achievement tied to its enemy's flags. The furi
    /// and needles flags also record completion through CrossSceneInformation.
    /// </summary>
    public void SetBattleAchievements() {
        if (SteamScript.IsActive()) {

            foreach (Battle b in encounters) {
                if (b.isFinished()) {
                    SteamScript.instance.SetAchievement("BATTLE");
                    if (instance.GetEnemy(b.ID).inhales) {
                        SteamScript.instance.SetAchievement("CARBONIFEROUS");
                    }
                    if (instance.GetEnemy(b.ID).swears) {
                        SteamScript.instance.SetAchievement("MERESWEAR");
                    }
                    if (instance.GetEnemy(b.ID).spits) {
                        SteamScript.instance.SetAchievement("OMNIBUS");
                    }
                    if (instance.GetEnemy(b.ID).glitches) {
                        SteamScript.instance.SetAchievement("THUG");
                    }
                    if (instance.GetEnemy(b.ID).furi) {
                        SteamScript.instance.SetAchievement("FURI");
                        CrossSceneInformation.SetCompletion(CrossSceneInformation.Completion.Furi);
                    }
                    if (instance.GetEnemy(b.ID).snowman) {
                        SteamScript.instance.SetAchievement("SNOWMAN");
                    }
                    if (instance.GetEnemy(b.ID).needles)
                    {
                        SteamScript.instance.SetAchievement("EVERGREEN");
                        CrossSceneInformation.SetCompletion(CrossSceneInformation.Completion.Evergreen);
                    }
                }
            }
            // Outside winter, floors 1 to 10 with full monster progress are counted: one floor
            // earns ENEMY_1, three ENEMY_2 and ten ENEMY_3.
            int finishedFloors = 0;
            if (!CrossSceneInformation.winter) {
                for (int i = 1; i <= 10; i++)
                {
                    if (GetMonsterProgress(i) >= 1)
                    {
                        finishedFloors++;
                    }
                }
                if (finishedFloors > 0)
                {
                    SteamScript.instance.SetAchievement("ENEMY_1");
                }
                if (finishedFloors >= 3)
                {
                    SteamScript.instance.SetAchievement("ENEMY_2");
                }
                if (finishedFloors >= 10)
                {
                    SteamScript.instance.SetAchievement("ENEMY_3");
                }
            }
            
        }
    }

    public void SetEnvironmentAchievements() {
        if (SteamScript.IsActive()) {
            // Each scan is skipped once its achievement is held. SIGN needs any read sign and
            // PASSWORD any unlocked door.
            if (!SteamScript.instance.GetAchievement("SIGN")) {
                foreach (Sign s in signs) {
                    if (s.isFinished()) {
                        SteamScript.instance.SetAchievement("SIGN");
                    }
                }
            }
            if (!SteamScript.instance.GetAchievement("PASSWORD")) {
                foreach (LockedDoor l in locks) {
                    if (l.isUnlocked()) {
                        SteamScript.instance.SetAchievement("PASSWORD");
                    }
                }
            }
            if (!SteamScript.instance.GetAchievement("HEART")) {
                // all becomes true when any uncollected heart piece remains, so HEART is awarded
                // when none remain, including when the floor data has no pieces at all.
                bool all = false;
                foreach (HeartContainer hc in heartcontainers) {
                    if (!hc.isFinished() && !hc.IsContainer()) {
                        all = true;
                    }
                }
                if (!all) {
                    SteamScript.instance.SetAchievement("HEART");
                }
            }
        }
    }
    public void SetSnowmanAchievement() {
        // Applies only in a winter run; SetBattleAchievements can also award SNOWMAN through the
        // enemy's snowman flag.
        if (SteamScript.IsActive() && CrossSceneInformation.winter) {
            SteamScript.instance.SetAchievement("SNOWMAN");
        }
    }
    public void SetMapAchievements() {
        // Counts floors 1 to 10 whose map progress has reached 1, using the same one, three and
        // ten thresholds as the enemy achievements.
        if (SteamScript.IsActive() && !CrossSceneInformation.winter) {
            
            int finishedFloors = 0;
            for (int i = 1; i <= 10; i++) {
                if (GetMapProgress(i) >= 1) {
                    finishedFloors++;
                }
            }
            if (finishedFloors > 0)
            {
                SteamScript.instance.SetAchievement("MAP_1");
            }
            if (finishedFloors >= 3)
            {
                SteamScript.instance.SetAchievement("MAP_2");
            }
            if (finishedFloors >= 10) {
                SteamScript.instance.SetAchievement("MAP_3");
            }

        }
    }

    /// <summary>
    /// A floor counts as complete when none of its NPCs is unfinished, so a floor without NPCs
    /// counts too. Normal runs check floors 1 to 10 against one, three and ten floors. Winter runs
    /// need all three of floors 2 to 4 for NPC_4.
    /// </summary>
    public void SetNPCAchievements() {
        int finishedFloors = 0;
        if (SteamScript.IsActive() && !CrossSceneInformation.winter) {
            for (int i = 1; i <= 10; i++) {
                bool complete = true;
                foreach (NPC n in npcs) {
                    if (n.floor == i && !n.isFinished()) {
                        complete = false;
                        break;
                    }
                }
                if (complete) {
                    finishedFloors++;
                }
            }
            if (finishedFloors > 0)
            {
                SteamScript.instance.SetAchievement("NPC_1");
            }
            if (finishedFloors >= 3)
            {
                SteamScript.instance.SetAchievement("NPC_2");
            }
            if (finishedFloors >= 10)
            {
                SteamScript.instance.SetAchievement("NPC_3");
            }
        }
        else if (SteamScript.IsActive() && CrossSceneInformation.winter) {
            finishedFloors = 0;
            for (int i = 2; i <= 4; i++) {
                bool complete = true;
                foreach (NPC n in npcs) {
                    if (n.floor == i && !n.isFinished()) {
                        complete = false;
                        break;
                    }
                }
                if (complete) {
                    finishedFloors++;
                }
            }
            if (finishedFloors >= 3) {
                SteamScript.instance.SetAchievement("NPC_4");
            }
        }
    }

    /// <summary>
    /// The streak thresholds are 10 and 25, checked against the stored maximum.
    /// </summary>
    public void SetStreakAchievements() {
        if (SteamScript.IsActive()) {
            if (maxstreak >= 10) {
                SteamScript.instance.SetAchievement("STREAK_1");
            }
            if (maxstreak >= 25) {
                SteamScript.instance.SetAchievement("STREAK_2");
            }
        }
    }

    /// <summary>
    /// The first contraction earns CONTRACTION_1, and the fiftieth earns CONTRACTION_2.
    /// </summary>
    public void SetContractionAchievements() {
        if (SteamScript.IsActive()) {
            if (contractions >= 1) {
                SteamScript.instance.SetAchievement("CONTRACTION_1");
            }
            if (contractions >= 50) {
                SteamScript.instance.SetAchievement("CONTRACTION_2");
            }
        }
    }
    public void SetNumbAchievement() {
        if (SteamScript.IsActive())
        {
            SteamScript.instance.SetAchievement("NUMBLOCK");
        }
    }
    public void SetDogAchievement()
    {
        if (SteamScript.IsActive())
        {
            SteamScript.instance.SetAchievement("DOG");
        }
    }
    /// <summary>
    /// Awarded from SetAchievements when the NPC with image index 24 is finished.
    /// </summary>
    public void SetDogAchievementAgain() {
        Debug.Log("SETTING DOG AGAIN");
        if (SteamScript.IsActive())
        {
            Debug.Log("SET DOG AGAIN.");
            SteamScript.instance.SetAchievement("DOG_AGAIN");
        }
    }

    /// <summary>
    /// Re-awards everything the current state supports, which matters after a load. The
    /// environment, map and NPC groups run only outside winter. The dog achievements depend on
    /// finished NPCs with image index 6 or 24.
    /// </summary>
    public void SetAchievements() {
        if (SteamScript.IsActive()) {

            SetDifficultyAchievements();
            SetBattleAchievements();
            if (!CrossSceneInformation.winter) {
                SetEnvironmentAchievements();
                SetMapAchievements();
                SetNPCAchievements();
            }
            
            SetStreakAchievements();
            SetContractionAchievements();
            foreach (NPC n in npcs) {
                if (n.GetIndex() == 6 && n.isFinished()) {
                    SetDogAchievement();
                }
                else if (n.GetIndex() == 24 && n.isFinished())
                {
                    SetDogAchievementAgain();
                }

            }
            
        }
    }
    /// <summary>
    /// Only a higher streak replaces the maximum and triggers the streak check; equal or lower
    /// values are ignored.
    /// </summary>
    public void SetMaxStreak(int streak)
    {
        if (streak > maxstreak)
        {
            maxstreak = streak;
            SetStreakAchievements();
        }
    }
    /// <summary>
    /// Each call adds one and immediately re-checks the contraction thresholds.
    /// </summary>
    public void AddContraction()
    {
        contractions++;
        SetContractionAchievements();
    }

    //---------
    public Difficulty GetDifficulty()
    {
        return difficultyLevel;
    }
    /// <summary>
    /// Convert.ToInt32 gives the enum's ordinal for indexing. For example, Hard returns .8 in a
    /// normal run and .65 in winter.
    /// </summary>
    public float GetDifficultyModifier()
    {
        if (CrossSceneInformation.winter)
        {
            return winter_difficultymod[Convert.ToInt32(difficultyLevel)];
        }
        else {
            return difficultymod[Convert.ToInt32(difficultyLevel)];
        }
        
    }
}
