/*
 * Runs a five-stage tool minigame. A press on a collider tagged "tool" selects the tool, dragging
 * moves it, and on release Update eases it back to the default position stored in its SetPosition
 * component. Public coroutines such as ScaleDownObject, LerpWashObject and ChangeOintmentSprite
 * play a tool's effect and add to counterForEachTool. When a returning tool arrives and
 * CheckAllTaskComplete passes, counterForMouth advances and ChangeTool lights the next tool in
 * ToolLevel4 order. Update and these coroutines share the selection fields selectedObject,
 * toolSelected, startLerp and isCollisionDetected, and OnEnable resets them along with every tool
 * and target.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class MoveToolForLevel4 : MonoBehaviour
{
    public Transform firstPartTool;
    public Transform tool;
    public Transform element;

    /// <summary>
    /// Set by a press on a recognised tool and cleared on release or by LerpTool and
    /// LerpWashObject; the tool follows the pointer only while it is set.
    /// </summary>
    public bool toolSelected;
    /// <summary>
    /// While true, Update eases selectedObject toward defaultPosition every frame and ignores new
    /// presses; it clears once V3Equal reports arrival.
    /// </summary>
    public bool startLerp;

    public bool changeTool;

    public GameObject selectedObject;
    /// <summary>
    /// Pointer position in world space with z forced to 0.
    /// </summary>
    Vector3 touchPosition;
    /// <summary>
    /// Return target for the current selection, copied from its SetPosition component at press
    /// time.
    /// </summary>
    Vector3 defaultPosition;
    /// <summary>
    /// Pointer minus the default position at press time; subtracting it while dragging keeps the
    /// grabbed point under the pointer.
    /// </summary>
    Vector3 offset;

    /// <summary>
    /// While true, Update neither drags nor releases the selection. LerpTool and LerpWashObject
    /// clear it.
    /// </summary>
    public bool isCollisionDetected = false;

   
    public Sprite[] spraySprite;
    public Sprite[] ointMentSprite;
    public Sprite[] uvulaSprite;

    public GameObject injection;
    public GameObject ampule;
    public GameObject arrow;
    public GameObject hand;
    public GameObject wash;

    public GameObject collideObject;

    public GameObject mouthCollider;

    Transform character;

    /// <summary>
    /// Indexed by UIController.characterId, so it needs one entry for each character index.
    /// </summary>
    public List<Vector3> mouthPosition;
    /// <summary>
    /// Current stage, from 0 to 5. Presses are ignored from 5 on.
    /// </summary>
    public int counterForMouth = 0;
    /// <summary>
    /// Actions counted in the current stage. It is reset to 0 when the stage advances and by
    /// EnableMouth.
    /// </summary>
    public int counterForEachTool = 0;

    /// <summary>
    /// Indexed 0 to 7 by ChangeTutorialSpriteOnMouseDown, one image per ToolLevel4 case from
    /// Injection to UvulaTool.
    /// </summary>
    public Sprite[] tutorialImage;

    public ToolLevel4 currentSelectedTool;

    /// <summary>
    /// Assigned in Awake, so if several copies exist, the last one awakened is the one reachable
    /// here.
    /// </summary>
    public static MoveToolForLevel4 instance;

    void Awake()
    {
        instance = this;
    }

	void OnEnable () 
    {
        // Only child 0 of firstPartTool stays lit and clickable. The loop starts at 1, so every
        // other tool is darkened with its colliders off.
        currentSelectedTool = ToolLevel4.Injection;
        for (int i = 1; i < firstPartTool.childCount; i++)
        {
            DisableEnableTool(firstPartTool.GetChild(i),false);
        }
        DisableEnableTool(firstPartTool.GetChild(0), true);
        // The syringe can be grabbed only by its front collider. The piston collider stays off
        // until the flow turns it on.
        injection.transform.FindChild("injection_front").GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
        injection.transform.FindChild("piston").GetComponent<BoxCollider2D>().enabled = false;

        injection.GetComponent<MoveInjection>().DefaultPositionForPull(); 

        // Returns to stage 0, moves the mouth collider to the current character's mouth point, and
        // caches the character for EnableMouth.
        counterForMouth = 0;
        mouthCollider.SetActive(true);
        mouthCollider.transform.position = mouthPosition[UIController.characterId];
        character = GameController.instance.allCharacter.GetChild(UIController.characterId);

        StartCoroutine(SetHandPosition()); //while startup

        foreach (Transform tool in firstPartTool) 
        {
            // A zero default position counts as unset, and the tool is left where it is.
            if (tool.GetComponent<SetPosition>().defaultPosition != Vector3.zero)
            {
                tool.position = tool.GetComponent<SetPosition>().defaultPosition;
            }
        }

        transform.FindChild("1st Part").gameObject.SetActive(true);
        transform.FindChild("2nd Part").gameObject.SetActive(false);
        // The second-part syringes are reset too: child 1 through DefaultPositionForPush and child
        // 2 through DefaultPositionForPull.
        tool.GetChild(1).GetComponent<MoveInjection>().DefaultPositionForPush();
        tool.GetChild(2).GetComponent<MoveInjection>().DefaultPositionForPull();

        // Restores every target group except the last child of element. Group 0 children are
        // reactivated and group 1 gets its sprites and colliders back. Group 2 also re-shows child
        // 0 at zero scale with its own child hidden, the state ScaleDownObject later grows it
        // from.
        for (int i = 0; i < element.childCount-1; i++)
        {
            Transform group = element.GetChild(i);
            for (int j = 0; j < group.childCount; j++)
            {
                Transform item = group.GetChild(j);
                if (i == 0)
                {
                    item.gameObject.SetActive(true);
                }
                else if(i == 1)
                {
                    item.GetComponent<SpriteRenderer>().enabled = true;
                    item.GetComponent<BoxCollider2D>().enabled = true;
                }
                else if(i == 2)
                {
                    item.GetComponent<SpriteRenderer>().enabled = true;
                    item.GetComponent<BoxCollider2D>().enabled = true;
                    item.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    item.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
                    item.GetChild(0).localScale = Vector3.zero;
                    item.GetChild(0).GetChild(0).gameObject.SetActive(false);
                }
            }
        }

	}

    void Update()
    {
        // A press counts only when no tool is returning and fewer than five stages are done.
        if (Input.GetMouseButtonDown(0) && !startLerp && counterForMouth<5)
        {
            // Every 2D collider under the pointer is returned. Overlapping tools are all checked,
            // and a later hit overwrites the selectedObject set by an earlier one.
            RaycastHit2D[] hit = Physics2D.GetRayIntersectionAll(Camera.main.ScreenPointToRay(Input.mousePosition));
            for (int i = 0; i < hit.Length; i++)
            {
                if (hit[i].collider.tag == "tool")
                {
                    touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    touchPosition.z = 0;
                    // injection_front is a child collider, so its parent, the whole syringe,
                    // becomes the dragged object.
                    if (hit[i].collider.transform.name == "injection_front")
                    {
                        toolSelected = true;
                        selectedObject = hit[i].collider.transform.parent.gameObject;

                        defaultPosition = selectedObject.GetComponent<SetPosition>().defaultPosition;
                        offset = touchPosition - defaultPosition;
                    }
                    else if (hit[i].collider.transform.name.Contains("Spray"))
                    {
                        toolSelected = true;
                        selectedObject = hit[i].collider.transform.gameObject;
                        selectedObject.GetComponent<SpriteRenderer>().sprite = spraySprite[1];

                        defaultPosition = selectedObject.GetComponent<SetPosition>().defaultPosition;
                        offset = touchPosition - defaultPosition;
                    }
                    else if(hit[i].collider.transform.name == "Ointment")
                    {
                        toolSelected = true;
                        selectedObject = hit[i].collider.transform.gameObject;
                        selectedObject.GetComponent<SpriteRenderer>().sprite = ointMentSprite[1];

                        defaultPosition = selectedObject.GetComponent<SetPosition>().defaultPosition;
                        offset = touchPosition - defaultPosition;
                    }
                    else if(hit[i].collider.transform.name == "Uvula tool")
                    {
                        toolSelected = true;
                        selectedObject = hit[i].collider.transform.gameObject;
                        selectedObject.GetComponent<SpriteRenderer>().sprite = uvulaSprite[1];

                        defaultPosition = selectedObject.GetComponent<SetPosition>().defaultPosition;
                        offset = touchPosition - defaultPosition;
                    }
                    else if(hit[i].collider.transform.name == "microscope" || hit[i].collider.transform.name == "Ampule")
                    {
                        toolSelected = true;
                        selectedObject = hit[i].collider.transform.gameObject;
                        defaultPosition = selectedObject.GetComponent<SetPosition>().defaultPosition;
                        offset = touchPosition - defaultPosition;
                    }

                    // Runs for every tagged hit, including a name that matches no branch; in that
                    // case selectedObject keeps its earlier value.
                    ChangeTutorialSpriteOnMouseDown();
                }
            }
        }
        if (Input.GetMouseButton(0) && toolSelected && selectedObject && !isCollisionDetected)
        {
            touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            touchPosition.z = 0;
            touchPosition = touchPosition - offset;
            // The microscope's x is kept within [2.18, 3.7] while y follows the pointer. A pointer
            // x of 5 places it at 3.7.
            if (selectedObject.name == "microscope")
            {
                selectedObject.transform.position = new Vector3(Mathf.Clamp(touchPosition.x, 2.18f, 3.7f), touchPosition.y, touchPosition.z);
            }
            else
            {
                selectedObject.transform.position = touchPosition;
            }
            
        }
        // A release with no collision starts the return. A release while isCollisionDetected is
        // set leaves the tool in place, and the effect coroutines release it instead.
        if (Input.GetMouseButtonUp(0) && selectedObject!= null && toolSelected && !isCollisionDetected)
        {

            toolSelected = false;
            startLerp = true;
            isCollisionDetected = false;
            if (selectedObject.name.Contains("Spray"))
            {
                selectedObject.GetComponent<SpriteRenderer>().sprite = spraySprite[0];
            }
        }
        // The tutorial is hidden and sorting orders are restored on every release, whether or not
        // a tool was held.
        if (Input.GetMouseButtonUp(0))
        {
            UIController.instance.tutorial.gameObject.SetActive(false);
            ChangeTutorialSpriteOnMouseUp();
        }
        if (startLerp)
        {
            // Each frame covers 5 * deltaTime of the remaining distance, about 8.3% at 60 fps. The
            // tool slows as it nears the target, and V3Equal ends the loop without snapping it
            // exactly.
            selectedObject.transform.position = Vector3.Lerp(selectedObject.transform.position, defaultPosition, 5 * Time.deltaTime);
            if (V3Equal(selectedObject.transform.position, defaultPosition))
            {
                startLerp = false;
                if (selectedObject.name.Contains("Spray"))
                {
                    selectedObject.GetComponent<SpriteRenderer>().sprite = spraySprite[0];
                }
                else if(selectedObject.name.Contains("Ointment"))
                {
                    selectedObject.GetComponent<SpriteRenderer>().sprite = ointMentSprite[0];
                }
                else if(selectedObject.name.Contains("Uvula tool"))
                {
                    selectedObject.GetComponent<SpriteRenderer>().sprite = uvulaSprite[0];
                }
                // A returned syringe gets its piston collider turned off again, so the next grab
                // starts from the front.
                if(selectedObject.name.Contains("Injection"))
                {
                    selectedObject.transform.FindChild("piston").GetComponent<BoxCollider2D>().enabled = false;
                }
                // A stage only advances once its per-tool count, driven by LerpTool and
                // LerpWashObject, reaches the threshold in CheckAllTaskComplete.
                if (CheckAllTaskComplete())
                {
                    // counterForMouth reaches 5 only here, and that same value blocks presses in
                    // the first branch of Update.
                    counterForMouth++;
                    counterForEachTool = 0;
                    ChangeTool();
                    if(counterForMouth == 5)
                    {
                        StartCoroutine(UIController.instance.TaskCompleted());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tints obj and its direct children dark grey (23, 23, 23) when inactive or white when active,
    /// always at full alpha. Their BoxCollider2D enabled flag is set to match. Grandchildren are
    /// left untouched.
    /// </summary>
    void DisableEnableTool(Transform obj, bool active)
    {
        if (obj.GetComponent<SpriteRenderer>())
        {
            Color32 color = obj.GetComponent<SpriteRenderer>().color;
            if (!active)
            {
                color = new Color32(23, 23, 23, 255);
            }
            else
            {
                color = new Color32(255, 255, 255, 255);
            }
            obj.GetComponent<SpriteRenderer>().color = color;
        }
        if (obj.GetComponent<BoxCollider2D>())
        {
            obj.GetComponent<BoxCollider2D>().enabled = active;
        }
        for (int i = 0; i < obj.childCount; i++)
        {
            Transform child = obj.GetChild(i);
            if (child.GetComponent<SpriteRenderer>())
            {
                Color32 color = child.GetComponent<SpriteRenderer>().color;
                if (!active)
                {
                    color = new Color32(23, 23, 23, 255);
                }
                else
                {
                    color = new Color32(255, 255, 255, 255);
                }
                child.GetComponent<SpriteRenderer>().color = color;
            }
            if (child.GetComponent<BoxCollider2D>())
            {
                child.GetComponent<BoxCollider2D>().enabled = active;
            }
        }
    }
	 
	 
	/// <summary>
	/// In stage 0 it shows the selected tool's first child, a particle system drawn at sorting
	/// order 15, for waitSec, then hides it. It then releases the selection the way LerpTool does,
	/// moves wash, and counts one action.
	/// </summary>
	public IEnumerator LerpWashObject(float waitSec,GameObject obj)
    {
        if(counterForMouth == 0)
        {
            selectedObject.transform.GetChild(0).gameObject.SetActive(true);
            selectedObject.transform.GetChild(0).GetComponent<ParticleSystem>().renderer.sortingOrder =15;
        }
        yield return new WaitForSeconds(waitSec);
        if (counterForMouth == 0)
        {
            selectedObject.transform.GetChild(0).gameObject.SetActive(false);
        }
        // The selection is released before wash starts moving, so Update's return lerp runs
        // alongside the wash movement.
        toolSelected = false;
        startLerp = true;
        isCollisionDetected = false;

        float t = 0f;
        Vector3 offset = Vector3.zero;
        // Stage 0 moves wash up by 0.3; every later stage moves it down by 0.9.
        if(counterForMouth == 0)
        {
            offset = new Vector3(0f, 0.3f, 0f); 
        }
        else
        {
            offset = new Vector3(0f, -0.9f, 0f);
        }
        Vector3 end = wash.transform.localPosition + offset;
        while ( !V3Equal(wash.transform.localPosition, end))
        {
            // The step is (0.55 - |0.5 - t|) * unscaledDeltaTime * 5. At 60 fps it starts near
            // 0.004, peaks near 0.046 when t is 0.5, then shrinks. Lerp clamps t at 1, so the move
            // finishes once t reaches 1.
            t += (-Mathf.Abs(0.5f - t) + 0.5f + 0.05f) * Time.unscaledDeltaTime * 5;
            wash.transform.position = Vector3.Lerp(wash.transform.position, end, t);
            yield return 0;
        }
        if (counterForMouth == 0)
        {
            // In stage 0 the target object is hidden only after wash has arrived.
            obj.SetActive(false);
        }
        // The action is counted only after wash arrives, so the tool's return in Update may reach
        // its stage check before this count is added.
        counterForEachTool++;
    }

    /// <summary>
    /// Squared distance below 0.001 means a distance under about 0.0316. For example, (0, 0, 0) and
    /// (0.03, 0, 0) give 0.0009, which counts as equal.
    /// </summary>
    bool V3Equal(Vector3 a, Vector3 b)
    {
        return Vector3.SqrMagnitude(a - b) < 0.001f;
    }

    public IEnumerator ScaleDownObject(GameObject obj, float waitsec)
    {
        arrow.SetActive(false);
        if (counterForMouth == 1)
        {
            selectedObject.transform.Find("piston").GetComponent<BoxCollider2D>().enabled = false;
        }
        // The target's collider goes off first, so it can't be triggered again while it animates.
        obj.GetComponent<BoxCollider2D>().enabled = false;
        yield return new WaitForSeconds(waitsec);
        // LerpTool runs before the shrink, so the step is counted and the tool starts returning
        // while the animation is still playing.
        LerpTool();
        float t = 0f;
        Vector3 end = Vector3.zero;
        while (!V3Equal(obj.transform.localScale,end))
        {
            // Uses the same easing as LerpWashObject with a factor of 2, so the shrink is slower.
            t += (-Mathf.Abs(0.5f - t) + 0.5f + 0.05f) * Time.unscaledDeltaTime * 2;
            obj.transform.localScale = Vector3.Lerp(obj.transform.localScale, end, t);
            yield return 0;
        }
        // After shrinking, the scale goes back to one but the sprite is hidden. The object stays
        // invisible yet keeps its normal size for when OnEnable turns its renderer back on.
        obj.transform.localScale = Vector3.one;
        obj.GetComponent<SpriteRenderer>().enabled = false;
        // The first child grows from its current scale, zero after OnEnable, up to one.
        if(obj.transform.childCount > 0)
        {
            t = 0f;
            end = Vector3.one;
            Transform child = obj.transform.GetChild(0);
            child.GetComponent<SpriteRenderer>().enabled = true;
            while (!V3Equal(child.transform.localScale, end))
            {
                t += (-Mathf.Abs(0.5f - t) + 0.5f + 0.05f) * Time.unscaledDeltaTime * 2;
                child.transform.localScale = Vector3.Lerp(child.transform.localScale, end, t);
                yield return 0;
            }
        }
    }

    /// <summary>
    /// The shared finishing step: it drops the selection, starts the return lerp, clears the
    /// collision flag and counts one action.
    /// </summary>
    public void LerpTool()
    {
        toolSelected = false;
        startLerp = true;
        isCollisionDetected = false;
        counterForEachTool++;
    }

    /// <summary>
    /// Required actions per stage are 3, 2, 3, 3 and 1 for stages 0 to 4. For example, stage 1 with
    /// one action returns false and with two returns true. Any stage of 5 or more always returns
    /// true.
    /// </summary>
    public bool CheckAllTaskComplete()
    {
        if (counterForMouth == 0 && counterForEachTool < 3)
        {
            return false;
        }
        if (counterForMouth == 1 && counterForEachTool < 2)
        {
            return false;
        }
        if (counterForMouth == 2 && counterForEachTool < 3)
        {
            return false;
        }
        if (counterForMouth == 3 && counterForEachTool < 3)
        {
            return false;
        }
        if (counterForMouth == 4 && counterForEachTool < 1)
        {
            return false;
        }
        return true;
    }
    public IEnumerator ChangeOintmentSprite(GameObject obj)
    {
        yield return new WaitForSeconds(0f);
        // The tool shows sprite 2 and the target's first child appears at full opacity. After 0.5
        // s the tool goes back to the held sprite 1 and LerpTool starts its return, and Update
        // sets sprite 0 when it arrives.
        selectedObject.GetComponent<SpriteRenderer>().sprite = ointMentSprite[2];
        Transform child = obj.transform.GetChild(0);
        child.gameObject.SetActive(true);
        child.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        yield return new WaitForSeconds(0.5f);
        selectedObject.GetComponent<SpriteRenderer>().sprite = ointMentSprite[1];
        LerpTool();
    }
    /// <summary>
    /// LerpWashObject adds to the count as well as LerpTool, so this action counts twice once the
    /// wash has finished.
    /// </summary>
    public IEnumerator ChangeUvulaSprite(GameObject obj)
    {
        yield return new WaitForSeconds(0f);
        // The wash coroutine is started but not awaited, so LerpTool runs in the same frame.
        StartCoroutine(LerpWashObject(0f,obj));
        selectedObject.GetComponent<SpriteRenderer>().sprite = uvulaSprite[0];
        LerpTool();
    }
    public IEnumerator LerpAmpule()
    {
        float t = 0f;
        // The ampule moves toward a point 0.7 right and 1.8 above the syringe while turning to z
        // 158°, then its angle is snapped to exactly 158.
        Vector3 end = injection.transform.position + new Vector3(0.7f, 1.8f,0f);
        while (!V3Equal(ampule.transform.localPosition, end))
        {
            t += (-Mathf.Abs(0.5f - t) + 0.5f + 0.05f) * Time.unscaledDeltaTime * 3;
            ampule.transform.position = Vector3.Lerp(ampule.transform.position, end, t);
            // Lerping eulerAngles interpolates each component as a plain number, not along the
            // shortest turn; going from 0 toward 158, z passes through 79.
            ampule.transform.eulerAngles = Vector3.Lerp(ampule.transform.eulerAngles, new Vector3(0f, 0f, 158f), t);
            yield return 0;
        }
        ampule.transform.eulerAngles = new Vector3(0f, 0f, 158f);
        // end is taken from the syringe's position at this moment, so the syringe itself shifts by
        // (0.15, 0.4). After that, its child 3 collider is turned on and the arrow hint is shown.
        end = injection.transform.position + new Vector3(0.15f, 0.4f, 0f);
        injection.transform.GetChild(4).gameObject.SetActive(true);
        while (!V3Equal(injection.transform.localPosition, end))
        {
            t += (-Mathf.Abs(0.5f - t) + 0.5f + 0.05f) * Time.unscaledDeltaTime * 3;
            injection.transform.position = Vector3.Lerp(injection.transform.position, end, t);
            yield return 0;
        }
        injection.transform.GetChild(3).GetComponent<BoxCollider2D>().enabled = true;
        SetArrowPosition();
        
    }
    public IEnumerator LerpAmpuleToDefaultPosition()
    {
        arrow.SetActive(false);
        float t = 0f;
        // Returns the ampule to its default position and zero rotation with a factor of 10, then
        // ChangeTool advances to the next tool.
        Vector3 end = ampule.GetComponent<SetPosition>().defaultPosition;
        while(!V3Equal(ampule.transform.localPosition, end))
        {
            t += (-Mathf.Abs(0.5f - t) + 0.5f + 0.05f) * Time.unscaledDeltaTime * 10;
            ampule.transform.position = Vector3.Lerp(ampule.transform.position, end, t);
            ampule.transform.eulerAngles = Vector3.Lerp(ampule.transform.eulerAngles, new Vector3(0f, 0f, 0f), t);
            yield return 0;
        }
        ChangeTool();
    }
    public IEnumerator LerpInjectionToDefaultPosition()
    {
        float t = 0f;
        Vector3 end = injection.GetComponent<SetPosition>().defaultPosition;
        while (!V3Equal(injection.transform.localPosition, end))
        {
            t += (-Mathf.Abs(0.5f - t) + 0.5f + 0.05f) * Time.unscaledDeltaTime * 10;
            injection.transform.position = Vector3.Lerp(injection.transform.position, end, t);
            yield return 0;
        }
        // After the syringe is back in place, the tray base plays its HideTrayBase animation.
        GameController.instance.trayBase.GetComponent<Animation>().Play("HideTrayBase");
    }

    public IEnumerator EnableMouth()
    {
        toolSelected = false;
        // Opens the character's mouth, then after 0.5 s swaps the first part for the second, hides
        // the character and clears the per-tool count.
        character.GetComponent<CharacterAnimation>().MouthOpenFace();
        yield return new WaitForSeconds(0.5f);
        transform.FindChild("1st Part").gameObject.SetActive(false);
        transform.FindChild("2nd Part").gameObject.SetActive(true);
        character.gameObject.SetActive(false);
        counterForEachTool = 0;
    }
    public void ChangeTool()
    {
        hand.SetActive(false);
        // Adds one to the enum, so progression follows ToolLevel4's declaration order. A value
        // with no case below changes no tints and only restarts the hand hint.
        currentSelectedTool = currentSelectedTool +1;
        switch(currentSelectedTool)
        {
            case ToolLevel4.Ampule:
                // The ampule is lit without dimming the syringe, which stays usable for the ampule
                // step.
                DisableEnableTool(FindChild(firstPartTool, "Ampule"), true);
                break;
            case ToolLevel4.Microscope:
                DisableEnableTool(FindChild(firstPartTool, "microscope"), true);
                DisableEnableTool(FindChild(firstPartTool, "Ampule"), false);
                break;
            case ToolLevel4.Spray:
                // Second-part tools are indexed by child position: 0 spray, 1 push syringe, 2 pull
                // syringe, 3 ointment, 4 uvula tool. Each case lights one of them and dims the
                // rest.
                for (int i = 1; i < tool.childCount; i++)
                {
                    DisableEnableTool(tool.GetChild(i), false);
                }
                DisableEnableTool(tool.GetChild(0), true);
                break;
            case ToolLevel4.PushInjection:
                for (int i = 0; i < tool.childCount; i++)
                {
                    if(i == 1)
                    {
                        DisableEnableTool(tool.GetChild(i), true);
                    }
                    else
                    {
                        DisableEnableTool(tool.GetChild(i), false);
                    }
                }
                // The piston collider is turned off again after DisableEnableTool, because that
                // call lit every direct child collider of the syringe, the piston's included.
                tool.GetChild(1).FindChild("piston").GetComponent<BoxCollider2D>().enabled = false;
                break;
            case ToolLevel4.PullInjection:
                for (int i = 0; i < tool.childCount; i++)
                {
                    if(i == 2)
                    {
                        DisableEnableTool(tool.GetChild(i), true);
                    }
                    else
                    {
                        DisableEnableTool(tool.GetChild(i), false);
                    }
                }
                tool.GetChild(2).FindChild("piston").GetComponent<BoxCollider2D>().enabled = false; 
                break;
            case ToolLevel4.Ointment:
                for (int i = 0; i < tool.childCount; i++)
                {
                    if(i == 3)
                    {
                        DisableEnableTool(tool.GetChild(i), true);
                    }
                    else
                    {
                        DisableEnableTool(tool.GetChild(i), false);
                    }
                }
                break;
            case ToolLevel4.UvulaTool:
                for (int i = 0; i < tool.childCount; i++)
                {
                    if(i == 4)
                    {
                        DisableEnableTool(tool.GetChild(i), true);
                    }
                    else
                    {
                        DisableEnableTool(tool.GetChild(i), false);
                    }
                }
                break;
        }
        StartCoroutine(SetHandPosition());
    }
    /// <summary>
    /// Searches direct children only and returns the first exact name match, or null; the callers
    /// here use the result without checking it.
    /// </summary>
    Transform FindChild(Transform obj,string name)
    {
        foreach(Transform child in obj)
        {
            if(child.name == name)
            {
                return child;
            }
        }
        return null;
    }
    void ChangeTutorialSpriteOnMouseUp()
    {
        // Restores sorting order 2, or 5 for the ampule, on whichever object was last selected.
        if (selectedObject != null && selectedObject.GetComponent<SpriteRenderer>())
        {
            selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 2;
            if (selectedObject.name == "Ampule")
            {
                selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 5;
            }
        }
    }

    void ChangeTutorialSpriteOnMouseDown()
    {
        if (selectedObject != null && selectedObject.GetComponent<SpriteRenderer>())
        {
            // A held tool is raised to sorting order 8, so it draws above the other tools.
            selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 8;
        }
        Image im = UIController.instance.tutorial.GetComponent<Image>();
        switch (currentSelectedTool)
        {
            case ToolLevel4.Injection:
                // A tap on a tool that was not selected leaves selectedObject null or pointing at
                // another tool, so the sprite order changes only on a syringe.
                if (selectedObject && selectedObject.GetComponent<MoveInjection>())
                {
                    selectedObject.GetComponent<MoveInjection>().ChangeSpriteOrder("down");
                }
                UIController.instance.tutorial.gameObject.SetActive(true);
                im.sprite = tutorialImage[0];
                break;
            case ToolLevel4.Ampule:
                UIController.instance.tutorial.gameObject.SetActive(true);
                im.sprite = tutorialImage[1];
                break;
            case ToolLevel4.Microscope:
                UIController.instance.tutorial.gameObject.SetActive(true);
                im.sprite = tutorialImage[2];
                break;
            case ToolLevel4.Spray:
                UIController.instance.tutorial.gameObject.SetActive(true);
                im.sprite = tutorialImage[3];
                break;
            case ToolLevel4.PushInjection:
                if (selectedObject && selectedObject.GetComponent<MoveInjection>())
                {
                    selectedObject.GetComponent<MoveInjection>().ChangeSpriteOrder("down");
                }
                // For both injection steps the tutorial is shown only while no collision is
                // flagged, but its image is switched either way.
                if (!isCollisionDetected)
                {
                    UIController.instance.tutorial.gameObject.SetActive(true);
                }
                im.sprite = tutorialImage[4];
                break;
            case ToolLevel4.PullInjection:
                if (selectedObject && selectedObject.GetComponent<MoveInjection>())
                {
                    selectedObject.GetComponent<MoveInjection>().ChangeSpriteOrder("down");
                }
                if (!isCollisionDetected)
                {
                    UIController.instance.tutorial.gameObject.SetActive(true);
                }
                im.sprite = tutorialImage[5];
                break;
            case ToolLevel4.Ointment:
                UIController.instance.tutorial.gameObject.SetActive(true);
                im.sprite = tutorialImage[6];
                break;
            case ToolLevel4.UvulaTool:
                UIController.instance.tutorial.gameObject.SetActive(true);
                im.sprite = tutorialImage[7];
                break;
        }
    }
    public void SetArrowPosition()
    {
        Vector3 startPos = Vector3.zero;
        Vector3 targetPos = Vector3.zero;

        // Only the Ampule, PushInjection and PullInjection steps set positions. For any other tool
        // both stay at Vector3.zero, and the arrow is still shown.
        switch (currentSelectedTool)
        {
            case ToolLevel4.Ampule:
                startPos = FindChild(firstPartTool, "Injection").position + new Vector3(1f, 0.5f, 0);
                targetPos = startPos + new Vector3(-0.4f, -0.6f, 0);
                arrow.transform.eulerAngles = new Vector3(0f, 0f, 160f);
                break;
            case ToolLevel4.PushInjection:
                startPos = FindChild(tool,"Injection 1").position + new Vector3(0.6f, -1f, 0f);
                targetPos = startPos + new Vector3(0f, -0.6f, 0f);
                arrow.transform.eulerAngles = new Vector3(0f, 0f, 0f);
                break;
            case ToolLevel4.PullInjection:
                startPos = FindChild(tool, "Injection 2").position + new Vector3(0.6f, -1f, 0f);
                targetPos = startPos + new Vector3(0f, -0.6f, 0f);
                arrow.transform.eulerAngles = new Vector3(0f, 0f, -180f);
                break;
        }
        arrow.SetActive(true);
        arrow.GetComponent<Arrow>().startPos = startPos;
        arrow.GetComponent<Arrow>().nextPosition = targetPos;
        arrow.GetComponent<Arrow>().StartMove();

    }
    public IEnumerator SetHandPosition()
    {
        // Runs 0.5 s after being started. Only the Injection, Ampule and Microscope steps get a
        // hand hint; every other tool hides the hand.
        yield return new WaitForSeconds(0.5f);
        Vector3 startPos = Vector3.zero;
        Vector3 targetPos = Vector3.zero;
        switch (currentSelectedTool)
        {
            
            case ToolLevel4.Injection:
                startPos = FindChild(firstPartTool,"Injection").position;
                targetPos = GameController.instance.trayBase.transform.GetChild(0).transform.position - new Vector3(0f, 0.5f, 0f);
                break;
            case ToolLevel4.Ampule:
                startPos = FindChild(firstPartTool, "Ampule").position;
                targetPos = GameController.instance.trayBase.transform.GetChild(0).transform.position - new Vector3(0f, 0.5f, 0f);
                break;
            case ToolLevel4.Microscope:
                startPos = FindChild(firstPartTool, "microscope").position;
                targetPos = mouthCollider.transform.position - new Vector3(0, 0.2f, 0);
                break;
        }

        if (currentSelectedTool == ToolLevel4.Injection || currentSelectedTool == ToolLevel4.Ampule || currentSelectedTool == ToolLevel4.Microscope)
        {
            // Turning the hand off and then on re-runs its OnDisable and OnEnable, so the hint
            // restarts even if it was already showing.
            hand.SetActive(false);
            hand.SetActive(true);
            // The chained assignment places the hand at the start point and records the same point
            // as LerpHand's start.
            hand.GetComponent<LerpHand>().startPosition = hand.transform.position = startPos;
            hand.GetComponent<LerpHand>().targetPosition = targetPos;
            hand.GetComponent<LerpHand>().startLerp = true;
        }
        else
        {
            hand.SetActive(false);
        }
    }
     
}
