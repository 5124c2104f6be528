/*
 * Runs a drag-and-tap medical procedure game as a fixed sequence of steps tracked in
 * currentSelectedTool. OnEnable resets every tool under tools and starts at Tool.Band. Update
 * turns mouse input into either dragging a tool, which returns to its default position on release,
 * or a tap that advances the step. ChangeTool moves currentSelectedTool to the next Tool value and
 * enables the objects that step needs. SetHandPosition then shows a hint hand for that step, and
 * DisableAllTool and BackButtonClicked swap between this panel and the joystick view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MoveToolForLevel3 : MonoBehaviour
{
    /// <summary>
    /// toolSelected is true only while a tool is being dragged. startLerp is true while the
    /// released tool glides back, and a new mouse-down is ignored during that time.
    /// </summary>
    public bool toolSelected, startLerp;
    public GameObject selectedObject;
    /// <summary>
    /// Kept in world space with z forced to 0, so it can be compared directly with tool positions.
    /// </summary>
    Vector3 touchPosition;
    Vector3 defaultPosition;
    /// <summary>
    /// Distance from the tool's default position to the first touch point. Subtracting it while
    /// dragging keeps the tool's grab point under the finger.
    /// </summary>
    Vector3 offset;

    /// <summary>
    /// The current step. ChangeTool increments it, so the order of steps is the declaration order
    /// of Tool.
    /// </summary>
    public Tool currentSelectedTool;

    public Sprite[] bandSprite, salineCanelSprite, testTubeSprite;
    /// <summary>
    /// Both lists are indexed by characterId, so each needs one entry per selectable character.
    /// </summary>
    public List<Vector3> colliderPositionForHand, colliderPositionForBand;
    public Transform handCollider;
    public GameObject vein;
    public Transform tools;
    public Transform salineCanelCollider;
    public Transform microscope;
    public Sprite[] tutorialImage;
    public GameObject hand;
    /// <summary>
    /// Static handle set in Awake. Only the most recently awakened instance is reachable through
    /// it.
    /// </summary>
    public static MoveToolForLevel3 instance;
    private int characterId;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Z offset between the camera and the microscope, used as the viewport depth so the
        // computed borders lie on the microscope's plane.
        float distance = (microscope.transform.position - Camera.main.transform.position).z;
        float leftBorder = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, distance)).x;
        float rightBorder = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, distance)).x;
        Vector3 position = microscope.transform.position;
        // Only x is clamped, to the camera's visible left and right edges at that depth. The y and
        // z values are kept.
        position.x = Mathf.Clamp(microscope.transform.position.x, leftBorder, rightBorder);
        microscope.transform.position = position;
    }

    /// <summary>
    /// Runs each time the panel is enabled, so a replay always starts again from the Band step.
    /// </summary>
    void OnEnable()
    {
        currentSelectedTool = Tool.Band;
        characterId = UIController.characterId;
        // Moves the hand collider to where the band goes on the current character.
        handCollider.position = colliderPositionForBand[characterId];

        // Turns every tool off as usable first, then turns only child 0 back on below. Only the
        // first tool can be used at the start.
        GameController.instance.DisableEnableTool(tools, false);
        for(int i = 0; i < 3; i++)
        {
            tools.GetChild(i).gameObject.SetActive(true);
            // A zero default position means none was recorded. In that case the tool stays where
            // it is instead of being sent to the origin.
            if(tools.GetChild(i).GetComponent<SetPosition>().defaultPosition != Vector3.zero)
            {
                tools.GetChild(i).position = tools.GetChild(i).GetComponent<SetPosition>().defaultPosition;
                tools.GetChild(i).eulerAngles = tools.GetChild(i).GetComponent<SetPosition>().defaultRotation;
            }
        }
        GameController.instance.DisableEnableTool(tools.GetChild(0), true);

        // Resets each tool by name: the band gets its first sprite, the saline children are
        // hidden, and later-step tools are deactivated until ChangeTool brings them in.
        foreach (Transform child in tools)
        {
            child.GetComponent<SpriteRenderer>().enabled = true;
            if(child.name == "Band")
            {
                child.GetComponent<SpriteRenderer>().sprite = bandSprite[0];
            }
            else if(child.name == "Saline Canel")
            {
                child.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                child.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                child.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                // Restores the first saline child's scale to one so a new run starts from the
                // unscaled size.
                child.GetChild(0).GetChild(0).localScale = Vector3.one;
            }
            else if (child.name == "TestTube" || child.name == "Ear Bud" || child.name == "Blood")
            {
                child.gameObject.SetActive(false);
            }
        }

        microscope.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        vein.SetActive(false);

        // Starts the hint hand for the Band step.
        StartCoroutine(SetHandPosition());
    }

    void Update()
    {
        //starting touch of saline, cotton and clip
        if (Input.GetMouseButtonDown(0) && !startLerp)
        {
            // Collects every 2D collider under the pointer, not just the nearest one. A later hit
            // in the array overwrites selectedObject from an earlier one.
            RaycastHit2D[] hit = Physics2D.GetRayIntersectionAll(Camera.main.ScreenPointToRay((Input.mousePosition)));
            if (hit != null)
            {
                for (int i = 0; i < hit.Length; i++)
                {
                    if (hit[i].collider.tag.Contains("tool"))
                    {
                        // In drag steps a touched tool starts a drag. The listed tap steps are
                        // left to the branch below or to the tap-on-hand check.
                        if (currentSelectedTool != Tool.TapOnHand && currentSelectedTool != Tool.TapOnBand && currentSelectedTool != Tool.RemoveTestTube && currentSelectedTool != Tool.RemoveBand)
                        {
                            toolSelected = true;
                            selectedObject = hit[i].collider.gameObject;
                            // The return target is the recorded default position, not the position
                            // the tool had when it was grabbed.
                            defaultPosition = selectedObject.GetComponent<SetPosition>().defaultPosition;
                            touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                            touchPosition.z = 0;
                            offset = touchPosition - defaultPosition;
                        }
                        else if (currentSelectedTool == Tool.TapOnBand || currentSelectedTool == Tool.RemoveBand || currentSelectedTool == Tool.RemoveSalineCanel)
                        {
                            selectedObject = hit[i].collider.gameObject;
                            ChangeToolSpriteOnMouseDown();
                        }
                    }
                }
            }
            // Runs once after the loop, so a drag applies the pressed-sprite change for the last
            // selected hit.
            if (toolSelected)
            {
                ChangeToolSpriteOnMouseDown();
            }
        }

        //Dragging tool
        if (Input.GetMouseButton(0) && toolSelected && selectedObject)
        {
            // Moves the tool each frame while the button is held. Subtracting offset stops the
            // tool from jumping so its pivot sits on the cursor.
            touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            touchPosition.z = 0;
            touchPosition -= offset;
            selectedObject.transform.position = touchPosition;
        }

        //Tap on hand
        if (Input.GetMouseButtonUp(0) && currentSelectedTool == Tool.TapOnHand)
        {
            // The hand step is finished by releasing over the object named "Hand Collider". That
            // runs the TapOnHand case, which shows the vein and advances the step.
            RaycastHit2D[] hit = Physics2D.GetRayIntersectionAll(Camera.main.ScreenPointToRay((Input.mousePosition)));
            for (int i = 0; i < hit.Length; i++)
            {
                if (hit[i].collider.name == "Hand Collider")
                {
                    selectedObject = hit[i].collider.gameObject;
                    ChangeToolSpriteOnMouseDown();
                }
            }
        }

        //Ending touch of tool
        if (Input.GetMouseButtonUp(0) && selectedObject != null && toolSelected)
        {
            // Restores the idle sprite and sorting order, then hands the object over to the return
            // lerp below.
            ChangeToolSpriteOnMouseUp();
            toolSelected = false;
            startLerp = true;
        }

        if (Input.GetMouseButtonUp(0))
        {
            // Any release hides the tutorial image that a mouse-down may have shown.
            UIController.instance.tutorial.gameObject.SetActive(false);
        }

        //Lerping tool to start position
        if (startLerp && selectedObject != null)
        {
            // Covers 5 × deltaTime of the remaining distance each frame, so the motion slows as it
            // nears the target. At 60 fps that is about 8% per frame.
            selectedObject.transform.position = Vector3.Lerp(selectedObject.transform.position, defaultPosition, 5 * Time.deltaTime);
            if (V3Equal(selectedObject.transform.position, defaultPosition))
            {
                startLerp = false;
            }
        }
    }

    private bool V3Equal(Vector3 a, Vector3 b)
    {
        // The threshold is on squared distance, so the lerp counts as finished within about 0.032
        // units. The position is left there and not snapped exactly onto the target.
        return Vector3.SqrMagnitude(a - b) < 0.001f;
    }

    /// <summary>
    /// Applies the pressed look for the current step. For tap steps it also advances the sequence
    /// through ChangeTool.
    /// </summary>
    void ChangeToolSpriteOnMouseDown()
    {
        if(selectedObject != null && selectedObject.GetComponent<SpriteRenderer>())
        {
            // Sorting order 7 draws the held tool above the others. ChangeToolSpriteOnMouseUp puts
            // it back to 5.
            selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 7;
        }
        SpriteRenderer SR = selectedObject.GetComponent<SpriteRenderer>();
        Image tutorialHolder = UIController.instance.tutorial.GetComponent<Image>();
        switch (currentSelectedTool)
        {
            case Tool.Band:
                SR.sprite = bandSprite[1];
                UIController.instance.tutorial.gameObject.SetActive(true);
                tutorialHolder.sprite = tutorialImage[0];
                break;

            // A tap on the band swaps it to its third sprite and ends the step straight away.
            case Tool.TapOnBand:
                SR.sprite = bandSprite[2];
                ChangeTool();
                break;

            // Shows the vein at this character's hand position before advancing.
            case Tool.TapOnHand:
                vein.SetActive(true);
                vein.transform.position = colliderPositionForHand[characterId];
                ChangeTool();
                break;

            case Tool.Cotton:
                UIController.instance.tutorial.gameObject.SetActive(true);
                tutorialHolder.sprite = tutorialImage[1];
                break;

            // While dragging, the saline tool's own sprite is hidden and its first child with two
            // sub-sprites is shown in its place. The mouse-up case reverses this.
            case Tool.SalineCanel:
                SR.enabled = false;
                selectedObject.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                selectedObject.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                selectedObject.transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                selectedObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = salineCanelSprite[0];
                UIController.instance.tutorial.gameObject.SetActive(true);
                tutorialHolder.sprite = tutorialImage[2];
                break;

            case Tool.AttachTestTube:
                SR.sprite = testTubeSprite[1];
                UIController.instance.tutorial.gameObject.SetActive(true);
                tutorialHolder.sprite = tutorialImage[3];
                break;

            // The band returns to sprite 1, then is deactivated 0.2 seconds later by DisableTool.
            // The saline tool's collider is enabled so it can be taken next.
            case Tool.RemoveBand:
                SR.sprite = bandSprite[1];
                ChangeTool();
                StartCoroutine(DisableTool("Band"));

                tools.FindChild("Saline Canel").GetComponent<BoxCollider2D>().enabled = true;
                break;

            case Tool.RemoveSalineCanel:
                ChangeTool();
                StartCoroutine(DisableTool("Saline Canel"));
                break;

            case Tool.EarBud:
                UIController.instance.tutorial.gameObject.SetActive(true);
                tutorialHolder.sprite = tutorialImage[4];
                break;
            case Tool.blood:
                UIController.instance.tutorial.gameObject.SetActive(true);
                tutorialHolder.sprite = tutorialImage[5];
                break;
        }
    }

    /// <summary>
    /// Mirror of the mouse-down handler for drag steps only. Tap steps have no release state to
    /// restore.
    /// </summary>
    void ChangeToolSpriteOnMouseUp()
    {
        SpriteRenderer SR = selectedObject.GetComponent<SpriteRenderer>();
        if (selectedObject != null && selectedObject.GetComponent<SpriteRenderer>())
        {
            selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 5;
        }

        switch (currentSelectedTool)
        {
            case Tool.Band:
                SR.sprite = bandSprite[0];
                break;

            case Tool.Cotton:
                break;

            case Tool.SalineCanel:
                SR.enabled = true;
                selectedObject.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                selectedObject.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                selectedObject.transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                break;

            case Tool.AttachTestTube:
                SR.sprite = testTubeSprite[0];
                break;
        }
    }

    /// <summary>
    /// Hides the hint hand, moves to the next Tool value and prepares the objects for that step. It
    /// then restarts the hint after SetHandPosition's delay.
    /// </summary>
    public void ChangeTool()
    {
        hand.SetActive(false);
        currentSelectedTool++;
        switch (currentSelectedTool)
        {
            case Tool.TapOnHand:
                handCollider.position = colliderPositionForHand[characterId];
                tools.FindChild("Band").GetComponent<BoxCollider2D>().enabled = false;
                break;

            case Tool.Cotton:
                // The step setups address tools by child index, so the order of children under
                // tools must match these indices.
                Transform cotton = tools.GetChild(1);
                GameController.instance.DisableEnableTool(cotton, true);
                cotton.GetComponent<BoxCollider2D>().enabled = true;
                break;

            case Tool.SalineCanel:
                GameController.instance.DisableEnableTool(tools.GetChild(1), false);
                GameController.instance.DisableEnableTool(tools.GetChild(2),true);
                // Sets the sorting order of the needle sprites under the saline tool's first child
                // to 5.
                tools.GetChild(2).GetChild(0).FindChild("needle1").GetComponent<SpriteRenderer>().sortingOrder = 5;
                tools.GetChild(2).GetChild(0).FindChild("needle2").GetComponent<SpriteRenderer>().sortingOrder = 5;
                break;

            case Tool.AttachTestTube:
                GameController.instance.DisableEnableTool(tools.GetChild(3), true);
                EnableTestTube();
                break;

            // Changes the saline collider's sprite and the test tube's sprite, and enables the
            // test tube's collider.
            case Tool.RemoveTestTube:
                salineCanelCollider.GetComponent<SpriteRenderer>().sprite = salineCanelSprite[1];
                tools.FindChild("TestTube").GetComponent<SpriteRenderer>().sprite = testTubeSprite[2];
                tools.FindChild("TestTube").GetComponent<BoxCollider2D>().enabled = true;
                break;

            case Tool.RemoveBand:
                tools.FindChild("Band").GetComponent<BoxCollider2D>().enabled = true;
                tools.FindChild("TestTube").gameObject.SetActive(false);
                break;

            case Tool.EarBud:
                Transform earBud = tools.GetChild(4);
                GameController.instance.DisableEnableTool(earBud, true);
                earBud.GetComponent<BoxCollider2D>().enabled = true;
                // The saline tool is deactivated here as the ear-bud step begins.
                tools.FindChild("Saline Canel").gameObject.SetActive(false);
                break;
            case Tool.blood:
                GameController.instance.DisableEnableTool(tools.GetChild(5),true);
                EnableBlood();
                break;
        }
        // The hint coroutine reads currentSelectedTool after its delay. A step change made during
        // that wait is the one it shows.
        StartCoroutine(SetHandPosition());
    }

    /// <summary>
    /// Hides the cotton, shows the test tube and ear bud, and resets only the test tube to its
    /// recorded pose and first sprite.
    /// </summary>
    void EnableTestTube()
    {
        foreach (Transform child in tools)
        {
            if(child.name == "Cotton")
            {
                child.gameObject.SetActive(false);
            }
            if(child.name == "TestTube" || child.name == "Ear Bud")
            {
                child.gameObject.SetActive(true);
            }
            if (child.name == "TestTube")
            {
                if (child.GetComponent<SetPosition>().defaultPosition != Vector3.zero)
                {
                    child.position = child.GetComponent<SetPosition>().defaultPosition;
                    child.eulerAngles = child.GetComponent<SetPosition>().defaultRotation;
                }
                child.GetComponent<SpriteRenderer>().sprite = testTubeSprite[0];
            }
        }
    }
    /// <summary>
    /// Hides the ear bud and shows the blood tool. Like OnEnable, it restores the recorded pose
    /// only when that pose is not zero.
    /// </summary>
    void EnableBlood()
    {
        foreach (Transform child in tools)
        {
            if (child.name == "Ear Bud")
            {
                child.gameObject.SetActive(false);
            }
            if (child.name == "Blood")
            {
                child.gameObject.SetActive(true);
                if (child.GetComponent<SetPosition>().defaultPosition != Vector3.zero)
                {
                    child.position = child.GetComponent<SetPosition>().defaultPosition;
                    child.eulerAngles = child.GetComponent<SetPosition>().defaultRotation;
                }
            }
        }
    }

    public IEnumerator DisableAllTool()
    {
        // A zero-second wait still delays the rest until a later frame.
        yield return new WaitForSeconds(0f);
        selectedObject.SetActive(false);
        UIController.instance.tutorial.gameObject.SetActive(false);
        toolSelected = false;
        foreach (Transform child in tools)
        {
            child.gameObject.SetActive(false);
        }
        // Child 0 of this object is hidden and child 1 is shown. BackButtonClicked swaps them
        // back.
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(true);
        // Every character under allCharacter is hidden while the joystick view is active.
        foreach (Transform child in GameController.instance.allCharacter)
        {
            child.gameObject.SetActive(false);
        }

        GameController.instance.joystick.SetActive(true);
        GameController.instance.backButton.SetActive(true);

    }

    /// <summary>
    /// Reverses DisableAllTool's view swap, shows the character with its smiling face and starts
    /// the task-completed sequence.
    /// </summary>
    public void BackButtonClicked()
    {
        UIController.instance.tutorial.gameObject.SetActive(false);
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(1).gameObject.SetActive(false);
        GameController.instance.joystick.SetActive(false);
        GameController.instance.backButton.SetActive(false);

        GameController.instance.character.gameObject.SetActive(true);
        GameController.instance.character.GetComponent<CharacterAnimation>().SmilyFace();

        StartCoroutine(UIController.instance.TaskCompleted());
    }

    /// <summary>
    /// Deactivates every direct child of tools with exactly this name after a 0.2-second delay. The
    /// sprite change made in the same call stays visible for that delay.
    /// </summary>
    IEnumerator DisableTool(string name)
    {
        yield return new WaitForSeconds(0.2f);
        foreach (Transform child in tools)
        {
            if(child.name == name)
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// After half a second, places the hint hand for the current step. Tap steps use a rotation
    /// animation at a fixed point, and drag steps lerp from the tool toward its target. Steps with
    /// no case leave both points at zero.
    /// </summary>
    public IEnumerator SetHandPosition()
    {
        yield return new WaitForSeconds(0.5f);
        Vector3 startPos = Vector3.zero;
        Vector3 targetPos = Vector3.zero;
        switch (currentSelectedTool)
        {
            case Tool.Band:
                startPos = FindChild("Band").position;
                targetPos = handCollider.transform.position - new Vector3(0.05f, 0.5f, 0);
                break;

            case Tool.TapOnBand:
                startPos = FindChild("Band").position;
                break;

            case Tool.Cotton:
                startPos = FindChild("Cotton").position;
                targetPos = handCollider.transform.position + new Vector3(0.3f, -0.4f, 0);
                break;

            case Tool.SalineCanel:
                startPos = FindChild("Saline Canel").position;
                targetPos = handCollider.transform.position + new Vector3(0.3f, -0.4f, 0);
                break;

            case Tool.AttachTestTube:
                startPos = FindChild("TestTube").position;
                // Aims the hint just below the second child of the saline tool.
                targetPos = FindChild("Saline Canel").GetChild(1).transform.position + new Vector3(0, -0.5f, 0);
                break;

            case Tool.RemoveTestTube:
                startPos = FindChild("TestTube").position;
                break;

            case Tool.RemoveBand:
                startPos = FindChild("Band").position;
                targetPos = handCollider.transform.position;
                break;

            case Tool.RemoveSalineCanel:
                startPos = FindChild("Saline Canel").position;
                targetPos = handCollider.transform.position;
                break;

            case Tool.EarBud:
                startPos = FindChild("Ear Bud").position;
                targetPos = handCollider.transform.position;
                break;
            case Tool.blood:
                startPos = FindChild("Blood").position;
                // The two-argument Vector3 sets z to 0, so the offset only shifts x and y.
                targetPos = microscope.transform.GetChild(0).position - new Vector3(0.2f, 0.5f);
                break;
        }

        // The hand is hidden only for Tool.None.
        if(currentSelectedTool != Tool.None)
        {
            hand.SetActive(true);
        }
        else
        {
            hand.SetActive(false);
        }

        // Tap steps stop any running lerp and play the rotation at the tool itself, since there is
        // nothing to drag.
        if (currentSelectedTool == Tool.TapOnBand || currentSelectedTool == Tool.RemoveBand || currentSelectedTool == Tool.RemoveSalineCanel || currentSelectedTool == Tool.RemoveTestTube)
        {
            hand.GetComponent<LerpHand>().startLerp = false;
            StartCoroutine(hand.GetComponent<LerpHand>().RotateHand());
            hand.transform.position = startPos;
        }
        else if (currentSelectedTool == Tool.TapOnHand)
        {
            hand.GetComponent<LerpHand>().startLerp = false;
            StartCoroutine(hand.GetComponent<LerpHand>().RotateHand());
            // For the hand tap, the hint sits 0.1 units right of and 0.6 below the hand collider.
            hand.transform.position = handCollider.transform.position + new Vector3(0.1f, -0.6f, 0);
        }
        else
        {
            // Drag steps stop any rotation and snap the hand to the tool. LerpHand then moves it
            // toward targetPos.
            hand.GetComponent<LerpHand>().StopRotation();
            hand.GetComponent<LerpHand>().startPosition = hand.transform.position = startPos;
            hand.GetComponent<LerpHand>().targetPosition = targetPos;
            hand.GetComponent<LerpHand>().startLerp = true;
        }
    }

    /// <summary>
    /// Searches only the direct children of tools and returns the first one with this exact name.
    /// </summary>
    Transform FindChild(string name)
    {
        foreach(Transform child in tools)
        {
            if(child.name == name)
            {
                return child;
            }
        }
        // Returned when no direct child has this name. Callers in SetHandPosition read position
        // from the result without checking for null.
        return null;
    }
}
