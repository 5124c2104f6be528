/*
 * Moves the object along its own up axis at 6 units per second from its Awake position, restored
 * on every enable; above world y 9 it shows the done panel and deactivates itself.
 */
using UnityEngine;

public class MoveCandy : MonoBehaviour
{

    Vector3 defaultPosition;

    void Awake()
    {
        defaultPosition = transform.position;
    }

    void OnEnable()
    {
        transform.position = defaultPosition;
    }


    void Start()
    {
       

    }
	
	// Update is called once per frame
	void Update ()
    {

        transform.Translate(Time.deltaTime * 6 * Vector3.up);

        if(transform.position.y>9)
        {
            UIController.instance.ActivateDonePanel();
            gameObject.SetActive(false);
        }
	}
}
