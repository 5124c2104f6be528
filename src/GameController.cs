/*
 * A singleton that holds shared scene references and sets up each level. SplitAssetValue turns one
 * of four stored id lists into a parallel list of clicked flags, which CheckAllAssetClicked and
 * AssetIndexValue then update and query. ChangeLevelProperties activates the level's container and
 * sets up the characters. DisableEnableTool dims or restores a tool and toggles its colliders.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameController : MonoBehaviour
{
    private string[] allAssetsForStore;
    public string[] assetValue;
    public List<bool> assetButtonClicked;
    public GameObject level1BG, trayBase;
    public Sprite[] level1BGSprite;
    public Transform allCharacter, allComponent, character;
    public GameObject joystick, backButton;
    public static GameController instance;

    void Awake()
    {
        // Set in Awake so other scripts can use GameController.instance from their Start; if
        // several instances exist, the last Awake wins.
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // SplitAssetValue indexes this array, so valid indexes are 0 to 3.
        allAssetsForStore = new string[4];
        allAssetsForStore[0] = "1,2,6";
        allAssetsForStore[1] = "1,2,6,7,12";
        allAssetsForStore[2] = "1,7,10,11,13";
        allAssetsForStore[3] = "0,2,3,4,6,9";
    }

    // Update is called once per frame
    void Update()
    {

    }

    public  void SplitAssetValue(int index)
    {
        // Example: index 0 splits "1,2,6" into three strings and gives three false flags at the
        // matching positions.
        assetButtonClicked = new List<bool>();
        assetValue = allAssetsForStore[index].Split(',');

        for (int i = 0; i < assetValue.Length; i++)
        {
            assetButtonClicked.Insert(i, false);
        }
    }

    /// <summary>
    /// Marks every position whose id equals id as true, replacing the flag in place with RemoveAt
    /// and Insert, and returns true only when no flag is false. Example after SplitAssetValue(0):
    /// id 2 gives [false, true, false] and returns false, and an id that is not in the list changes
    /// nothing.
    /// </summary>
    public bool CheckAllAssetClicked(int id)
    {
        for (int i = 0; i < assetButtonClicked.Count; i++)
        {
            for (int j = 0; j < assetValue.Length; j++)
            {
                if (id == int.Parse(assetValue[j]))
                {
                    assetButtonClicked.RemoveAt(j);
                    assetButtonClicked.Insert(j, true);
                }
            }
        }

        for (int i = 0; i < assetButtonClicked.Count; i++)
        {
            if (assetButtonClicked[i] == false)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Returns the id at the first unclicked position, or -1 once all are clicked; with flags
    /// [false, true, false] from list 0 it returns 1.
    /// </summary>
    public int AssetIndexValue()
    {
        for (int i = 0; i < assetButtonClicked.Count; i++)
        {
            if (assetButtonClicked[i] == false)
            {
                return int.Parse(assetValue[i]);
            }
        }

        return -1;
    }

    /////////////////////////////////////////////////////////////////
    /// LEVELS
    /////////////////////////////////////////////////////////////////

    public void ChangeLevelProperties()
    {
        int levelNumber = UIController.instance.levelNumber;

        foreach (Transform level in allComponent)
        {
            level.gameObject.SetActive(false);
        }

        // levelNumber is 1-based here, so level 1 activates child 0.
        allComponent.GetChild(levelNumber - 1).gameObject.SetActive(true);
        // Tray, joystick and back button are hidden for every level. Levels 1, 2 and 4 turn the
        // tray back on, and other level numbers get no further setup.
        trayBase.SetActive(false);
        joystick.SetActive(false);
        backButton.SetActive(false);

        switch (levelNumber)
        {
            case 1: DefaultLevel1Properties(); break;

            case 2: DefaultLevel2Properties(); break;

            case 3: DefaultLevel3Properties(); break;

            case 4: DefaultLevel4Properties(); break;
        }
    }

    private void DefaultLevel1Properties()
    {
        level1BG.GetComponent<SpriteRenderer>().sprite = level1BGSprite[UIController.characterId];
        trayBase.SetActive(true);

        foreach(Transform go in allCharacter)
        {
            go.gameObject.SetActive(false);
        }
    }

    private void DefaultLevel2Properties()
    {
        foreach (Transform go in allCharacter)
        {
            go.gameObject.SetActive(false);
        }

        // character is reassigned here, and other code reads it, such as the SadyFace call in
        // DetectCollisionForLevel3.
        character = allCharacter.GetChild(UIController.characterId);
        character.gameObject.SetActive(true);
        int characterChildCount = character.childCount;
        // The last two children of the character are toggled per level: level 2 shows the
        // second-to-last and hides the last, level 3 does the reverse, and level 4 hides both.
        character.GetChild(characterChildCount - 2).gameObject.SetActive(true);
        character.GetChild(characterChildCount - 1).gameObject.SetActive(false);

        trayBase.SetActive(true);
    }

    private void DefaultLevel3Properties()
    {
        foreach (Transform go in allCharacter)
        {
            go.gameObject.SetActive(false);
        }

        character = allCharacter.GetChild(UIController.characterId);
        character.gameObject.SetActive(true);
        int characterChildCount = character.childCount;
        character.GetChild(characterChildCount - 2).gameObject.SetActive(false);
        character.GetChild(characterChildCount - 1).gameObject.SetActive(true);
    }

    private void DefaultLevel4Properties()
    {
        foreach (Transform go in allCharacter)
        {
            go.gameObject.SetActive(false);
        }

        character = allCharacter.GetChild(UIController.characterId);
        character.gameObject.SetActive(true);
        int characterChildCount = character.childCount;
        character.GetChild(characterChildCount - 2).gameObject.SetActive(false);
        character.GetChild(characterChildCount - 1).gameObject.SetActive(false);

        trayBase.SetActive(true);
    }


    /////////////////////////////////////////////////////////////////
    /// UPDATE COLOR OF TOOLS AND ENABLE/DISABLE COLLIDERS 
    /////////////////////////////////////////////////////////////////
    public void DisableEnableTool(Transform obj, bool active)
    {
        // Inactive tools are tinted opaque dark gray (23, 23, 23) and active ones white, which
        // leaves the sprite's colors unchanged; the color read first is always overwritten.
        Color32 newColor;

        if (obj.GetComponent<SpriteRenderer>())
        {
            newColor = obj.GetComponent<SpriteRenderer>().color;
            if (!active)
            {
                newColor = new Color32(23, 23, 23, 255);
            }

            else
            {
                newColor = new Color32(255, 255, 255, 255);
            }

            obj.GetComponent<SpriteRenderer>().color = newColor;
        }

        if (obj.GetComponent<BoxCollider2D>())
        {
            obj.GetComponent<BoxCollider2D>().enabled = active;
        }

        // Only direct children are updated, not deeper descendants.
        for (int i = 0; i < obj.childCount; i++)
        {
            Transform go = obj.GetChild(i);

            if (go.GetComponent<SpriteRenderer>())
            {
                newColor = go.GetComponent<SpriteRenderer>().color;
                if (!active)
                {
                    newColor = new Color32(23, 23, 23, 255);
                }

                else
                {
                    newColor = new Color32(255, 255, 255, 255);
                }

                go.GetComponent<SpriteRenderer>().color = newColor;
            }

            if (go.GetComponent<BoxCollider2D>())
            {
                go.GetComponent<BoxCollider2D>().enabled = active;
            }
        }

    }
}
