/*
 * Runs the player's side of the game as a mode machine. Update reads each frame's typed characters
 * and routes them by the current Mode, while the Begin methods switch modes and public methods
 * such as FinishFalling, FinishStreakAnimation, OpenLock and ActuallyBeginCutscene end modes that
 * wait on a clip. Battles and signs share one typing path: TypeCharacter checks each character
 * against sentence, Matched and ShowSentence color the progress, and a completed sentence goes to
 * FinishSentence or FinishSign. In a battle each sentence runs on a clock, with a special at half
 * time, a dodge window in the last second and an attack when time runs out. It also holds hearts,
 * spaces and the other player counts, and sends nearly every effect through the GameInformation
 * singleton.
 */
using System.Text;
using UnityEngine;
using TMPro;

/// <summary>
/// The player's figures and what the player is doing; typed input goes where the mode says.
/// </summary>
public class InputManager : MonoBehaviour
{
    /// <summary>
    /// Only the first instance to wake is kept; later copies leave it as it is.
    /// </summary>
    public static InputManager instance = null;
    /// <summary>
    /// Public and also overwritten by SetPlayerInformation; UpdateSpaces must run after any change
    /// so the display follows.
    /// </summary>
    public int spaces;
    public SpeedrunTimer timer = new SpeedrunTimer();
    public TextMeshProUGUI inputText;
    public TextMeshProUGUI hintText;
    public TextMeshProUGUI bossSpacesText;
    public TextMeshProUGUI timerText;
    public float fontScale = 0.05f;
    public Animator inputShake;
    public GameObject spitText;
    public StreakAnimationEvent streak;
    public Animator fade;
    public Animator rigCamera;
    public TowerIndicatorSpawner tower;
    /// <summary>
    /// With the defaults, a Furi erase lasts 2 seconds and removes one letter every 0.1 seconds, so
    /// about 20 letters at most.
    /// </summary>
    public float furiEraseInterval = 0.1f;
    public float furiEraseTime = 2f;

    public enum Mode {Exploring, Falling, Battle, Won, Gameover, Sign, Talk, Lock, Opening, Cutscene, Menu};
    private Mode mode = Mode.Exploring;
    /// <summary>
    /// A hit subtracts battle.atk; the game is over at zero or below, so fractional attacks are
    /// possible.
    /// </summary>
    private double hearts = 3;
    private double maxHearts = 3;
    private int heartPieces;
    private int snowballs;
    private Pit pit;

    private Battle battle;
    private Enemy enemy;
    private Movement.Direction battleDir;
    private int sentenceIndex;
    private string sentence;
    private string typed;
    private float sentenceStart;
    private float sentenceTime;
    private float battleStart;
    private bool specialUsed;
    private bool warned;
    private bool dodging;
    private bool clean;
    /// <summary>
    /// Sentences finished without a mistake; zeroed by any mistake, a sign's included, or by a hit,
    /// but not when a battle begins, so it carries from battle to battle until WinBattle reports
    /// it.
    /// </summary>
    private int sentenceStreak;
    private int spacesEarned;
    /// <summary>
    /// -1 means no Furi erase is running; otherwise the time at which the erase ends.
    /// </summary>
    private float erasingUntil = -1;
    private float lastErase;

