/*
 * A shared notice or yes/no question, reached through static methods on the one instance that
 * registered itself in Awake. Initialize fills the text, sizes the box to the content and shows
 * either the left and right buttons or only the middle one. Each button closes the screen and then
 * raises its static event, which callers subscribe to before opening it and must unsubscribe from
 * themselves.
 */
using UnityEngine;

public class InformationScreenController : MonoBehaviour 
{
	//-------------------------------
	// Fields
	//-------------------------------

	public UILabel Header;
	public UILabel Content;
	public UISprite ContentContainer;
	public Transform ButtonContainer;
	public GameObject ButtonRight;
	public GameObject ButtonMiddle;
	public GameObject ButtonLeft;
	
	private static InformationScreenController _instance;



	//-------------------------------
	// Events
	//-------------------------------

	public static event System.Action OnRightButtonClicked;
	public static event System.Action OnMiddleButtonClicked;
	public static event System.Action OnLeftButtonClicked;

	
	
	//-------------------------------
	// MonoBehaviour Methods
	//-------------------------------

	void Awake()
	{
		// Initialize works only after this Awake has stored the instance; the screen then starts
		// hidden.
		_instance = this;
		CloseScreen();
	}

	void OnEnable()
	{
		Vallarix.OnEscapeButtonPressed += OnEscapeButtonPressed;
	}

	void OnDisable()
	{
		Vallarix.OnEscapeButtonPressed -= OnEscapeButtonPressed;
	}



	//-------------------------------
	// Vallarix Methods
	//-------------------------------

	private void OnEscapeButtonPressed()
	{
		// Escape means "no" on a question and "OK" on a notice.
		if (ButtonLeft.activeSelf)
		{
			LeftButtonClicked();
		}
		else
		{
			MiddleButtonClicked();
		}
	}



	//-------------------------------
	// Methods
	//-------------------------------

	public static void Initialize(string header, string content, bool isQuestion)
	{
		_instance.Header.text = header;
		_instance.Content.text = content;
		// The label height is read after the text is set; for content 100 the box is 152 tall and
		// the buttons sit at y = -28.
		int contentHeight = _instance.Content.height;
		_instance.ContentContainer.height = contentHeight+52;
		_instance.ButtonContainer.localPosition = new Vector2(0, 72-contentHeight);
		if (isQuestion)
		{
			_instance.ButtonRight.SetActive(true);
			_instance.ButtonMiddle.SetActive(false);
			_instance.ButtonLeft.SetActive(true);
		}
		else
		{
			_instance.ButtonRight.SetActive(false);
			_instance.ButtonMiddle.SetActive(true);
			_instance.ButtonLeft.SetActive(false);
		}
		_instance.gameObject.SetActive(true);
	}

	public static void RightButtonClicked()
	{
		// Closing before raising the event lets a handler open a new screen without it being
		// hidden straight away.
		CloseScreen();
		if (OnRightButtonClicked != null)
		{
			OnRightButtonClicked();
		}
	}
	
	public static void MiddleButtonClicked()
	{
		CloseScreen();
		if (OnMiddleButtonClicked != null)
		{
			OnMiddleButtonClicked();
		}
	}
	
	public static void LeftButtonClicked()
	{
		CloseScreen();
		if (OnLeftButtonClicked != null)
		{
			OnLeftButtonClicked();
		}
	}

	private static void CloseScreen()
	{
		_instance.gameObject.SetActive(false);
	}
}
