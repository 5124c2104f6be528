/*
 * Central singleton for the UI screens. Awake indexes each direct child by name in dCanvas, and
 * ActivatePage hides them all before showing one by name. Play and level-complete flows pick a
 * random unlocked level and a random character, then move through the reception, level start,
 * store and game play pages. Other components use instance to reach shared flags and objects such
 * as toolBag, arrow and allAssetClicked. Start shows the loading page for 2.5 seconds before the
 * main menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms.GameCenter;


public class UIController : MonoBehaviour 
{
	/// <summary>
	/// curtain and levelIcon need at least this many children; levelStartBG and levelPopUpSprite
	/// are indexed by levelNumber - 1.
	/// </summary>
	private const int TotalLevel = 4;

	public Sprite[] levelStartBG;
	public int levelNumber;

	[Header("Reception Page Variable")]
	[Space(5.0f)]
	public UnityEngine.UI.Image levelStartBGObject;
	public GameObject arrow;

	public Transform characterUI;
	public Transform curtain;
	public Transform levelIcon;
	public GameObject navigationButton;
	public GameObject levelpopup;

	/// <summary>
	/// Set by ActivateCharacter to 0 through 3. TaskCompleted uses it to pick the same child in
	/// GameController.instance.allCharacter.
	/// </summary>
	public static int characterId;

	public Sprite[] soundSprite;
	public Sprite[] levelPopUpSprite;
	public UnityEngine.UI.Image soundButton;
	public bool isSoundOn;

	public bool allAssetClicked;
	public GameObject[] receptionPagePart;
	public GameObject[] donePagePart;

	[Space(5.0f)]
	[Header("store Page Variable")]
	public Transform allAsset;
	public Transform toolBag;
	
	[Space(5.0f)]
	[Header("Done Panel Variable")]
	public GameObject donePanel;
	public UnityEngine.UI.Text infoText;
	public GameObject congratulationText;
	public GameObject candy;

	[Space(5.0f)]
	[Header("Game Play Page Variable")]
	public UnityEngine.UI.Image tutorial;
	public Transform particleEffect;

	public bool isTaskCompleted;

	public static UIController instance;
	public string moreAppURL;

	/// <summary>
	/// Kept between 1 and TotalLevel by LevelCompleteDoneClicked and used as the upper bound for
	/// the random level.
	/// </summary>
	public int lastUnlockedLevelNumber = 1;

	public Dictionary <string, GameObject> dCanvas = new Dictionary <string, GameObject>();

	private void Awake()
	{
		instance = this;

		foreach(RectTransform child in transform)
		{
			// Dictionary.Add throws on a duplicate key, so sibling pages need unique names.
			dCanvas.Add(child.name, child.gameObject);
		}

		// With this off, Unity reports at most one touch at a time.
		Input.multiTouchEnabled = false;
	}

	private void Start ()
	{
		isSoundOn = true;

		Admob.instance.HideBanner ();
		ActivatePage ("LoadingPage");

		StartCoroutine (EnableMainMenuPage (2.5f));
	}

	private void Update()
	{

	}

	public void ActivatePage(string name)
	{
		foreach(RectTransform child in transform)
		{
			child.gameObject.SetActive(false);
		}

		// An unknown name throws KeyNotFoundException after every page has already been hidden.
		dCanvas[name].SetActive(true);

		switch (name) 
		{
		case "ReceptionPage":
			ReceptionPageInitiator ();
			break;
		case "MainMenuPage":
			Admob.instance.HideBanner ();
			break;
		default:
			break;
		}
	}


	public void PlayButtonClicked()
	{
		ChangeLevelNumber ();
		ActivateCharacter ();
		ActivatePage("ReceptionPage");
	}


	public void SoundButtonClicked()
	{
		// GameObject.Find returns null for a missing or inactive object, and the GetComponent call
		// on it would then throw.
		AudioSource backgroundMusic = GameObject.Find ("Background Music").GetComponent <AudioSource> ();
		AudioSource buttonClickSound = GameObject.Find("Button Click").GetComponent <AudioSource>();

		if (isSoundOn) 
		{
			// soundSprite[1] is shown while sound is off and soundSprite[0] while it is on.
			soundButton.sprite = soundSprite [1];

			buttonClickSound.enabled = false;
			backgroundMusic.enabled = false;
			backgroundMusic.Pause ();

			isSoundOn = false;
		} 
		else 
		{
			soundButton.sprite = soundSprite [0];

			isSoundOn = true;

			buttonClickSound.enabled = true;
			backgroundMusic.enabled = true;
			backgroundMusic.Play ();
		}
	}

	void ActivateCharacter()
	{
		// The integer Random.Range excludes its maximum, so the id is 0 to 3; characterUI needs at
		// least four children.
		characterId = Random.Range (0, 4);

		for (int i = 0; i < characterUI.childCount; i++) 
		{
			characterUI.GetChild (i).gameObject.SetActive (false);
		}

		characterUI.GetChild (characterId).gameObject.SetActive (true);
	}

	void ChangeLevelNumber()
	{
		SaveData.RetrieveLastLevel ();

		// The +1 makes the maximum reachable: with 3 unlocked, the result is 1, 2 or 3.
		levelNumber = Random.Range (1, lastUnlockedLevelNumber + 1);
	}

	public void MoreAppButtonClicked()
	{
		Application.OpenURL (moreAppURL);
	}


	public void ReceptionNextButtonClicked()
	{
		// Acts only once the character stands at x = 0. WalkAnimation sets that value exactly, so
		// the equality check can match.
		if(characterUI.GetChild (characterId).GetComponent<RectTransform> ().anchoredPosition.x == 0.0f)
		{				
			levelStartBGObject.sprite = levelStartBG [levelNumber-1];

			arrow.SetActive (false);
			navigationButton.SetActive (false);
			levelpopup.SetActive (false);

			// WalkAnimation then walks the character off and opens LevelStartPage when it is gone.
			characterUI.GetChild (characterId).GetComponent<WalkAnimation> ().HideCharacter ();
		}
	}

	public void ReceptionBackButtonClicked()
	{
		arrow.SetActive (false);
		ActivatePage ("MainMenuPage");
	}


	private void ReceptionPageInitiator()
	{
		Admob.instance.ShowBanner ();
		// After a completed task, the reception shows the done parts; otherwise it resets the
		// level board below.
		if (isTaskCompleted) 
		{
			for (int i = 0; i < donePagePart.Length; i++) 
			{
				donePagePart [i].SetActive (true);
			}

			for (int j = 0; j < receptionPagePart.Length; j++) 
			{
				receptionPagePart [j].SetActive (false);
			}
		} 
		else 
		{
			for (int i = 0; i < receptionPagePart.Length; i++) 
			{
				receptionPagePart [i].SetActive (true);
			}

			for (int j = 0; j < donePagePart.Length; j++) 
			{
				donePagePart [j].SetActive (false);
			}

			// Locks all TotalLevel slots first: curtain image on, and the inner images of curtain
			// and icon off.
			for (int i = 0; i < TotalLevel; i++) 
			{
				curtain.GetChild (i).GetComponent<UnityEngine.UI.Image> ().enabled = true;
				curtain.GetChild (i).GetChild (0).GetComponent<UnityEngine.UI.Image> ().enabled = false;
				levelIcon.GetChild (i).GetChild (0).GetComponent<UnityEngine.UI.Image> ().enabled = false;
			}

			// Then unlocks the first slots. With 2 unlocked, slots 0 and 1 open while 2 and 3 stay
			// curtained.
			for (int i = 0; i < lastUnlockedLevelNumber; i++) 
			{
				curtain.GetChild (i).GetComponent<UnityEngine.UI.Image> ().enabled = false;
				curtain.GetChild (i).GetChild (0).GetComponent<UnityEngine.UI.Image> ().enabled = true;
				levelIcon.GetChild (i).GetChild (0).GetComponent<UnityEngine.UI.Image> ().enabled = true;
			}

			// Hidden here; WalkAnimation turns these on when the character arrives and no task is
			// complete.
			navigationButton.SetActive (false);
			levelpopup.SetActive (false);

			levelpopup.GetComponent<UnityEngine.UI.Image> ().sprite = levelPopUpSprite [levelNumber - 1];

			GameController.instance.SplitAssetValue (levelNumber - 1);

			arrow.GetComponent<Arrow> ().startPos = new Vector3 (250.0f, -270.0f, 0.0f);
			// The negative y scale flips the arrow relative to the 1.5 that ShowArrow uses.
			arrow.transform.localScale = new Vector3 (1.2f, -1.5f, 1.0f);
		}
	}


	public void LevelStartNextButtonClicked()
	{
		ActivatePage ("StorePage");

		for (int i = 0; i < toolBag.GetChild (0).childCount; i++) 
		{
			toolBag.GetChild (0).GetChild (i).gameObject.SetActive (false);
		}

		// Parks the bag at y -1113, below the -1000 threshold ShowArrow needs before it shows the
		// arrow.
		toolBag.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0.0f, -1113.0f);

		StartCoroutine (ShowArrow (1.0f));
	}


	public void LevelStartBackButtonClicked()
	{
		ChangeLevelNumber ();
		ActivateCharacter ();
		ActivatePage ("ReceptionPage");
	}


	public void DoneButtonClicked()
	{
		// One button serves two pages. From the store it starts game play; otherwise it marks the
		// task complete, and the reception then shows its done parts.
		if (dCanvas ["StorePage"].activeInHierarchy) 
		{
			ActivatePage ("GamePlayPage");
			GameController.instance.ChangeLevelProperties ();
		} 
		else 
		{
			isTaskCompleted = true;
			ActivatePage ("ReceptionPage");
		}
	}

	public void AssetButtonClicked(int id)
	{
		toolBag.GetComponent <Animation>().Play ("ShowToolBag");

		toolBag.GetChild (0).GetChild (id).gameObject.SetActive (false);
		// Toggling off then on reruns the child's OnEnable, even if it was already active.
		toolBag.GetChild (0).GetChild (id).gameObject.SetActive (true);
	
		arrow.SetActive (false);

		allAssetClicked = GameController.instance.CheckAllAssetClicked (id);

		// Stops only coroutines started on this component, such as the ShowArrow from
		// LevelStartNextButtonClicked. A ShowArrow started by ScalingEffect runs on that component
		// and continues.
		StopAllCoroutines ();
	}

	public IEnumerator ShowArrow(float waitSec)
	{
		yield return new WaitForSeconds (waitSec);

		int id = GameController.instance.AssetIndexValue ();

		// A negative index from AssetIndexValue leaves the arrow as it is.
		if(id >= 0)
		{
			Vector3 pos = allAsset.GetChild (id).GetComponent<RectTransform> ().anchoredPosition;

			// An asset at (300, 0) gives startPos (300, -200) and nextPosition (300, -100).
			pos = new Vector3(pos.x, pos.y - 200.0f, pos.z);

			arrow.GetComponent<Arrow> ().startPos = pos;
			arrow.GetComponent<Arrow> ().nextPosition = new Vector3(pos.x, pos.y + 100.0f, pos.z); 

			arrow.transform.localScale = new Vector3 (1.2f, 1.5f, 1.0f);

			// Shown only while the bag is not animating and is parked below -1000.
			if (!toolBag.GetComponent<Animation> ().isPlaying) 
			{
				if(toolBag.GetComponent<RectTransform> ().anchoredPosition.y < -1000.0f)
				{
					arrow.SetActive (true);
				}
			}
		}
	}
	
	public void LevelCompleteDoneClicked()
	{
		isTaskCompleted = false;
		GameController.instance.allComponent.GetChild (levelNumber - 1).gameObject.SetActive (false);

		Debug.Log("level Number : " + levelNumber + " last unlock : " + lastUnlockedLevelNumber);
		// Only finishing the newest unlocked level unlocks another, up to TotalLevel. With 2
		// unlocked, finishing level 2 gives 3; replaying level 1 keeps 2.
		if(levelNumber == lastUnlockedLevelNumber && lastUnlockedLevelNumber < TotalLevel)
		{
			lastUnlockedLevelNumber = lastUnlockedLevelNumber + 1;
		}

		SaveData.SaveLastLevel ();

		ChangeLevelNumber ();
		ActivateCharacter ();
		ActivatePage ("ReceptionPage");
	}
	
	public void ActivateDonePanel()
	{
		toolBag.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0.0f, -1113.0f);

		if (allAssetClicked) 
		{
			infoText.text = "You have finished the preparation.Please start the injection now.";
			congratulationText.SetActive (false);

			// Cleared, so the next call takes the treatment branch unless the flag is set again.
			allAssetClicked = false;
		} 
		else
		{
			// The page key must match a direct child's name.
			ActivatePage ("Done Button Panel");

			infoText.text = "You have completed the treatment...!";
			congratulationText.SetActive (true);
		}

		donePanel.SetActive (true);
	}

	IEnumerator EnableMainMenuPage(float waitSec)
	{
		yield return new WaitForSeconds (waitSec);

		ActivatePage ("MainMenuPage");
	}

	public IEnumerator TaskCompleted()
	{
		Admob.instance.ShowInterstitial ();

		yield return new WaitForSeconds (0.2f);

		Transform character = GameController.instance.allCharacter.GetChild (characterId);
		// The smile plays only if that character is active in the hierarchy.
		if (character.gameObject.activeInHierarchy) 
		{
			character.GetComponent<CharacterAnimation> ().SmilyFace ();
		}

		if (isSoundOn) 
		{
			AudioSource jingleSound = GameObject.Find ("Jingle").GetComponent<AudioSource> ();
			jingleSound.Play ();
		}

		candy.SetActive (true);
		yield return null;
	}
}
