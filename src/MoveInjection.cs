/*
 * Lets the player drag a syringe piston with the mouse to pull or push it. Each action is gated by
 * UIController.instance.levelNumber and the current tool of the MoveToolForLevel1, 2 or 4
 * singleton. A press records the pointer's world y and arms isSwipe if the mode allows and the
 * press is inside the piston collider. While the button is held inside that collider, each frame's
 * y change drives the level-1 branch, Pull or Push. Those move the piston between startPosition
 * and the bounds and derive the liquid's y scale from the piston's y. Reaching a bound hands off
 * to the level singleton; release restores sprite order and, on level 1, judges the stroke's
 * duration.
 */
using UnityEngine;

public class MoveInjection : MonoBehaviour
{
    Vector2 startPosition;
    /// <summary>
    /// Lower bound of piston travel: the liquid formula 0.85 / boundlastPostion.y times the piston
    /// y gives exactly 0.85 here, and Pull moves toward it.
    /// </summary>
    public Vector2 boundlastPostion;
    /// <summary>
    /// Upper bound of piston travel; Push and the level-1 drag move toward it.
    /// </summary>
    public Vector2 boundFirstPosition;
    /// <summary>
    /// Level-1 strokes must last from 0.5 to 1.5 seconds, from press until release or the bound.
    /// </summary>
    float maxTime = 1.5f;
    float minTime = .5f;
    BoxCollider2D pistonCollider;
    /// <summary>
    /// World y of the pointer at the last processed frame; advanced only while over the piston, so
    /// Pull and Push see per-frame changes.
    /// </summary>
    float dragStartPosition;
    float dragEndPosition;
    public Transform piston;
    public Transform liquid;
  
    public Transform injectionBack;
    public Transform injectionFront;
    public Transform needle;
    float timer;
    bool isSwipe;
    int layerDefaultValue;
    void Awake()
    {
        // The first pull limit. DefaultPositionForPull and DefaultPositionForPush set it again to
        // where the stroke starts, and pushes on levels 2 and 4 overwrite it with -1.3.
        startPosition = piston.localPosition;
        pistonCollider = piston.GetComponent<BoxCollider2D>();

        // Back sprite's starting order; ChangeSpriteOrder layers every part relative to it.
        layerDefaultValue = injectionBack.GetComponent<SpriteRenderer>().sortingOrder;
    }


    /// <summary>
    /// "down" raises all five sprites by 4 and any other string restores them, keeping back &lt;
    /// liquid = needle &lt; piston &lt; front. Example with a default of 10: down gives 14, 16, 16,
    /// 17, 18; up gives 10, 12, 12, 13, 14.
    /// </summary>
    public void ChangeSpriteOrder(string keyPress) {
        int layerValue = 0;
        if (keyPress == "down")
        {
            layerValue = layerValue + 4;
        }
        else
        {
            layerValue = 0;
        }

        injectionBack.GetComponent<SpriteRenderer>().sortingOrder = layerDefaultValue + layerValue;
        liquid.GetComponent<SpriteRenderer>().sortingOrder = layerDefaultValue + layerValue + 2;
        needle.GetComponent<SpriteRenderer>().sortingOrder = layerDefaultValue + layerValue + 2;
        piston.GetComponent<SpriteRenderer>().sortingOrder = layerDefaultValue + layerValue + 3;
        injectionFront.GetComponent<SpriteRenderer>().sortingOrder = layerDefaultValue + layerValue + 4;

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            dragStartPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition).y; //to check Push and Pull

       

            // Level 1 needs PushInjection and isInjectionDetected; level 2 needs PushInjection and
            // isCollisionDetected; level 4 needs isCollisionDetected and either syringe tool. Only
            // levels 1 and 2 start the stroke timer.
            if (UIController.instance.levelNumber == 1)
            {
                if (MoveToolForLevel1.instance.currentSelectedTool == ToolLevel1.PushInjection&& MoveToolForLevel1.instance.isInjectionDetected)
                {

                    Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    if (pistonCollider.bounds.Contains(touchPos))
                    {
                        timer = Time.time;
                        isSwipe = true;

                    }


                  


                }
            }



            if (UIController.instance.levelNumber == 2)
            {
                if (MoveToolForLevel2.instance.currentSelectedTool == ToolLevel2.PushInjection
                    && MoveToolForLevel2.instance.isCollisionDetected)
                {

                    Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    if (pistonCollider.bounds.Contains(touchPos))
                    {
                        timer = Time.time;
                        isSwipe = true;
                      
                    }
                }

            }

