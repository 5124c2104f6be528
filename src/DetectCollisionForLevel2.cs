/*
 * Handles trigger contacts for a level 2 tool's child collider, and acts only while
 * MoveToolForLevel2.instance.toolSelected is set. The target's name, the current ToolLevel2 value
 * and sometimes this collider's own name pick one branch. That branch clears toolSelected,
 * disables the parent tool's BoxCollider2D, and hands control to a MoveToolForLevel2 routine
 * (ChangeTool, LerpAmpule, ChangeSalineStand or LerpObjectUpward) or to Cotton.UpDown. Because the
 * flag is cleared first, further contacts during the hand-off are ignored.
 */
using UnityEngine;

public class DetectCollisionForLevel2 : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (MoveToolForLevel2.instance.toolSelected)
        {
            if (other.gameObject.name == "Base Collider")
            {
                // The own-name check means only the child named injection Collider can complete
                // this drop; other children of the tool touching the base do nothing.
                if (MoveToolForLevel2.instance.currentSelectedTool == ToolLevel2.Injection && name == "injection Collider")
                {
                    MoveToolForLevel2.instance.toolSelected = false;
                    // The parent's collider is disabled so the tool can't be grabbed again, and
                    // then the tool is snapped to a fixed world position.
                    transform.parent.GetComponent<BoxCollider2D>().enabled = false;
                    transform.parent.position = new Vector3(-0.5f, -1.4f, 0f);
                    MoveToolForLevel2.instance.ChangeTool();
                }
            }

            else if (other.gameObject.name == "injection Collider")
            {
                if (MoveToolForLevel2.instance.currentSelectedTool == ToolLevel2.AttachAmpule)
                {
                    MoveToolForLevel2.instance.toolSelected = false;
                    transform.parent.GetComponent<BoxCollider2D>().enabled = false;
                    StartCoroutine(MoveToolForLevel2.instance.LerpAmpule());
                }
            }

            else if (other.gameObject.name == "Saline Stand Collider")
            {
                if (MoveToolForLevel2.instance.currentSelectedTool == ToolLevel2.Saline)
                {
                    MoveToolForLevel2.instance.toolSelected = false;
                    transform.parent.GetComponent<BoxCollider2D>().enabled = false;
                    MoveToolForLevel2.instance.ChangeSalineStand();
                }
            }

            // This starts a new if chain, not an else if, but it tests different target names than
            // the chain above, so one contact still runs at most one branch.
            if (other.gameObject.name == "Collider")
            {
                if (MoveToolForLevel2.instance.currentSelectedTool == ToolLevel2.AttachInjection && name == "injection Collider")
                {
                    MoveToolForLevel2.instance.toolSelected = false;
                    transform.parent.GetComponent<BoxCollider2D>().enabled = false;
                    MoveToolForLevel2.instance.ChangeTool();
                    StartCoroutine(MoveToolForLevel2.instance.LerpObjectUpward(transform.parent.gameObject));
                }
            }

            else if (other.gameObject.name == "Hand Collider")
            {
                if (MoveToolForLevel2.instance.currentSelectedTool == ToolLevel2.Cotton && name == "Cotton Collider")
                {
                    MoveToolForLevel2.instance.toolSelected = false;
                    Vector3 handPosition = MoveToolForLevel2.instance.handCollider.transform.position;
                    // Example: a hand at (2, 1, 0) gives start (3, 1.2, 0) and end (2.96, 1.4, 0),
                    // the two points passed to Cotton.UpDown.
                    Vector3 start = handPosition + new Vector3(1f, 0.2f, 0f);
                    Vector3 end = handPosition + new Vector3(0.96f, 0.4f, 0f);
                    // Both this collider and the parent's are disabled so the cotton can't
                    // retrigger this handler while it is animated over the hand.
                    GetComponent<BoxCollider2D>().enabled = false;
                    MoveToolForLevel2.instance.hand.SetActive(false);
                    transform.parent.GetComponent<BoxCollider2D>().enabled = false;
                    StartCoroutine(transform.parent.GetComponent<Cotton>().UpDown(start, end));
                }

                else if (MoveToolForLevel2.instance.currentSelectedTool == ToolLevel2.Syringe)
                {
                    MoveToolForLevel2.instance.toolSelected = false;
                    transform.parent.GetComponent<BoxCollider2D>().enabled = false;
                    StartCoroutine(MoveToolForLevel2.instance.LerpObjectUpward(transform.parent.gameObject));
                    MoveToolForLevel2.instance.ChangeTool();
                }

                else if (MoveToolForLevel2.instance.currentSelectedTool == ToolLevel2.BandAid)
                {
                    MoveToolForLevel2.instance.toolSelected = false;
                    // The band-aid is placed exactly on the hand collider's position, and then the
                    // hand is hidden and the clock shown.
                    transform.parent.position = other.transform.position;
                    transform.parent.GetComponent<BoxCollider2D>().enabled = false;
                    MoveToolForLevel2.instance.ChangeTool();
                    MoveToolForLevel2.instance.hand.SetActive(false);
                    MoveToolForLevel2.instance.clock.gameObject.SetActive(true);
                }
            }
        }
    }
}
