/*
 * Moves a 3D object called glass from an on-screen joystick. Pointer down and drag turn the touch
 * point inside the background image into an input vector of length at most 1 and move the knob to
 * match. Each frame, Update moves glass by that input and clamps it inside the camera view at
 * glass's depth. Releasing the pointer clears the input.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class VirtualJoystick : MonoBehaviour,IDragHandler,IPointerUpHandler,IPointerDownHandler
{
	public static VirtualJoystick instance;

	private UnityEngine.UI.Image bgImage;
	private UnityEngine.UI.Image joyStickImage;

	/// <summary>
	/// x holds the horizontal input and z the vertical; y stays 0.
	/// </summary>
	Vector3 inputVector;

	public Vector3 prevPos;

	Vector3 destinationPoint;

	public GameObject glass;
	public GameObject target;

	public bool isReadched;
	public bool collisionDetected;

	private float leftBorder;
	private float rightBorder;
	private float upBorder;
	private float downBorder;

	private float horizontalOffset;
	private float verticalOffset;

	private float cameraZValue = 6.3f;


	private void OnEnable()
	{
		// Awake has already run for this component, so joyStickImage is set when this resets the
		// knob.
		glass.transform.localPosition = Vector3.zero;

		collisionDetected = false;
		isReadched = false;

		inputVector = Vector3.zero;
	
		joyStickImage.rectTransform.anchoredPosition = Vector2.zero;


		// The camera-to-glass depth makes the viewport corners map onto glass's plane.
		float distance = (glass.transform.position - Camera.main.transform.position).z;

		leftBorder = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, distance)).x ;
		rightBorder = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, distance)).x ;
		
		// upBorder comes from viewport y 0, the bottom, and downBorder from y 1, the top; the
		// clamp uses them as minimum and maximum.
		upBorder = Camera.main.ViewportToWorldPoint (new Vector3 (0, 0, distance)).y ;
		downBorder = Camera.main.ViewportToWorldPoint (new Vector3 (0, 1, distance)).y ;


		// Half the rendered size keeps the whole object, not just its centre, inside the borders.
		horizontalOffset = glass.renderer.bounds.size.x / 2.0f;
		verticalOffset   = glass.renderer.bounds.size.y / 2.0f;
	}

	private void Awake()
	{
		bgImage = GetComponent<UnityEngine.UI.Image> ();
		joyStickImage = transform.GetChild(0).GetComponent<UnityEngine.UI.Image>();
	}

	void Update()
	{
		if (inputVector != Vector3.zero && !collisionDetected) 
		{			
			// The step is per frame: at 60 fps a full push moves about 3 units per second.
			glass.transform.position += new Vector3(0.05f * Horizontal(), 0.05f * Vertical(), cameraZValue);



			// Assigning a Vector2 sets z to 0, so the local z is restored to cameraZValue below.
			glass.transform.position = new Vector2(
				
				Mathf.Clamp(glass.transform.position.x, leftBorder + horizontalOffset, rightBorder - horizontalOffset),
				Mathf.Clamp(glass.transform.position.y, upBorder + verticalOffset, downBorder - verticalOffset));
			
			
			Vector3 s = glass.transform.localPosition;
			s.z = cameraZValue;

			glass.transform.localPosition = s;
		}
	}

	public virtual void OnDrag(PointerEventData ped)
	{
		Vector2 position;
		if (RectTransformUtility.ScreenPointToLocalPointInRectangle(bgImage.rectTransform, ped.position, ped.pressEventCamera, out position)) 
		{
			// Dividing by the size and doubling maps a centred pivot to -1..1. A point 50 right of
			// centre on a 200-wide background gives 0.25, then 0.5.
			position.x = position.x / bgImage.rectTransform.sizeDelta.x;
			position.y = position.y / bgImage.rectTransform.sizeDelta.y;

			inputVector = new Vector3 (position.x * 2 , 0, position.y * 2);

			// Limited to length 1, so diagonals move no faster than straight pushes.
			inputVector = (inputVector.magnitude > 1.0f) ? inputVector.normalized : inputVector;

			// The knob sits at most half the background size from the centre.
			joyStickImage.rectTransform.anchoredPosition = new Vector3(inputVector.x*(bgImage.rectTransform.sizeDelta.x/2),
			                                                    inputVector.z*(bgImage.rectTransform.sizeDelta.y/2));
		}
	}

	
	public virtual void OnPointerDown(PointerEventData ped)
	{
		OnDrag(ped);
	}
	
	public virtual void OnPointerUp(PointerEventData ped)
	{
		prevPos = Vector3.zero;
		inputVector = Vector3.zero;
		joyStickImage.rectTransform.anchoredPosition = Vector3.zero;
	}

	public float Horizontal()
	{
		// When this component sums to zero, the value falls back to the Horizontal input axis.
		if (inputVector.x + prevPos.x != 0) 
		{
			return inputVector.x + prevPos.x;
		}
		else
		{
			return Input.GetAxis("Horizontal");
		}
	}
	
	public float Vertical()
	{
		if (inputVector.z + prevPos.z != 0) 
		{
			return inputVector.z + prevPos.z;
		}
		else
		{
			return Input.GetAxis("Vertical");
		}
	}
}
