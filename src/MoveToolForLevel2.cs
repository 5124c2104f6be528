/*
 * Runs a level as an ordered sequence of phases held in currentSelectedTool. OnEnable resets every
 * tool and the scene to the first phase. Update lets the player drag the tool in play and eases it
 * back to its rest position on release. ChangeTool advances the phase by one enum step and brings
 * the next tool into play. The public coroutines and methods move the injection, ampule or syringe
 * into place and then advance the phase, show the arrow or play feedback. SetHandPosition and
 * SetArrowPosition read the current phase to aim the hint hand and the arrow, and tools are found
 * by exact child name under tools.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MoveToolForLevel2 : MonoBehaviour {

    [SerializeField]
    public bool toolSelected, startLerp, isCollisionDetected;
    public GameObject selectedObject;
    /// <summary>
    /// defaultPosition is the rest position of the grabbed tool, read from its SetPosition. offset
    /// is the pointer's distance from that rest point at grab time, so a drag keeps the grab point
    /// under the pointer instead of snapping the tool's pivot to it.
    /// </summary>
    private Vector3 touchPosition, defaultPosition, offset;
    [SerializeField]
    public ToolLevel2 currentSelectedTool;

    public Transform tools, clock, salineStand, handCollider;
    public GameObject injection, ampule, vein, hand, arrow,spirit;
    private Transform character;
    /// <summary>
    /// Index use: salineStandSprite 0 on enable and 1 after ChangeSalineStand; bandAidSprite 0 at
    /// rest and 1 while held; tutorialImageForMouth 0 to 5 for Injection, Saline, AttachInjection,
    /// Cotton, Syringe and BandAid, so it needs at least six entries.
    /// </summary>
    public Sprite[] salineStandSprite,bandAidSprite, tutorialImageForMouth;

    public static MoveToolForLevel2 instance;
    void Awake()
    {
        // Each Awake overwrites the static, so with several instances the last one awakened wins.
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        // Boundary for saline stand
        float dist = (salineStand.transform.position - Camera.main.transform.position).z;
        // dist is the stand's depth in front of the camera. Viewport x 0 and 1 at that depth give
        // the world x of the left and right screen edges, so the stand's x is clamped on screen
        // while y and z are kept.
        float leftBorder = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, dist)).x;
        float rightBorder = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, dist)).x;
        Vector3 tempPos = salineStand.transform.position;
        tempPos.x = Mathf.Clamp(salineStand.transform.position.x, leftBorder, rightBorder);
        salineStand.transform.position = tempPos;
    }

    void OnEnable()
    {
        // Resets to the first phase. This runs every time the object is enabled, so replaying the
        // level starts from a clean state.
        currentSelectedTool = ToolLevel2.Injection;
        isCollisionDetected = false;

        // Behaviour for all tools
        foreach (Transform tool in tools)
        {
            tool.GetComponent<SpriteRenderer>().enabled = true;
            // Every tool's sprite and first-child collider are turned back on before the rules
            // below hide or disable what is not yet in play.
            tool.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;

            if(tool.name == "Saline")
            {
                tool.GetChild(0).gameObject.SetActive(false);
            }
            else if(tool.name == "BandAid")
            {
                tool.GetComponent<SpriteRenderer>().sprite = bandAidSprite[0];
            }
            
        }
        // All tools are disabled, then only the first child of tools is re-enabled along with its
        // collider. Its piston collider stays off until ChangeTool reaches AttachInjection or
        // LerpAmpule finishes.
        GameController.instance.DisableEnableTool(tools, false);
        tools.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
        GameController.instance.DisableEnableTool(tools.GetChild(0), true);
       
        tools.GetChild(0).FindChild("piston").GetComponent<BoxCollider2D>().enabled = false;
        foreach (Transform tool in tools)
        {
            if (tool.name == "Injection" || tool.name == "Ampule" || tool.name == "Saline")
            {
                tool.gameObject.SetActive(true);
                // A zero defaultPosition is taken as not yet recorded, so in that case the tool
                // keeps its scene position.
                if(tool.GetComponent<SetPosition>().defaultPosition != Vector3.zero)
                {
                    tool.position = tool.GetComponent<SetPosition>().defaultPosition;
                    tool.eulerAngles = tool.GetComponent<SetPosition>().defaultRotation;
                }
            }
            else
            {
                // Every other tool stays hidden until its phase. Cotton's own collider is
                // re-enabled here so it can be grabbed when it reappears.
                tool.gameObject.SetActive(false);
                if (tool.name == "Cotton")
                {
                    tool.GetComponent<BoxCollider2D>().enabled = true;
                }
            }
        }

        injection.GetComponent<MoveInjection>().DefaultPositionForPull();
        vein.SetActive(false);
        spirit.SetActive(false);

        // SalineStand component behaviour
        salineStand.GetComponent<SpriteRenderer>().sprite = salineStandSprite[0];
        salineStand.GetChild(1).gameObject.SetActive(false);
        // The hint coroutine waits half a second before it reads the phase.
        StartCoroutine(SetHandPosition());

        // character is read only in LerpObjectUpward; it is the child of allCharacter at
        // UIController.characterId.
        character = GameController.instance.allCharacter.GetChild(UIController.characterId);
    }

    void Update()
    {
        // The Clock phase ends by itself when the Clock animation stops: the phase advances, the
        // clock hides and the task-completed routine starts. While sound is off, the clock's audio
        // is stopped every frame.
        if(currentSelectedTool == ToolLevel2.Clock)
        {
            if (!UIController.instance.isSoundOn && clock.GetComponent<AudioSource>().isPlaying)
            {
                clock.GetComponent<AudioSource>().Stop();
            }
            if(!clock.GetComponent<Animation>().IsPlaying("Clock"))
            {
                ChangeTool();
                clock.gameObject.SetActive(false);
                StartCoroutine(UIController.instance.TaskCompleted());
            }
        }

        // A new grab is ignored while a released tool is still easing home.
        if (Input.GetMouseButtonDown(0) && !startLerp)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // GetRayIntersectionAll returns every 2D collider under the pointer. The loop does not
            // stop at the first match, so if several tool colliders are hit, the last one in the
            // array becomes selectedObject.
            RaycastHit2D[] hit = Physics2D.GetRayIntersectionAll(ray);
            for(int i = 0; i < hit.Length; i++)
            {
                if(hit[i].collider.tag.Contains("tool"))
                {
                    // In TapOnHand no tool can be picked up, and only a tap on the object named
                    // Hand Collider counts. That tap shows the vein and advances the phase without
                    // setting toolSelected, so nothing is dragged.
                    if(currentSelectedTool != ToolLevel2.TapOnHand)
                    {
                        toolSelected = true;
                        selectedObject = hit[i].collider.gameObject;
                        defaultPosition = selectedObject.GetComponent<SetPosition>().defaultPosition;
                        touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                        touchPosition.z = 0;
                        // The offset is measured from the rest position rather than the current
                        // one. This works because grabs are refused until the object is back at
                        // rest.
                        offset = touchPosition - defaultPosition;
                    }
                }
                else if (hit[i].collider.name == "Hand Collider")
                {
                    if (currentSelectedTool == ToolLevel2.TapOnHand)
                    {
                        selectedObject = hit[i].collider.gameObject;
                        ChangeToolSpriteOnMouseDown();
                    }
                }
            }
            if (toolSelected)
            {
                ChangeToolSpriteOnMouseDown();
            }
        }

        if(Input.GetMouseButton(0) && toolSelected && selectedObject != null)
        {
            touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            touchPosition.z = 0;
            touchPosition -= offset; // Add offset if you will pick tool from another location
            // Syringe and Saline drags keep x free but clamp y to fixed world ranges. For example,
            // a pointer at y 0 (after offset) puts the syringe at y -2.7, and a pointer at y 3
            // puts the saline at y 1.55.
            if (currentSelectedTool == ToolLevel2.Syringe)
            {
                // clamp y position for needle collider
                selectedObject.transform.position = new Vector3(touchPosition.x,Mathf.Clamp(touchPosition.y, -7f, -2.7f),touchPosition.z);
            }
            else if (currentSelectedTool == ToolLevel2.Saline)
            {
                // clamp y position for saline collider
                selectedObject.transform.position = new Vector3(touchPosition.x,Mathf.Clamp(touchPosition.y,-4.5f,1.55f),touchPosition.z);
            }
            else
            {
                    selectedObject.transform.position = touchPosition;
            }
        }
        // Releasing undoes the mouse-down visuals and starts the return; startLerp keeps
        // selectedObject set until the tool arrives.
        if(Input.GetMouseButtonUp(0) && selectedObject != null && toolSelected)
        {
            ChangeToolSpriteOnMouseUp();
            toolSelected = false;
            startLerp = true;
        }

        if (Input.GetMouseButtonUp(0))
        {
            // Any release hides the tutorial image shown on mouse-down, even when nothing was
            // held.
            UIController.instance.tutorial.gameObject.SetActive(false);
        }
        
        if (startLerp && selectedObject != null)
        {
            // Each frame the tool covers 5 × deltaTime of the remaining distance, about 8% per
            // frame at 60 fps. It slows as it nears the rest point and never lands exactly, so
            // V3Equal ends the return once the tool is within about 0.03 units and frees
            // selectedObject.
            selectedObject.transform.position = Vector3.Lerp(selectedObject.transform.position, defaultPosition, 5f * Time.deltaTime);
            if(V3Equal(selectedObject.transform.position,defaultPosition))
            {
                startLerp = false;
                selectedObject = null;
            }
           
        }
    }

    private bool V3Equal(Vector3 a, Vector3 b)
    {
        // Compares the squared distance to 0.001, which means a distance under about 0.0316. This
        // avoids a square root and tolerates float drift.
        return Vector3.SqrMagnitude(a - b) < 0.001;
    }

    void ChangeToolSpriteOnMouseDown()
    {
        // SortOrderingLayer selectedObject to top
        if (selectedObject != null && selectedObject.GetComponent<SpriteRenderer>())
        {
            // Sorting order 7 draws the held tool above the others; ChangeToolSpriteOnMouseUp puts
            // it back to 5.
            selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 7;
        }

        // sr is taken without a null test, so the Saline and BandAid cases need a SpriteRenderer
        // on the held object.
        SpriteRenderer sr = selectedObject.GetComponent<SpriteRenderer>();
        Image tutorialImage = UIController.instance.tutorial.GetComponent<Image>();
        switch (currentSelectedTool)
        {
            case ToolLevel2.Injection:
                selectedObject.GetComponent<MoveInjection>().ChangeSpriteOrder("down");
                UIController.instance.tutorial.gameObject.SetActive(true);
                tutorialImage.sprite = tutorialImageForMouth[0];
                break;

            case ToolLevel2.Saline:
                // While the saline is held, its own sprite is swapped for its first child.
                sr.enabled = false;
                selectedObject.transform.GetChild(0).gameObject.SetActive(true);
                UIController.instance.tutorial.gameObject.SetActive(true);
                tutorialImage.sprite = tutorialImageForMouth[1];
                break;

            case ToolLevel2.AttachInjection:
                selectedObject.transform.eulerAngles = Vector3.zero;
                UIController.instance.tutorial.gameObject.SetActive(true);
                tutorialImage.sprite = tutorialImageForMouth[2];
                break;

            case ToolLevel2.TapOnHand:
                // The tap phase has no drag, so showing the vein and advancing happen on the tap
                // itself.
                vein.SetActive(true);
                ChangeTool();
                break;

            case ToolLevel2.Cotton:
                UIController.instance.tutorial.gameObject.SetActive(true);
                tutorialImage.sprite = tutorialImageForMouth[3];
                // Tilts the cotton to 101 degrees while it is held; mouse-up sets it back to zero
                // rotation.
                selectedObject.transform.eulerAngles = new Vector3(0, 0, 101);
                break;

            case ToolLevel2.Syringe:
                UIController.instance.tutorial.gameObject.SetActive(true);
                tutorialImage.sprite = tutorialImageForMouth[4];
                break;

            case ToolLevel2.BandAid:
                UIController.instance.tutorial.gameObject.SetActive(true);
                tutorialImage.sprite = tutorialImageForMouth[5];
                sr.sprite = bandAidSprite[1];
                break;
        }
    }

    /// <summary>
    /// The case is chosen by the current phase, so if the phase advanced during the drag, the undo
    /// for the new phase runs instead.
    /// </summary>
    void ChangeToolSpriteOnMouseUp()
    {

        // This is read before the null test below, so selectedObject must already be set.
        SpriteRenderer sr = selectedObject.GetComponent<SpriteRenderer>();
        // SortOrderingLayer selectedObject to default
        if (selectedObject != null && selectedObject.GetComponent<SpriteRenderer>())
        {
            selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 5;
        }

        switch (currentSelectedTool)
        {
            case ToolLevel2.Injection:
                selectedObject.GetComponent<MoveInjection>().ChangeSpriteOrder("up");
                break;

            case ToolLevel2.AttachInjection:
                // The injection, held at zero rotation in AttachInjection, gets its SetPosition
                // rotation back on release.
                selectedObject.transform.eulerAngles = selectedObject.GetComponent<SetPosition>().defaultRotation;
                break;

            case ToolLevel2.Saline:
                sr.enabled = true;
                selectedObject.transform.GetChild(0).gameObject.SetActive(false);
                break;

            case ToolLevel2.Cotton:
                selectedObject.transform.eulerAngles = Vector3.zero;
                break;

            case ToolLevel2.BandAid:
                sr.sprite = bandAidSprite[0];
                break;
        }
    }


    /// <summary>
    /// Moves to the next ToolLevel2 value in declaration order, so the enum's order is the level's
    /// step order.
    /// </summary>
    public void ChangeTool()
    {
        hand.SetActive(false);
        // Enum arithmetic has no bounds check. Stepping past the last value gives a number with no
        // named case, which falls through every switch here.
        currentSelectedTool += 1;

        // Only phases that bring a new tool or collider into play have a case; the others just
        // change the phase.
        switch (currentSelectedTool)
        {
            case ToolLevel2.AttachAmpule:
                injection.GetComponent<MoveInjection>().ChangeSpriteOrder("up");
                GameController.instance.DisableEnableTool(FindChild("Ampule"), true);
                break;

            case ToolLevel2.Saline:
                GameController.instance.DisableEnableTool(FindChild("Saline"), true);
                // The ampule is disabled once the saline phase starts.
                GameController.instance.DisableEnableTool(FindChild("Ampule"), false);
                break;

            case ToolLevel2.AttachInjection:
                injection.transform.FindChild("piston").GetComponent<BoxCollider2D>().enabled = true;
                break;

            case ToolLevel2.TapOnHand:
                isCollisionDetected = false;
                break;

            case ToolLevel2.Cotton:
                GameController.instance.DisableEnableTool(FindChild("Cotton"), true);
                break;

            case ToolLevel2.Syringe:
                var syringe = FindChild("Syringe");
                GameController.instance.DisableEnableTool(syringe, true);
                // The needles go to sorting order 5 here; LerpObjectUpward later drops them to 2.
                syringe.FindChild("needle1").GetComponent<SpriteRenderer>().sortingOrder = 5;
                syringe.FindChild("needle2").GetComponent<SpriteRenderer>().sortingOrder = 5;
                break;

            case ToolLevel2.BandAid:
                GameController.instance.DisableEnableTool(FindChild("BandAid"), true);
                break;
        }
        // Every phase change restarts the hint. SetHandPosition reads the phase after its delay,
        // so overlapping calls within half a second all aim at the latest phase.
        StartCoroutine(SetHandPosition());
    }


    /// <summary>
    /// Moves the ampule above and to the right of the injection while turning it to 158 degrees. It
    /// then brings the injection up under the ampule, enables the piston and shows the arrow.
    /// </summary>
    public IEnumerator LerpAmpule()
    {
        float t = 0;
        Vector3 end = injection.transform.position + (new Vector3(0.7f, 1.8f));
        while (!V3Equal(ampule.transform.localPosition, end))
        {
            // t grows by (0.55 − |0.5 − t|) × 3 × unscaled delta. At 60 fps that is about 0.0025
            // per frame at t 0 and 0.0275 at t 0.5, so the ease starts slow and speeds up. Past t
            // 1.05 the step turns negative, so t settles there, and Lerp clamps it to 1. Using
            // unscaled time keeps the move running while timeScale is zero.
            t += (-Mathf.Abs(0.5f - t) + 0.5f + 0.05f) * Time.unscaledDeltaTime * 3;

            // Each frame lerps from the current position rather than a fixed start, so the move
            // compounds and lands on end once t reaches 1.
            ampule.transform.position = Vector3.Lerp(ampule.transform.position, end, t);
            ampule.transform.eulerAngles = Vector3.Lerp(ampule.transform.eulerAngles, new Vector3(0, 0, 158), t);
            yield return 0;
        }
        // Snaps the angle, since the loop stops on position alone.
        ampule.transform.eulerAngles = new Vector3(0, 0, 158);

        // t is not reset, so the injection's move starts at the rate the ampule's move ended with.
        end = injection.transform.position + (new Vector3(0.15f, 0.4f));
        while (!V3Equal(injection.transform.localPosition, end))
        {
            t += (-Mathf.Abs(0.5f - t) + 0.5f + 0.05f) * Time.unscaledDeltaTime * 3;
            injection.transform.position = Vector3.Lerp(injection.transform.position, end, t);
            yield return 0;
        }
        injection.transform.FindChild("piston").GetComponent<BoxCollider2D>().enabled = true;
        hand.SetActive(false);
        SetArrowPosition();
        // The ampule goes back to the default sorting order of 5.
        ampule.GetComponent<SpriteRenderer>().sortingOrder = 5;
    }


    /// <summary>
    /// Eases the ampule back to its recorded rest position and zero rotation, using the same curve
    /// at ten times the rate, then advances the phase.
    /// </summary>
    public IEnumerator LerpAmpuleToDefaultPosition()
    {
        float t = 0;
        Vector3 end = ampule.GetComponent<SetPosition>().defaultPosition;
        while (!V3Equal(ampule.transform.localPosition, end))
        {
            t += (-Mathf.Abs(0.5f - t) + 0.5f + 0.05f) * Time.unscaledDeltaTime * 10;

            ampule.transform.position = Vector3.Lerp(ampule.transform.position, end, t);
            // Vector3.Lerp on Euler angles works per component, so z runs straight from its value
            // to 0 (for example 158 down to 0) without wrapping.
            ampule.transform.eulerAngles = Vector3.Lerp(ampule.transform.eulerAngles, new Vector3(0, 0, 0), t);
            yield return 0;
        }
        ChangeTool();
    }


    /// <summary>
    /// Eases the injection back to its rest position the same way, then plays HideTrayBase on the
    /// tray base. It does not change the phase.
    /// </summary>
    public IEnumerator LerpInjectionToDefaultPosition()
    {
        float t = 0;
        Vector3 end = injection.GetComponent<SetPosition>().defaultPosition;
        while (!V3Equal(injection.transform.localPosition, end))
        {
            t += (-Mathf.Abs(0.5f - t) + 0.5f + 0.05f) * Time.unscaledDeltaTime * 10;
            injection.transform.position = Vector3.Lerp(injection.transform.position, end, t);
            yield return 0;
        }
        GameController.instance.trayBase.GetComponent<Animation>().Play("HideTrayBase");
    }

    /// <summary>
    /// Swaps the stand sprite, turns on the stand's Collider child, hides the held object and
    /// enables the injection's collider before advancing. selectedObject must be set when this is
    /// called.
    /// </summary>
    public void ChangeSalineStand()
    {
        salineStand.GetComponent<SpriteRenderer>().sprite = salineStandSprite[1];
        salineStand.FindChild("Collider").gameObject.SetActive(true);
        selectedObject.SetActive(false);
        injection.GetComponent<BoxCollider2D>().enabled = true;

        ChangeTool();
    }

    /// <summary>
    /// Advances the phase, then hides all tools except Cotton, BandAid and Syringe, which are shown
    /// at their recorded positions and rotations.
    /// </summary>
    public void EnablePart2Tool()
    {
        ChangeTool();
        arrow.SetActive(false);
        selectedObject.SetActive(false);
        foreach (Transform tool in tools)
        {
            tool.gameObject.SetActive(false);
            if (tool.name == "Cotton" || tool.name == "BandAid" || tool.name =="Syringe")
            {
                tool.gameObject.SetActive(true);
                tool.position = tool.GetComponent<SetPosition>().defaultPosition;
                tool.eulerAngles = tool.GetComponent<SetPosition>().defaultRotation;

                if(tool.name == "Syringe")
                {
                    // Restores the needle that LerpObjectUpward shrinks to zero height.
                    tool.FindChild("needle1").localScale = Vector3.one;
                }
            }

        }
    }

    // Method to move injection & ampule towards saline/Hand
    public IEnumerator LerpObjectUpward(GameObject obj)
    {
        // WaitForSeconds(0) defers the rest of the routine to a later frame.
        yield return new WaitForSeconds(0f);
        Vector3 end = Vector3.zero;
        Transform needle = null, needle2 = null;
        // In the BandAid phase, obj starts just below and left of the vein and rises to it. In any
        // other phase, obj is lined up with the stand's first child (x plus 0.13) and rises 0.3
        // units.
        if (currentSelectedTool == ToolLevel2.BandAid)
        {
            obj.transform.localPosition = vein.transform.position + (new Vector3(-0.1f, -0.27f));
            end = vein.transform.position + (new Vector3(0f, -0.04f));
            needle = obj.transform.FindChild("needle1");
            needle2 = obj.transform.FindChild("needle2");
        }
        else
        {
            var pos = obj.transform.localPosition;
            pos.x = salineStand.transform.GetChild(0).transform.position.x + 0.13f;
            obj.transform.localPosition = pos;
            end = obj.transform.localPosition + (new Vector3(0, 0.3f));
        }
        float t = 0;
        while (!V3Equal(obj.transform.localPosition, end))
        {
            // Uses the same ease curve and rate as LerpAmpule.
            t += (-Mathf.Abs(0.5f - t) + 0.5f + 0.05f) * Time.unscaledDeltaTime * 3;
            obj.transform.position = Vector3.Lerp(obj.transform.position, end, t);
            if (currentSelectedTool == ToolLevel2.BandAid)
            {
                // needle1 shrinks in height toward zero along with the move, so it looks pushed
                // in.
                needle.localScale = Vector3.Lerp(needle.localScale, new Vector3(1, 0, 1), t);

            }
            yield return 0;
        }

        // Call this only in the PushInjection or BandAid phase: the else branch uses the needles,
        // which are looked up only for BandAid.
        if (currentSelectedTool == ToolLevel2.PushInjection)
        {
            isCollisionDetected = true;
            SetArrowPosition();
        }
        else
        {
            // Plays the sad face, moves both needles behind other sprites at order 2 and fixes
            // needle1 at zero height.
            character.GetComponent<CharacterAnimation>().SadyFace();
            needle.GetComponent<SpriteRenderer>().sortingOrder = 2;
            needle2.GetComponent<SpriteRenderer>().sortingOrder = 2;
            needle.localScale = new Vector3(1, 0, 1);
        }
    }

    // Set position for hand hint. It points from the current tool to its target
    public IEnumerator SetHandPosition()
    {
        // The phase is read only after this half-second wait.
        yield return new WaitForSeconds(0.5f);
        Vector3 startPos = Vector3.zero, targetPos = Vector3.zero;
        // Phases without a case, such as TapOnHand, Clock, PushInjection and None, leave both
        // positions at zero.
        switch (currentSelectedTool)
        {
            case ToolLevel2.Injection:
                startPos = FindChild("Injection").position;
                targetPos = GameController.instance.trayBase.transform.GetChild(0).transform.position - new Vector3(0, 0.6f);
                break;

            case ToolLevel2.AttachAmpule:
                startPos = FindChild("Ampule").position;
                targetPos = GameController.instance.trayBase.transform.GetChild(0).transform.position - new Vector3(0, 0.5f);
                break;

            case ToolLevel2.Saline:
                startPos = FindChild("Saline").position;
                targetPos = salineStand.transform.GetChild(0).transform.position + new Vector3(0.1f, -0.5f);
                break;

            case ToolLevel2.AttachInjection:
                startPos = FindChild("Injection").position;
                targetPos = salineStand.transform.GetChild(1).transform.position + new Vector3(0.05f, -0.9f);
                break;

            case ToolLevel2.Cotton:
                startPos = FindChild("Cotton").position;
                targetPos = handCollider.transform.position;
                break;

            case ToolLevel2.Syringe:
                startPos = FindChild("Syringe").position;
                targetPos = handCollider.transform.position;
                break;

            case ToolLevel2.BandAid:
                startPos = FindChild("BandAid").position;
                targetPos = handCollider.transform.position;
                break;
        }

        // The hand shows in every phase except Clock, PushInjection and None.
        if(currentSelectedTool != ToolLevel2.Clock 
            && currentSelectedTool != ToolLevel2.PushInjection 
            && currentSelectedTool != ToolLevel2.None)
        {
            hand.SetActive(true);
        }
        else
        {
            hand.SetActive(false);
        }
        

        // In TapOnHand the hand does not travel; it rotates in place just right of and below the
        // hand collider.
        if(currentSelectedTool == ToolLevel2.TapOnHand)
        {
            hand.GetComponent<LerpHand>().startLerp = false;
            StartCoroutine(hand.GetComponent<LerpHand>().RotateHand());
            hand.transform.position = handCollider.transform.position + (new Vector3(0.5f, -0.4f));
        }
        else
        {
            hand.GetComponent<LerpHand>().StopRotation();
            // Other phases stop any rotation and make the hand glide from the tool to its target.
            // In Clock, PushInjection and None this still runs while the hand is hidden, with both
            // points at zero.
            hand.transform.position = hand.GetComponent<LerpHand>().startPosition = startPos;
            hand.GetComponent<LerpHand>().targetPosition = targetPos;
            hand.GetComponent<LerpHand>().startLerp = true;
        }
    }

    // Method used to set arrow position & next position which will be used for arrow animation
    public void SetArrowPosition()
    {
        // Only AttachAmpule and PushInjection have placements. Any other phase shows the arrow
        // moving from the origin to the origin, with its rotation unchanged.
        Vector3 startPos = Vector3.zero, nextPos = Vector3.zero;
        switch (currentSelectedTool)
        {
            case ToolLevel2.AttachAmpule:
                // Starts one unit right of and half a unit above the injection, moves down and
                // left, and is turned to 160 degrees.
                startPos = FindChild("Injection").position + new Vector3(1f ,0.5f);
                nextPos = startPos + new Vector3(-0.4f, -0.6f);
                arrow.transform.eulerAngles = new Vector3(0, 0, 160);
                break;

            case ToolLevel2.PushInjection:
                // Starts one unit right of and one below the injection, and moves 0.6 straight
                // down.
                startPos = FindChild("Injection").position + new Vector3(1f, -1);
                nextPos = startPos + new Vector3(0, -0.6f);
                arrow.transform.eulerAngles = new Vector3(0, 0, 0);
                break;
        }
        arrow.SetActive(true);
        arrow.GetComponent<Arrow>().startPos = startPos;
        arrow.GetComponent<Arrow>().nextPosition = nextPos;
        arrow.GetComponent<Arrow>().StartMove();
    }

    // Method to find transform child by its name
    Transform FindChild(string name)
    {
        // Searches only the direct children of tools, by exact name, and returns the first match
        // or null. Callers read .position right away, so a missing name throws a
        // NullReferenceException.
        foreach (Transform tool in tools)
        {
            if(tool.name == name)
            {
                return tool;
            }
        }
        return null;
    }
}