    private Sign sign;
    private NPC npc;
    private LockedDoor door;
    private Cutscene cutscene;
    /// <summary>
    /// Index of the shown line; -1 while a cutscene's pan runs, which keeps Update from taking
    /// Enter.
    /// </summary>
    private int line;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        // A new game starts the speedrun clock; a game loaded from a save has none, while a
        // return after a death keeps it going.
        if (!CrossSceneInformation.isLoading && !CrossSceneInformation.isLoadingFromDeath) {
            CrossSceneInformation.start_time = Time.time;
        } else if (CrossSceneInformation.isLoading) {
            CrossSceneInformation.start_time = -1;
        }
        // Start runs after every Awake, so the other singletons used here are already set.
        UpdateSpaces();
    }

    // Update is called once per frame
    void Update()
    {
        if (timer.IsRunning()) {
            // Whole seconds, shown as minutes and two-digit seconds: 125 becomes 2:05.
            int seconds = (int)timer.Elapsed();
            timerText.text = (seconds / 60) + ":" + (seconds % 60).ToString("00");
        }
        // The branches exclude each other; in Falling, Won, Gameover, Opening, or a cutscene still
        // panning, typed input is ignored.
        if ((mode == Mode.Exploring || mode == Mode.Menu) && Input.GetButtonDown("Menu")) {
            ToggleMenu();
        } else if (mode == Mode.Battle) {
            BattleUpdate();
        } else if (mode == Mode.Sign) {
            // A sign goes straight to TypeCharacter, without BattleUpdate's timer, specials or
            // stun check.
            foreach (char c in Input.inputString) {
                TypeCharacter(c);
            }
        } else if (mode == Mode.Lock) {
            LockUpdate();
        } else if ((mode == Mode.Talk || (mode == Mode.Cutscene && line >= 0)) && Input.inputString.Contains("\n")) {
            NextLine();
        }
    }

    public int GetSpaces() { return spaces; }
    public double GetHearts() { return hearts; }
    public double GetMaxHearts() { return maxHearts; }
    public int GetHeartPieces() { return heartPieces; }
    public int GetSnowballs() { return snowballs; }

    public void SetPlayerInformation(int spaces, double hearts, double maxHearts, int heartPieces, int snowballs) {
        this.spaces = spaces;
        this.hearts = hearts;
        this.maxHearts = maxHearts;
        this.heartPieces = heartPieces;
        this.snowballs = snowballs;
        UpdateSpaces();
    }

    public bool IsExploring() {
        return mode == Mode.Exploring;
    }

    /// <summary>
    /// The spaces held, and beside them how many this part's boss still needs.
    /// </summary>
    public void UpdateSpaces() {
        SpacebarScript.instance.ShowSpaces(spaces);
        // A negative count means nothing is shown beside the spaces; a count of 12 shows as /12.
        int needed = GameInformation.instance.GetBossSpaces();
        if (needed >= 0) {
            bossSpacesText.text = "/" + needed;
        } else {
            bossSpacesText.text = string.Empty;
        }
    }

    /// <summary>
    /// The typed text keeps its size in proportion to the window's height.
    /// </summary>
    public void ResizeWindowFix() {
        // At 1080 pixels high and the default scale 0.05, the size is 54.
        inputText.fontSize = Screen.height * fontScale;
    }

    /// <summary>
    /// The camera's fall clip ends in FinishFalling.
    /// </summary>
    public void Fall(Pit pit) {
        // The pit is kept for FinishFalling; mode Falling makes Update ignore input until then.
        this.pit = pit;
        mode = Mode.Falling;
        GameInformation.instance.fall();
        RenderCameraController.instance.GetComponent<Animator>().Play("Fall", -1, 0);
    }

    public void FinishFalling() {
        GameInformation.instance.DownFloor();
        // The player lands at the pit's target coordinates, passed as Y then X, on the floor
        // below.
        Movement.instance.SetCoords(pit.GetTargetY(), pit.GetTargetX());
        Movement.instance.LoadMap(false);
        mode = Mode.Exploring;
    }

    //----------Battle

    public void BeginBattle(Battle battle) {
        GameInformation info = GameInformation.instance;
        this.battle = battle;
        enemy = info.GetEnemy(battle.ID);
        // The direction faced at the start is used for every render and effect of the battle.
        battleDir = Movement.instance.dir;
        mode = Mode.Battle;
        // The base for both speed figures: the {WPM} check and the closing speed in WinBattle.
        battleStart = Time.time;
        sentenceIndex = 0;
        spacesEarned = 0;
        info.displayEnemy(battle, battleDir, true);
        // Checked in order: Furi first, then a boss on the map's boss floor, then any other boss,
        // then normal music.
        if (enemy.furi) {
            info.first_finalBattleMusic();
        } else if (battle.isBoss() && battle.floor == info.GetCurrentMap().GetBossFloor()) {
            info.bossMusic();
        } else if (battle.isBoss()) {
            info.secretbossMusic();
        } else {
            info.normalBattleMusic();
        }
        // Frost is toggled on here and toggled back in WinBattle.
        if (enemy.freezes) {
            info.ToggleFrost();
        }
        info.SetKana("Battle", true);
        hintText.text = info.GetEnemyName(battle.ID) + ": " + battle.GetHint();
        StartSentence();
    }

    void StartSentence() {
        // sentenceIndex must be below the sentence count; FinishSentence checks that before
        // calling.
        sentence = battle.GetSentences()[sentenceIndex];
        if (battle.GetSentenceItalics()[sentenceIndex]) {
            inputText.fontStyle = FontStyles.Italic;
        } else {
            inputText.fontStyle = FontStyles.Normal;
        }
        RestartSentence();
    }

    /// <summary>
    /// Used for a new sentence and after an attack; an attack leaves sentenceIndex as it is, so the
    /// same sentence is typed again from scratch with a fresh timer and fresh flags.
    /// </summary>
    void RestartSentence() {
        typed = string.Empty;
        sentenceStart = Time.time;
        sentenceTime = battle.GetSentenceTimerModded(sentenceIndex);
        specialUsed = false;
        warned = false;
        dodging = false;
        clean = true;
        ShowSentence();
    }

    /// <summary>
    /// Length of the common prefix: typed "thw" against "the" gives 2. Typed text runs past it only
    /// when FinishSpit has appended letters.
    /// </summary>
    int Matched() {
        int n = 0;
        while (n < typed.Length && n < sentence.Length && typed[n] == sentence[n]) {
            n++;
        }
        return n;
    }

    void ShowSentence() {
        // Typed letters are green, letters that do not belong red, the rest as it is.
        int matched = Matched();
        // For "hello" with "hex" typed, matched is 2: green "he", red "x", then "llo"; red letters
        // stand before the untyped rest rather than replacing it.
        string shown = sentence.Substring(matched);
        if (typed.Length > matched) {
            shown = "<color=red>" + typed.Substring(matched) + "</color>" + shown;
        }
        if (matched > 0) {
            shown = "<color=green>" + sentence.Substring(0, matched) + "</color>" + shown;
        }
        inputText.text = shown;
    }

    void BattleUpdate() {
        GameInformation info = GameInformation.instance;
        float elapsed = Time.time - sentenceStart;
        // An enemy with a special uses it once a sentence, when half the sentence's time is gone.
        if (!specialUsed && elapsed >= sentenceTime / 2) {
            specialUsed = true;
            Special();
        }
        // The last second is warned; Down Arrow then dodges the attack at the end of the time.
        if (!warned && elapsed >= sentenceTime - 1) {
            warned = true;
            info.dodgenow();
        }
        // A dodge is possible only after the warning, once per attempt; EnemyAttack reads the
        // flag.
        if (warned && !dodging && Input.GetButtonDown("Down Arrow")) {
            dodging = true;
            info.immediateDodge();
            info.whoosh();
        }
        // Erasing goes on even while stunned, since the stun check comes later.
        if (erasingUntil >= 0) {
            Erase();
        }
        // On time-out none of this frame's letters are typed.
        if (elapsed >= sentenceTime) {
            EnemyAttack();
            return;
        }
        if (info.IsKana("Stun")) {
            return;
        }
        foreach (char c in Input.inputString) {
            // A letter can finish the battle and set mode to Won; the frame's remaining letters
            // are then dropped.
            if (mode != Mode.Battle) {
                return;
            }
            TypeCharacter(c);
        }
    }

    void TypeCharacter(char c) {
        GameInformation info = GameInformation.instance;
        // Backspace removes the last character, right or wrong, and never counts as a mistake; on
        // empty input it does nothing.
        if (c == '\b') {
            if (typed.Length > 0) {
                typed = typed.Substring(0, typed.Length - 1);
                info.smallbackspace();
                ShowSentence();
            }
            return;
        }
        if (c == '\n' || c == '\r') {
            return;
        }
        // A letter counts only if nothing wrong is typed yet, the sentence isn't complete and it
        // equals the next letter; otherwise it isn't added, the clean run ends and the streak is
        // zeroed.
        if (Matched() < typed.Length || typed.Length >= sentence.Length || sentence[typed.Length] != c) {
            info.mistake();
            clean = false;
            sentenceStreak = 0;
            return;
        }
        if (c == ' ' && mode == Mode.Sign) {
            info.space();
        } else if (c == ' ') {
            // Spaces are earned in a battle and spent in a boss battle.
            if (battle.isBoss() && spaces == 0) {
                info.error();
                return;
            }
            if (battle.isBoss()) {
                spaces--;
            } else {
                spaces++;
                spacesEarned++;
            }
            info.space();
            UpdateSpaces();
            // FinishWord runs before the space is appended, so it sees the word just finished.
            FinishWord();
        }
        typed += c;
        // Once the typed input reaches {WPM}, the words typed before it (as Battle counts them)
        // over the minutes since the battle began set the difficulty, and the speed is typed there.
        if (typed.Length == sentence.IndexOf("{WPM}")) {
            int wpm = Mathf.RoundToInt(battle.GetAmountofWordsBeforeWPMCheck() / ((Time.time - battleStart) / 60f));
            sentence = sentence.Replace("{WPM}", string.Empty + wpm);
            info.SetDifficulty(wpm);
        }
        ShowSentence();
        if (typed.Length == sentence.Length && mode == Mode.Sign) {
            FinishSign();
        } else if (typed.Length == sentence.Length) {
            FinishSentence();
        }
    }

    void FinishWord() {
        // For "the can't" typed before the space, start is 4 and "can't" adds a contraction.
        int start = typed.LastIndexOf(' ') + 1;
        GameInformation.instance.mini_attack(battleDir);
        if (typed.Substring(start).Contains("'")) {
            GameInformation.instance.AddContraction();
        }
    }

    void FinishSentence() {
        GameInformation info = GameInformation.instance;
        // The last word has no trailing space to trigger FinishWord, so its contraction is counted
        // here.
        if (sentence.Substring(sentence.LastIndexOf(' ') + 1).Contains("'")) {
            info.AddContraction();
        }
        if (clean) {
            sentenceStreak++;
        }
        StopErasing();
        info.enemy_shake(battle, battleDir);
        // Invoke calls by name, so StopShake and WinBattle must keep their names.
        Invoke("StopShake", 0.5f);
        sentenceIndex++;
        if (sentenceIndex >= battle.GetSentences().Count) {
            info.special_attack(battleDir);
            inputText.text = string.Empty;
            // Mode Won stops BattleUpdate and typing during the one-second wait before WinBattle.
            mode = Mode.Won;
            Invoke("WinBattle", 1f);
            return;
        }
        info.attack(battleDir);
        info.PlayKana("Attack");
        // From phase 1 on, each finished sentence swaps in a random tileset from 0 to 9; integer
        // Random.Range excludes its upper bound.
        if (enemy.furi && enemy.GetPhase() > 0) {
            info.SwapTileset(Random.Range(0, 10));
        }
        // Phase 2 begins once half the sentences, rounded down, are done: with 7 sentences, after
        // the third. The swap check runs first, so swaps begin with the next finished sentence.
        if (enemy.furi && enemy.GetPhase() == 0 && sentenceIndex >= battle.GetSentences().Count / 2) {
            info.FuriPhase2(battle, battleDir);
        }
        StartSentence();
    }

    void StopShake() {
        GameInformation.instance.enemy_stop_shake(battle, battleDir);
    }

    void Special() {
        GameInformation info = GameInformation.instance;
        // Only the first matching flag acts; spitting, glitching and Furi enemies have their
        // attack played by the render for the battle's direction.
        if (enemy.inhales) {
            info.inhale();
            inputShake.Play("Shake", -1, 0);
        } else if (enemy.freezes) {
            info.frost();
            info.stun();
        } else if (enemy.spits || enemy.glitches || enemy.furi) {
            info.renders[(int)battleDir].EnemyAttack(battle.ID);
        }
    }

    /// <summary>
    /// The time ran out: the enemy attacks, and hits unless the player dodged.
    /// </summary>
    void EnemyAttack() {
        GameInformation info = GameInformation.instance;
        // The attack plays either way; only a hit costs battle.atk hearts and the streak.
        info.enemy_attack(battle, battleDir, dodging);
        StopErasing();
        if (!dodging) {
            hearts -= battle.atk;
            sentenceStreak = 0;
        }
        info.checkLowHP(spaces, true);
        // Gameover mode matches no branch in Update, so input stops; otherwise the same sentence
        // starts over.
        if (hearts <= 0) {
            mode = Mode.Gameover;
            GameoverScript.instance.Gameover();
            return;
        }
        RestartSentence();
    }

    void WinBattle() {
        GameInformation info = GameInformation.instance;
        battle.SetFinished(true);
        if (enemy.furi) {
            info.furi_explode(battleDir);
        } else {
            info.explode(battleDir);
        }
        info.displayEnemy(battle, battleDir, false);
        if (enemy.freezes) {
            info.ToggleFrost();
        }
        info.SetKana("Battle", false);
        hintText.text = string.Empty;
        info.SetBattleAchievements();
        info.SetMaxStreak(sentenceStreak);
        // Only battles with EID -1 go to FinishEncounter, passed by their index in the battle
        // list.
        if (battle.EID == -1) {
            info.FinishEncounter(info.GetBattles().IndexOf(battle));
        }
        info.checkLowHP(spaces, false);
        // A Furi win returns before normal music and the streak animation.
        if (enemy.furi) {
            return;
        }
        info.normalMusic();
        // Speed over the whole battle: 50 words in 75 seconds gives 50 / 1.25 = 40.
        int wpm = Mathf.RoundToInt(battle.GetAmountofWords() / ((Time.time - battleStart) / 60f));
        streak.Recover(sentenceStreak, spacesEarned, wpm);
    }

    public void FinishStreakAnimation() {
        // Only a win returns to exploring here; in any other mode the call does nothing.
        if (mode == Mode.Won) {
            mode = Mode.Exploring;
            Movement.instance.ReRender();
        }
    }

    //----------Specials

    public void FinishEatingWord() {
        // Like the other specials, this does nothing once the battle has ended.
        if (mode != Mode.Battle) {
            return;
        }
        // Trailing spaces go first, so "the quick " becomes "the " and "the quick br" becomes "the
        // quick "; with no space, typed becomes empty. Spaces already counted are not given back.
        string kept = typed.TrimEnd(' ');
        typed = kept.Substring(0, kept.LastIndexOf(' ') + 1);
        ShowSentence();
    }

    public void Spit() {
        GameObject text = Instantiate(spitText, inputText.transform.parent);
        text.GetComponent<TextMeshProUGUI>().text = "ptoo";
    }

    public void FinishSpit(string text) {
        if (mode == Mode.Battle) {
            // Appended letters don't match, so they show red and every further letter is a mistake
            // until they are backspaced.
            typed += text;
            ShowSentence();
        }
    }

    /// <summary>
    /// The letters still to type are shuffled among themselves; spaces stay where they are.
    /// </summary>
    public void FinishScramble() {
        if (mode != Mode.Battle) {
            return;
        }
        // Only the untyped part is shuffled; a swap is skipped when either position holds a space,
        // so spaces and word lengths stay while letters may move between words.
        int matched = Matched();
        StringBuilder rest = new StringBuilder(sentence.Substring(matched));
        for (int i = rest.Length - 1; i > 0; i--) {
            int j = Random.Range(0, i + 1);
            if (rest[i] != ' ' && rest[j] != ' ') {
                char c = rest[i];
                rest[i] = rest[j];
                rest[j] = c;
            }
        }
        sentence = sentence.Substring(0, matched) + rest;
        ShowSentence();
    }

    /// <summary>
    /// Furi erases the typed input a letter at a time for a while; the sound pauses while there is
    /// nothing to erase.
    /// </summary>
    public void FuriBackspace() {
        GameInformation.instance.furibackspace();
        GameInformation.instance.startbackspace();
        erasingUntil = Time.time + furiEraseTime;
        // Starting from now puts the first erased letter one interval later.
        lastErase = Time.time;
    }

    void Erase() {
        GameInformation info = GameInformation.instance;
        if (Time.time >= erasingUntil) {
            StopErasing();
        } else if (Time.time - lastErase >= furiEraseInterval) {
            lastErase = Time.time;
            if (typed.Length > 0) {
                info.startbackspace();
                typed = typed.Substring(0, typed.Length - 1);
                ShowSentence();
            } else {
                // Each tick with nothing to erase pauses the sound; startbackspace resumes it when
                // letters return.
                info.pausebackspace();
            }
        }
    }

    void StopErasing() {
        // The guard makes repeated calls harmless, so FinishSentence and EnemyAttack may both call
        // it.
        if (erasingUntil >= 0) {
            erasingUntil = -1;
            GameInformation.instance.endbackspace();
            GameInformation.instance.StaffDeactivate();
        }
    }

    public void FadeOut() {
        // The speedrun clock stops as the fade begins.
        timer.Stop();
        fade.Play("FadeOut", -1, 0);
    }

    /// <summary>
    /// The Menu button opens the tower menu (the floor list's parent) while exploring and closes
    /// it again.
    /// </summary>
    void ToggleMenu() {
        // Update calls this only in Exploring or Menu, so the mode alone decides open or close.
        bool open = mode == Mode.Exploring;
        tower.transform.parent.gameObject.SetActive(open);
        if (open) {
            mode = Mode.Menu;
            GameInformation.instance.menuopen();
            tower.Open();
        } else {
            mode = Mode.Exploring;
            GameInformation.instance.menuclose();
        }
    }

    //----------Signs, people, locks and cutscenes

    /// <summary>
    /// A sign is read by typing its sentence, as in a battle but with no timer.
    /// </summary>
    public void BeginSign(Sign sign) {
        this.sign = sign;
        mode = Mode.Sign;
        // Only sentence and typed are set; battle fields stay as they are, and a space on a sign
        // leaves the space count unchanged.
        sentence = sign.GetSentence();
        typed = string.Empty;
        inputText.fontStyle = FontStyles.Normal;
        ShowSentence();
    }

    void FinishSign() {
        sign.SetFinished(true);
        GameInformation.instance.SetEnvironmentAchievements();
        BackToExploring();
    }

    public void BeginNPC(NPC npc) {
        this.npc = npc;
        mode = Mode.Talk;
        GameInformation.instance.NPCSFX(npc.GetIndex(), true);
        // These two indexes also switch the music; normalMusic is called when the talk ends.
        if (npc.GetIndex() == 1 || npc.GetIndex() == 21) {
            GameInformation.instance.mapMakerMusic();
        }
        line = 0;
        inputText.text = npc.GetText()[line];
    }

    /// <summary>
    /// Enter shows the next line; after the last the person or the cutscene ends.
    /// </summary>
    void NextLine() {
        GameInformation info = GameInformation.instance;
        line++;
        // In Talk mode the person's lines are used; otherwise those of the cutscene.
        if (mode == Mode.Talk && line < npc.GetText().Count) {
            inputText.text = npc.GetText()[line];
        } else if (mode == Mode.Talk) {
            info.NPCSFX(npc.GetIndex(), false);
            npc.SetFinished(true);
            info.SetNPCAchievements();
            info.normalMusic();
            BackToExploring();
        } else if (line < cutscene.GetText().Count) {
            inputText.text = cutscene.GetText()[line];
            info.asteriskNoise();
        } else {
            cutscene.SetFinished(true);
            info.displayCutscene(cutscene, Movement.instance.dir, false);
            if (cutscene.hasMusic()) {
                info.normalMusic();
            }
            BackToExploring();
            // Saving happens after the return to exploring.
            if (cutscene.shouldSave()) {
                info.SerializeData(true, CrossSceneInformation.winter);
            }
        }
    }

    void BackToExploring() {
        inputText.text = string.Empty;
        mode = Mode.Exploring;
        Movement.instance.ReRender();
    }

    public void BeginLock(LockedDoor door) {
        this.door = door;
        mode = Mode.Lock;
        // typed is reused here to hold the password.
        typed = string.Empty;
        hintText.text = "Password?";
        inputText.text = string.Empty;
    }

    /// <summary>
    /// The password is typed freely and checked on Enter: right, the door's clip opens it; wrong,
    /// it stays locked.
    /// </summary>
    void LockUpdate() {
        GameInformation info = GameInformation.instance;
        foreach (char c in Input.inputString) {
            // Backspace on an empty password does nothing, though the display is still refreshed.
            if (c == '\b' && typed.Length > 0) {
                typed = typed.Substring(0, typed.Length - 1);
                info.smallbackspace();
            } else if (c == '\n' || c == '\r') {
                hintText.text = string.Empty;
                inputText.text = string.Empty;
                // An exact, case-sensitive comparison.
                if (typed == door.GetPassword()) {
                    mode = Mode.Opening;
                    info.key();
                    Movement.instance.doorAnimator.Play(info.GetLockedDoorAnim(), -1, 0);
                } else {
                    info.error();
                    // A wrong password returns to exploring; return drops the frame's remaining
                    // characters.
                    mode = Mode.Exploring;
                }
                return;
            } else if (c != '\b') {
                typed += c;
            }
            inputText.text = typed;
        }
    }

    public void OpenLock() {
        door.Unlock();
        GameInformation.instance.SetEnvironmentAchievements();
        BackToExploring();
    }

    /// <summary>
    /// The rig camera pans first; its clip's FinishPan starts the lines.
    /// </summary>
    public void BeginCutscene(Cutscene cutscene) {
        this.cutscene = cutscene;
        mode = Mode.Cutscene;
        // Line -1 keeps Update from advancing lines until ActuallyBeginCutscene sets it to 0.
        line = -1;
        GameInformation.instance.pan();
        rigCamera.Play("Pan", -1, 0);
    }

    public void ActuallyBeginCutscene() {
        GameInformation info = GameInformation.instance;
        info.displayCutscene(cutscene, Movement.instance.dir, true);
        if (cutscene.hasMusic()) {
            info.asteriskMusic();
        }
        line = 0;
        inputText.text = cutscene.GetText()[line];
        info.asteriskNoise();
    }
}
