using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// The tower menu's floor list: one indicator a floor with its map and monster progress. Up and
/// Down choose a floor, whose people are listed and whose info the INFO tab shows.
/// </summary>
public class TowerIndicatorSpawner : MonoBehaviour
{
    public GameObject indicatorPrefab;
    public SelectableNPC npcPrefab;
    public Transform npcList;
    public TextTab npcTab;
    public TextTab infoTab;
    private List<GameObject> indicators = new List<GameObject>();
    private List<int> floors = new List<int>();
    private List<GameObject> people = new List<GameObject>();
    private int floor;
    private NPC currentNPC;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Up Arrow")) {
            ChooseFloor(floors.IndexOf(floor) + 1);
        } else if (Input.GetButtonDown("Down Arrow")) {
            ChooseFloor(floors.IndexOf(floor) - 1);
        }
    }

    /// <summary>
    /// Called when the menu opens. The first map, the intro, has no indicator, so the menu opens on
    /// the current floor, or on the intro on the floor the player came from. An indicator's
    /// children are its label, its map bar and its monster bar; a floor not yet visited shows N/A.
    /// </summary>
    public void Open() {
        GameInformation info = GameInformation.instance;
        foreach (GameObject indicator in indicators) {
            Destroy(indicator);
        }
        indicators.Clear();
        floors.Clear();
        for (int f = 0; f < info.GetFloorAmount(); f++) {
            if (info.GetMaps()[f] == info.GetFirstMap()) {
                continue;
            }
            floors.Add(f);
            GameObject indicator = Instantiate(indicatorPrefab, transform);
            float mapProgress = -1;
            float monsterProgress = -1;
            if (info.GetMaps()[f].isVisited) {
                mapProgress = info.GetMapProgress(f);
                monsterProgress = info.GetMonsterProgress(f);
            }
            indicator.transform.GetChild(1).GetComponent<ProgressBar>().SetProgress(mapProgress);
            indicator.transform.GetChild(2).GetComponent<ProgressBar>().SetProgress(monsterProgress);
            indicators.Add(indicator);
        }
        int current = info.GetCurrentFloor();
        if (info.GetCurrentMap() == info.GetFirstMap()) {
            current = info.GetLastFloor();
        }
        ChooseFloor(floors.IndexOf(current));
    }

    /// <summary>
    /// Chooses the floor of an indicator; an index outside the list takes the nearest end.
    /// </summary>
    void ChooseFloor(int index) {
        GameInformation info = GameInformation.instance;
        int chosen = Mathf.Clamp(index, 0, indicators.Count - 1);
        for (int n = 0; n < indicators.Count; n++) {
            string label = "Floor " + floors[n];
            if (n == chosen) {
                label = "> " + label;
            }
            indicators[n].transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = label;
        }
        floor = floors[chosen];
        foreach (GameObject person in people) {
            Destroy(person);
        }
        people.Clear();
        currentNPC = null;
        npcTab.textBox.text = string.Empty;
        npcTab.pageIndicator.GeneratePageBubbles(0, 0);
        NPC mapmaker = info.GetMapmaker(floor);
        List<NPC> npcs = info.GetNPCs();
        for (int i = 0; i < npcs.Count; i++) {
            if (npcs[i].floor == floor) {
                SelectableNPC person = Instantiate(npcPrefab, npcList);
                person.id = i;
                person.tower = this;
                string name = "???";
                if (npcs[i].isFinished() && npcs[i] == mapmaker) {
                    name = "Mapmaker";
                } else if (npcs[i].isFinished()) {
                    name = "Person " + npcs[i].GetIndex();
                }
                person.GetComponent<TextMeshProUGUI>().text = name;
                people.Add(person.gameObject);
            }
        }
        infoTab.SwitchFloor(floor);
    }

    public void ClickArrow(bool right) {
        if (currentNPC != null && currentNPC.isFinished()) {
            npcTab.SwitchPage(right, currentNPC);
            GameInformation.instance.pageturn();
        }
    }

    public void ClickNPC(int id) {
        currentNPC = GameInformation.instance.GetNPCs()[id];
        npcTab.SwitchNPC(currentNPC);
    }
}
