/*
 * Animates a syringe in two ways that share the liquid and piston transforms. A press counts as a
 * drag only if it hits a collider named "piston" that is a child of this object. Touch is used on
 * mobile platforms and the mouse elsewhere. The drag then lets the piston follow a down-left
 * motion along a slanted line until its local y reaches downPos.y. Pull and Push instead wait,
 * then start ScaleThisY. ScaleThisY chains small steps that grow or shrink the liquid and move the
 * piston the opposite way until the liquid's y scale reaches maxValue. Its final step stops every
 * coroutine on this component and hands control to the current level's tool singleton.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class Injection : MonoBehaviour
{



    /// <summary>
    /// Screen position from the previous frame of the drag; the swipe vector is measured against
    /// it, so each direction test sees only the latest frame's motion.
    /// </summary>
    Vector2 fingerStartPos = Vector2.zero;
    public GameObject liquid;
    public GameObject piston;
    float minSwipeDist = 7f;
    float maxSwipeTime = 0.5f;
    public Text info;
    float fingerStartTime;
    bool isSwipe;
    float minSwipeTime = 0.25f;
    public Vector3 upPos;
    /// <summary>
    /// Only downPos.y is read: the drag stops moving the piston once its local y is at or below it.
    /// </summary>
    public Vector3 downPos;
    Vector3 touchPosition;
    Vector3 defaultPosition;
    /// <summary>
    /// Pointer minus piston world position at press time; subtracting it while dragging keeps the
    /// grab point under the pointer instead of snapping the piston to it.
    /// </summary>
    Vector3 offset;
    Vector2 lastPos;

    void OnEnable()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Application.isMobilePlatform)
        {
            MobileUpdate();
        }
        else
        {
            EditorUpdate();
        }
    }

    /// <summary>
    /// Empty syringe with the piston at -0.15. Against the full pose below (-1.3), that is 1.15
    /// units of travel, and ScaleThisY moves the piston 1.3 per unit of liquid, so filling 0 to 0.9
    /// moves it about 1.17.
    /// </summary>
    public void DefaultPositionForPull()
    {
        liquid.transform.localScale = new Vector3(1f, .0f, 1f);
        piston.transform.localPosition = new Vector3(0f, -.15f, 0f);

    }

    public void DefaultPositionForPush()
    {
        liquid.transform.localScale = new Vector3(1f, .9f, 1f);
        piston.transform.localPosition = new Vector3(0f, -1.3f, 0f);
    }

    /// <summary>
    /// Waits waitsec seconds, then starts the filling chain toward maxValue.
    /// </summary>
    IEnumerator Pull(float waitsec, float maxValue)
    {

        yield return new WaitForSeconds(waitsec);
        StartCoroutine(ScaleThisY(.1f, "plus", maxValue));




    }


    /// <summary>
    /// Waits waitsec seconds, then starts the emptying chain down to maxValue.
    /// </summary>
    IEnumerator Push(float waitsec, float maxValue)
    {
      
        yield return new WaitForSeconds(waitsec);
        StartCoroutine(ScaleThisY(.1f, "minus", maxValue));


    }


    /// <summary>
    /// One step of the fill or drain animation: "plus" grows the liquid, any other string shrinks
    /// it. Each step waits waitSec and, while maxValue is not reached, starts a fresh copy of
    /// itself with no wait. Liquid changes 1 unit per second and the piston 1.3 per second the
    /// other way. Example at 60 fps: each step adds about 0.0167, so filling 0 to 0.9 takes about
    /// 54 steps.
    /// </summary>
    public IEnumerator ScaleThisY(float waitSec, string scaling, float maxValue)
    {
        // GameObject.Find returns only active objects, so after the first step hides Arrow later
        // lookups find nothing.
        GameObject arrow =GameObject.Find("Arrow");

        if (arrow)
        {
            arrow.SetActive(false);
        }
       
        yield return new WaitForSeconds(waitSec);

        if (scaling == "plus")
        {
            if (liquid.transform.localScale.y < maxValue)
            {
                float scaleValue = liquid.transform.localScale.y;
                scaleValue = scaleValue + 1f * Time.deltaTime;
                liquid.transform.localScale = new Vector3(1f, scaleValue, 1f);
             
                scaleValue = piston.transform.localPosition.y;
            
                // On level 4 with counterForMouth equal to 2 the piston moves 1.25 instead of 1.3
                // per unit of liquid.
                if(UIController.instance.levelNumber == 4 && MoveToolForLevel4.instance.counterForMouth==2)
                {
                    scaleValue = scaleValue - 1.25f * Time.deltaTime;
                } else
                {
                    scaleValue = scaleValue - 1.3f * Time.deltaTime;
                }

                piston.transform.localPosition = new Vector3(piston.transform.localPosition.x, scaleValue, piston.transform.localPosition.z);

                StartCoroutine(ScaleThisY(0f, "plus", maxValue));


           
            }
            else
            {
                // End of the chain: StopAllCoroutines cancels everything this component runs, so
                // the handoff coroutines started after it keep running.
                StopAllCoroutines();

                if(UIController.instance.levelNumber == 1)
                {
                   
                    StartCoroutine(MoveToolForLevel1.instance.LerpAmpuleToDefaultPosition());
                    StartCoroutine(MoveToolForLevel1.instance.LerpInjectionToDefaultPosition());
                } else if(UIController.instance.levelNumber == 2)
                {
                 
                    // Level 2 returns the tools only in the AttachAmpule step.
                    if(MoveToolForLevel2.instance.currentSelectedTool == ToolLevel2.AttachAmpule)
                    {
                        StartCoroutine(MoveToolForLevel2.instance.LerpAmpuleToDefaultPosition());
                        StartCoroutine(MoveToolForLevel2.instance.LerpInjectionToDefaultPosition());
                    }
                }

               else  if (UIController.instance.levelNumber == 4)
                {
                    // With counterForMouth above 0 the piston collider is re-enabled and
                    // collideObject is scaled down; otherwise ampule and syringe go back.
                    if(MoveToolForLevel4.instance.counterForMouth>0)
                    {
                        piston.GetComponent<BoxCollider2D>().enabled = true;
                        StartCoroutine(MoveToolForLevel4.instance.ScaleDownObject(MoveToolForLevel4.instance.collideObject, 0));
                    } else
                    {
                     
                        StartCoroutine(MoveToolForLevel4.instance.LerpAmpuleToDefaultPosition());
                        StartCoroutine(MoveToolForLevel4.instance.LerpInjectionToDefaultPosition());
                    }

                 

                }
            }
        }
        else
        {
            // Drain branch: lowers the liquid 1 per second and raises the piston 1.3 per second
            // until the liquid is at or below maxValue, with no 1.25 special case.
            if (liquid.transform.localScale.y > maxValue)
            {
                float scaleValue = liquid.transform.localScale.y;
                scaleValue = scaleValue - 1f * Time.deltaTime;
                liquid.transform.localScale = new Vector3(1f, scaleValue, 1f);

                scaleValue = piston.transform.localPosition.y;
                scaleValue = scaleValue + 1.3f * Time.deltaTime;
                piston.transform.localPosition = new Vector3(piston.transform.localPosition.x, scaleValue, piston.transform.localPosition.z);

                StartCoroutine(ScaleThisY(0f, "minus", maxValue));



            }
            else
            {
                StopAllCoroutines();

                // Level 4 finishes like filling only when counterForMouth is above 0; otherwise it
                // does nothing here.
                if (UIController.instance.levelNumber == 4)
                {
                    if (MoveToolForLevel4.instance.counterForMouth > 0)
                    {
                        piston.GetComponent<BoxCollider2D>().enabled = true;
                        StartCoroutine(MoveToolForLevel4.instance.ScaleDownObject(MoveToolForLevel4.instance.collideObject, 0));
                    }
                    
                    

                  
                } else
                {
                    if (UIController.instance.levelNumber == 2)
                    {
                        if (MoveToolForLevel2.instance.currentSelectedTool == ToolLevel2.PushInjection)
                        {
                            MoveToolForLevel2.instance.EnablePart2Tool();
                        }
                    }

                    if (UIController.instance.levelNumber == 1)
                    {
                        if (MoveToolForLevel1.instance.currentSelectedTool == ToolLevel1.PushInjection)
                        {
                            // In level 1's PushInjection step the tool changes, this syringe is
                            // hidden and redMark and circle are shown.
                            MoveToolForLevel1.instance.ChangeTool();
                            gameObject.SetActive(false);
                            MoveToolForLevel1.instance.redMark.SetActive(true);
                            MoveToolForLevel1.instance.circle.SetActive(true);
                        }
                    }
                }

            }
        }

    }

    void EditorUpdate()
    {



        if (Input.GetMouseButtonDown(0))
        {
            isSwipe = false;
            fingerStartTime = Time.time;
            fingerStartPos = Input.mousePosition;


            // GetRayIntersectionAll returns every 2D collider along the ray, so the piston is
            // found even under other colliders; isSwipe was cleared above, so a press elsewhere
            // leaves the drag unarmed.
            RaycastHit2D[] hit = Physics2D.GetRayIntersectionAll(Camera.main.ScreenPointToRay(Input.mousePosition), Mathf.Infinity);

            if (hit != null)
            {

                for (int i = 0; i < hit.Length; i++)
                {
                    if (hit[i].collider.transform.name == "piston" && hit[i].collider.transform.parent == transform)
                    {
                        isSwipe = true;
                        defaultPosition = hit[i].collider.transform.position;
                        touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                        touchPosition.z = 0;
                        offset = touchPosition - defaultPosition;

                        Debug.Log(defaultPosition + " default " + touchPosition + " : Down");
                    }
                }
            }
        }


        if (Input.GetMouseButton(0) && isSwipe)
        {
            lastPos = Input.mousePosition;

            Vector2 swipe = lastPos - fingerStartPos;

            info.text = swipe.x.ToString() + " " + swipe.y.ToString();


            // Only a frame whose motion is both left and down moves the piston; other directions
            // are ignored, though fingerStartPos still advances.
            if (swipe.x < 0 && swipe.y < 0)
            {
                if (piston.transform.localPosition.y > downPos.y)
                {
                    fingerStartPos = Input.mousePosition;
                    touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    touchPosition.z = 0;
                    touchPosition = touchPosition - offset;
                    // The piston takes the pointer's y and shifts x by the y change divided by
                    // 2.3. Example: piston at y 0, pointer minus offset at y -0.46: x drops by 0.2
                    // and y becomes -0.46.
                    float pistonX = piston.transform.position.x - (piston.transform.position.y - touchPosition.y) / 2.3f;
                    piston.transform.position = new Vector3(pistonX, touchPosition.y, piston.transform.position.z);
                }

            }


            fingerStartPos = lastPos;
        }




        if (Input.GetMouseButtonUp(0))
        {

            isSwipe = false;

        }

    }

    /// <summary>
    /// Skipped while Time.timeScale is 0, so a paused game ignores touches; every touch of the
    /// frame is processed in turn.
    /// </summary>
    void MobileUpdate()
    {
        if (Input.touchCount > 0 && Time.timeScale > 0)
        {


            foreach (Touch thisTouch in Input.touches)
            {


                switch (thisTouch.phase)
                {
                    case TouchPhase.Began:
                        isSwipe = false;
                        fingerStartTime = Time.time;
                        fingerStartPos = thisTouch.position;

                    




                        RaycastHit2D[] hit = Physics2D.GetRayIntersectionAll(Camera.main.ScreenPointToRay(thisTouch.position), Mathf.Infinity);

                        if (hit != null)
                        {

                            for (int i = 0; i < hit.Length; i++)
                            {
                                if (hit[i].collider.transform.name == "piston" && hit[i].collider.transform.parent == transform)
                                {
                                    isSwipe = true;
                                    defaultPosition = hit[i].collider.transform.position;
                                    touchPosition = Camera.main.ScreenToWorldPoint(thisTouch.position);
                                    touchPosition.z = 0;
                                    offset = touchPosition - defaultPosition;

                                }
                            }
                        }



                        break;

                    // Only Canceled disarms the drag; Ended and Stationary are not handled by this
                    // switch.
                    case TouchPhase.Canceled:

                        isSwipe = false;


                        break;


                    // Same tests as the mouse path in one condition; the fingerStartPos set inside
                    // is overwritten with the same position at the end of the case.
                    case TouchPhase.Moved:
                        lastPos = thisTouch.position;
                        Vector2 swipe = lastPos - fingerStartPos;


                            info.text = swipe.x.ToString() + " " + swipe.y.ToString();

                      
                        // As on the mouse path, the piston stops following once it reaches downPos.y.
                        if (isSwipe && swipe.x < 0 && swipe.y < 0 && piston.transform.localPosition.y > downPos.y)
                        {
                            fingerStartPos = thisTouch.position;
                            touchPosition = Camera.main.ScreenToWorldPoint(thisTouch.position);
                            touchPosition.z = 0;
                            touchPosition = touchPosition - offset;
                            float pistonX = piston.transform.position.x - (piston.transform.position.y - touchPosition.y) / 2.3f;
                            piston.transform.position = new Vector3(pistonX, touchPosition.y, piston.transform.position.z);


                            Debug.Log(touchPosition + ": Button" + piston.transform.position);

                        }

                        Debug.Log(swipe.x + " " + swipe.y);

                        fingerStartPos = lastPos;
                        break;

                }
            }
        }
    }
}
