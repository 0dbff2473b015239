/*
 * Describes a typed battle encounter: its sentences, per-sentence timers and italic flags, its
 * payout block, its hint and info text, and an attack value. The constructor scans the sentences
 * once and stores two space counts and the 1-based position of the first sentence containing
 * "{WPM}". The word-count getters combine these three values. GetSentenceTimerModded scales a
 * stored timer by the difficulty modifier read from GameInformation.instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Battle : Encounter
{
    public List<string> sentences;
    public List<float> sentenceTimers;
    public List<bool> sentenceItalics;
    //payout
    public Vector2Int heartblock;
    public string hint;
    public string info;
    //extra
    public bool boss;
    public int minimumspaces;
    public int minimumspacesbeforewpmcheck;
    public int sentence_wpmcheck;
    public int ID;
    public double atk;
    public Battle(int x, int y, Vector2Int heartblock, double atk, string hint, string info, List<string> sentences, List<float> sentenceTimers, List<bool> sentenceItalics, bool boss, int floor, int ID) : base()
    {
        // The constructor's x parameter is stored in the y field, and y in x. SetCoords stores its
        // arguments without swapping them.
        this.x = y;
        this.y = x;
        this.heartblock = heartblock;
        this.hint = hint;
        this.info = info;
        this.sentences = sentences;
        this.sentenceTimers = sentenceTimers;
        this.sentenceItalics = sentenceItalics;
        this.boss = boss;
        this.floor = floor;
        this.ID = ID;
        this.atk = atk;

        this.minimumspaces = 0;
        this.minimumspacesbeforewpmcheck = 0;
        this.sentence_wpmcheck = 0;
        // Stays false until the first "{WPM}" sentence. It is set before that sentence's spaces
        // are counted, so those spaces count only toward minimumspaces.
        var wordcheck = false;
        for(int i = 0; i < sentences.Count; i++) {
            //no need to check after the first time
            if(!wordcheck && sentences[i].Contains("{WPM}")) {
                wordcheck = true;
                // This is 1-based, so 0 means no sentence contains "{WPM}". For ["a b c", "d {WPM}
                // e"] it becomes 2.
                this.sentence_wpmcheck = i + 1;
            }
            foreach(char c in sentences[i])
            {
                if (c.Equals(' '))
                {
                    //add to minimumspaces for the regular wpm so to speak
                    if (!wordcheck)
                    {
                        minimumspacesbeforewpmcheck++;
                    }
                    minimumspaces++;
                }
            }
        }
    }

    public bool isBoss() { return boss; }
    public int MinimumSpaces() { return this.minimumspaces; }
    public int GetAmountofWords() {
        // A sentence whose words are separated by single spaces has one more word than spaces. For
        // the example above, 4 spaces plus 2 sentences gives 6.
        return minimumspaces + sentences.Count;
    }
    public int GetAmountofWordsBeforeWPMCheck()
    {
        // For the example, 2 spaces plus 2 gives 4. With no "{WPM}" sentence, this returns the
        // total space count plus 0.
        return minimumspacesbeforewpmcheck + sentence_wpmcheck;
    }
    public void SetCoords(int x, int y) { this.x = x; this.y = y; }
    public List<string> GetSentences() { return this.sentences; }
    public List<float> GetSentenceTimers() { return this.sentenceTimers; }
    /// <summary>
    /// The index must be within sentenceTimers. A timer of 5 with a modifier of 1.5 gives 7.5.
    /// </summary>
    public float GetSentenceTimerModded(int index) { return this.sentenceTimers[index] * GameInformation.instance.GetDifficultyModifier();  }
    public List<bool> GetSentenceItalics() { return this.sentenceItalics; }
    public string GetHint() { return this.hint; }
    public string GetInfo() { return this.info; }
    public Vector2Int GetHeartBlock() { return this.heartblock; }
    public void Reset() { this.finished = false; }
}