            if (UIController.instance.levelNumber == 4)
            {
                if (MoveToolForLevel4.instance.isCollisionDetected)
                {

                    if (MoveToolForLevel4.instance.currentSelectedTool == ToolLevel4.PushInjection || MoveToolForLevel4.instance.currentSelectedTool == ToolLevel4.PullInjection)
                    {

                        Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                        if (pistonCollider.bounds.Contains(touchPos))
                        {
                            isSwipe = true;
                          
                        }
                    }
                }


            }


        }

        if (Input.GetMouseButton(0))
        {
           

            Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
           


            // Nothing moves while the pointer is off the piston and dragStartPosition stays put,
            // so on re-entering, the whole y change since the last processed frame applies at
            // once.
            if (pistonCollider.bounds.Contains(touchPos))
            {

                dragEndPosition = touchPos.y;

                //Pull
                if (dragEndPosition - dragStartPosition < 0)
                {
                    // Downward drag. On level 1 with PushInjection the piston rises by the
                    // distance the pointer fell, staying between startPosition and
                    // boundFirstPosition.
                    if (UIController.instance.levelNumber == 1)
                    {
                        if (MoveToolForLevel1.instance.currentSelectedTool == ToolLevel1.PushInjection)
                        {

                            //Clamp
                            if (piston.localPosition.y >= startPosition.y)
                            {
                                if (piston.localPosition.y <= boundFirstPosition.y)
                                {
                                    float pistonY = piston.localPosition.y - (dragEndPosition - dragStartPosition);
                                    piston.localPosition = new Vector3(0f, pistonY, 0f);

                                    // Example with boundlastPostion.y = -1.3: ratio about -0.654,
                                    // so a piston at -0.65 gives 0.425 and one at -1.3 gives 0.85.
                                    float liquidScale = (0.85f / boundlastPostion.y) * pistonY;
                                    liquid.localScale = new Vector3(1f, liquidScale, 1f);
                                }
                            }



                            // Overshoot snaps back; reaching boundFirstPosition ends the stroke
                            // and judges its timing at once.
                            if (piston.localPosition.y < startPosition.y)
                            {
                                piston.localPosition = new Vector3(startPosition.x, startPosition.y, 0);
                            }
                            else if (piston.localPosition.y > boundFirstPosition.y)
                            {
                                piston.localPosition = new Vector3(boundFirstPosition.x, boundFirstPosition.y, 0);

                                CheckErrorMessage();
                            }



                        }
                        else if (MoveToolForLevel1.instance.currentSelectedTool == ToolLevel1.Ampule)
                        {
                           // Level 1 Ampule, level 2 AttachAmpule and level 4 Ampule pull without
                           // isSwipe; level 4 PullInjection needs it.
                           Pull();
                           
                        }
                    }



                    if(UIController.instance.levelNumber ==2)
                    {
                        if (MoveToolForLevel2.instance.currentSelectedTool == ToolLevel2.AttachAmpule)
                        {
                            Pull();
                        }
                    }



                    if (UIController.instance.levelNumber == 4)
                    {
                       

                        if (MoveToolForLevel4.instance.currentSelectedTool == ToolLevel4.Ampule)
                        {
                            Pull();
                        }

                        if (isSwipe)
                        {
                            if (MoveToolForLevel4.instance.currentSelectedTool == ToolLevel4.PullInjection)
                            {

                                Pull();
                            }
                        }

                    }


                }

                if (dragEndPosition - dragStartPosition > 0)
                {

                    if (UIController.instance.levelNumber == 2)
                    {
                        if (MoveToolForLevel2.instance.currentSelectedTool == ToolLevel2.PushInjection)
                        {
                            if (isSwipe)
                            {
                                // Pushes on levels 2 and 4 set the lower limit to -1.3 every frame
                                // before moving.
                                startPosition = new Vector2(0f, -1.3f);
                                Push();
                            }
                        }



                    }

                    if (UIController.instance.levelNumber == 4)
                    {
                        if (MoveToolForLevel4.instance.currentSelectedTool == ToolLevel4.PushInjection)
                        {
                           
                            if (isSwipe)
                            {
                                startPosition = new Vector2(0f, -1.3f);
                                
                                Push();
                            }


                        }
                    }

                }


                dragStartPosition = dragEndPosition;
            }
        }



        // Release restores sprite order and judges the stroke; if reaching the bound already
        // judged it, isSwipe is false and nothing more happens.
        if (Input.GetMouseButtonUp(0))
        {
            ChangeSpriteOrder("up");
            CheckErrorMessage();


        }
    }




    /// <summary>
    /// Acts only on an armed stroke on level 1: it shows errorText, clears isInjectionDetected and
    /// times the stroke from the press. Over 1.5 s or under 0.5 s selects ShowText value 2 or 0,
    /// refills the syringe and lerps it back; in between, LerpInjection starts. Example: judged 0.8
    /// s after the press starts LerpInjection.
    /// </summary>
    void CheckErrorMessage()
    {
        if(isSwipe)
        {
            if (UIController.instance.levelNumber == 1)
            {
                MoveToolForLevel1.instance.errorText.SetActive(true);
                MoveToolForLevel1.instance.isInjectionDetected = false;

                if (Time.time - timer > maxTime)
                {
                   
                    MoveToolForLevel1.instance.errorText.GetComponent<ShowText>().DefaultValue(2);
                    DefaultPositionForPush();
                    StartCoroutine(MoveToolForLevel1.instance.LerpInjection1DefaultPosition());
                }
                else if (Time.time - timer < minTime)
                {
                    MoveToolForLevel1.instance.errorText.GetComponent<ShowText>().DefaultValue(0);

                    DefaultPositionForPush();
                    StartCoroutine(MoveToolForLevel1.instance.LerpInjection1DefaultPosition());
                }
                else
                {
                    Debug.Log("Called :" );
                    StartCoroutine(MoveToolForLevel1.instance.LerpInjection());
                }

            }
        }

        // Always disarms, so a stroke is judged at most once.
        isSwipe = false;
    }

    /// <summary>
    /// Lowers the piston by the frame's y change while it lies between boundlastPostion and
    /// startPosition, then clamps or steps.
    /// </summary>
    void Pull()
    {
        if (piston.localPosition.y <= startPosition.y)
        {
            if (piston.localPosition.y >= boundlastPostion.y)
            {

                float pistonY = piston.localPosition.y + (dragEndPosition - dragStartPosition);
                piston.localPosition = new Vector3(0f, pistonY, 0f);

                float liquidScale = (0.85f / boundlastPostion.y) * pistonY;
                liquid.localScale = new Vector3(1f, liquidScale, 1f);
            }
        }

        // Level 4 PullInjection fills in steps: limit = (first − range/3) × (counterForEachTool +
        // 1), not below boundlastPostion.y. Example with bounds -0.15 and -1.3: range 1.15, base
        // about -0.533; counter 0 gives -0.533, counter 1 about -1.067, counter 2 gives -1.6,
        // clamped to -1.3.
        if (UIController.instance.levelNumber == 4 && MoveToolForLevel4.instance.currentSelectedTool == ToolLevel4.PullInjection)
        {

            float neededValue = boundFirstPosition.y - boundlastPostion.y;
            float counterForSyringe = MoveToolForLevel4.instance.counterForEachTool;

            float newValue = 0;
            newValue = (boundFirstPosition.y - neededValue / 3);
            newValue = (counterForSyringe + 1) * newValue;

            if (newValue < boundlastPostion.y)
                newValue = boundlastPostion.y;


            if (piston.localPosition.y > newValue)//if mouth is filled
            {

            }
            else
            {

                // At the limit with counterForMouth above 0, the piston snaps there, the liquid is
                // set, the collider is disabled and collideObject scaled down; with
                // counterForMouth at 0 it keeps following the drag.
                if (MoveToolForLevel4.instance.counterForMouth > 0)
                {
                   
                    piston.localPosition = new Vector3(piston.localPosition.x, newValue, 0f);
                    float liquidScale = (0.85f / boundlastPostion.y) * newValue;
                    liquid.localScale = new Vector3(1f, liquidScale, 1f);
                    
                    piston.GetComponent<BoxCollider2D>().enabled = false;
                    
                    StartCoroutine(MoveToolForLevel4.instance.ScaleDownObject(MoveToolForLevel4.instance.collideObject, 0));
                }
            }
               
            
        }
        else
        {

            // Clamping: above startPosition returns to it; below boundlastPostion the liquid is
            // full and the filling steps of levels 1, 2 and 4 send ampule and syringe back.
            if (piston.localPosition.y > startPosition.y)
            {
                liquid.localScale = new Vector3(1f, (0.85f / boundlastPostion.y) * startPosition.y, 1f);
                piston.localPosition = new Vector3(startPosition.x, startPosition.y, 0);

           


            }
            else if (piston.localPosition.y < boundlastPostion.y)
            {
                piston.localPosition = new Vector3(boundlastPostion.x, boundlastPostion.y, 0);
                liquid.localScale = new Vector3(1f, 0.85f, 1f);
             

                if (UIController.instance.levelNumber == 1)
                {
                    if (MoveToolForLevel1.instance.currentSelectedTool == ToolLevel1.Ampule)
                    {

                        StartCoroutine(MoveToolForLevel1.instance.LerpAmpuleToDefaultPosition());
                        StartCoroutine(MoveToolForLevel1.instance.LerpInjectionToDefaultPosition());

                        MoveToolForLevel1.instance.arrow.SetActive(false);
                    }
                }
                else if (UIController.instance.levelNumber == 2)
                {

                    if (MoveToolForLevel2.instance.currentSelectedTool == ToolLevel2.AttachAmpule)
                    {
                        pistonCollider.enabled = false;
                        StartCoroutine(MoveToolForLevel2.instance.LerpAmpuleToDefaultPosition());
                        StartCoroutine(MoveToolForLevel2.instance.LerpInjectionToDefaultPosition());

                        MoveToolForLevel2.instance.arrow.SetActive(false);
                    }
                }
                else if (UIController.instance.levelNumber == 4)
                {

                    if (MoveToolForLevel4.instance.currentSelectedTool == ToolLevel4.Ampule)
                    {
                        pistonCollider.enabled = false;

                        StartCoroutine(MoveToolForLevel4.instance.LerpAmpuleToDefaultPosition());
                        StartCoroutine(MoveToolForLevel4.instance.LerpInjectionToDefaultPosition());
                    }
                }


            }

        }
    }
    /// <summary>
    /// Mirror of Pull: raises the piston by the frame's y change while it lies between
    /// startPosition and boundFirstPosition.
    /// </summary>
    void Push()
    {
        if (piston.localPosition.y >= startPosition.y)
        {
            if (piston.localPosition.y <= boundFirstPosition.y)
            {
                float pistonY = piston.localPosition.y + (dragEndPosition - dragStartPosition);
                piston.localPosition = new Vector3(0f, pistonY, 0f);

                float liquidScale = (0.85f / boundlastPostion.y) * pistonY;
                liquid.localScale = new Vector3(1f, liquidScale, 1f);
            }
        }



        // Level 4 PushInjection empties in steps: limit = startPosition.y − (counterForEachTool +
        // 1) × (last + range/2), not above boundFirstPosition.y. Example with start -1.3 and
        // bounds -0.15 and -1.3: the factor is -0.725; counter 0 gives -0.575, counter 1 gives
        // 0.15, clamped to -0.15.
        if (UIController.instance.levelNumber == 4 && MoveToolForLevel4.instance.currentSelectedTool == ToolLevel4.PushInjection)
        {

            float neededValue = boundFirstPosition.y - boundlastPostion.y;
            float counterForSyringe = MoveToolForLevel4.instance.counterForEachTool;

            float newValue = 0;
            newValue = (boundlastPostion.y + neededValue / 2);
            newValue = (startPosition.y) - (counterForSyringe + 1) * newValue;
            
            if (newValue > boundFirstPosition.y)
                newValue = boundFirstPosition.y;


            if (piston.localPosition.y < newValue)//if mouth is filled
            {

            }
            else
            {
                if (MoveToolForLevel4.instance.counterForMouth>0)
                {
                   

                    piston.localPosition = new Vector3(piston.localPosition.x, newValue, 0f);
                    float liquidScale = (0.85f / boundlastPostion.y) * newValue;
                    liquid.localScale = new Vector3(1f, liquidScale, 1f);

                    piston.GetComponent<BoxCollider2D>().enabled = false;

                    StartCoroutine(MoveToolForLevel4.instance.ScaleDownObject(MoveToolForLevel4.instance.collideObject, 0));
                }
            }
            // Level 4 pushes skip the general clamping below.
            return;

        }


        if (piston.localPosition.y < startPosition.y)
        {
            piston.localPosition = new Vector3(startPosition.x, startPosition.y, 0);
            float ratio = (0.85f / boundlastPostion.y);
            liquid.localScale = new Vector3(1f, ratio* startPosition.y, 1f);
        }
        else if (piston.localPosition.y > boundFirstPosition.y)
        {
            // Reaching the upper bound in level 2's PushInjection step enables the next tool.
            piston.localPosition = new Vector3(boundFirstPosition.x, boundFirstPosition.y, 0);
            float ratio = (0.85f / boundlastPostion.y);
            liquid.localScale = new Vector3(1f, ratio * boundFirstPosition.y, 1f);

            if (UIController.instance.levelNumber == 2)
            {
                if (MoveToolForLevel2.instance.currentSelectedTool == ToolLevel2.PushInjection)
                {
                    MoveToolForLevel2.instance.EnablePart2Tool();
                }
            }



        }

    }

    /// <summary>
    /// Empty syringe: no liquid and the piston at the top bound, where the pull starts.
    /// </summary>
    public void DefaultPositionForPull()
    {
        liquid.localScale = Vector3.zero;
        piston.localPosition = new Vector3(0f, boundFirstPosition.y, 0f);
        startPosition = piston.localPosition;

    }

    /// <summary>
    /// Full syringe: 0.85 liquid, which matches the ratio formula, and the piston at the bottom
    /// bound, where the push starts.
    /// </summary>
    public void DefaultPositionForPush()
    {
        liquid.localScale = new Vector3(1f, .85f, 1f);
        piston.localPosition = new Vector3(0f, boundlastPostion.y, 0f);
        startPosition = piston.localPosition;
    }
}
