/*
 * Drives the garage screen: a horizontal strip of car sprites 420 units apart, centred on the
 * chosen index, with name, stat bars, colour swatches and buttons to buy or upgrade. Changing
 * CarInTheMiddle, by swipe or arrow buttons, calls ReloadCarValues, which rebuilds every widget
 * from the car catalogue and the player's owned cars and starts the bar and slide coroutines.
 * Buying a car goes through the shared information screen as a yes/no question, with swipe and
 * escape unhooked until it is answered. Purchases subtract money and refresh the view; user data
 * is saved when the screen is disabled or the app pauses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GarageController : MonoBehaviour 
{
	//-------------------------------
	// Fields
	//-------------------------------

	[Header("Containers")]
	public Transform CarContainer;
	
	[Header("Labels")]
	public UILabel LabelMoney;
	public UILabel LabelCarName;
	public UISprite SliderSpeed;
	public UISprite SliderBraking;
	public UISprite SliderHandling;
	public GameObject CarLock;
	public GameObject LockLabelBuy;
	public GameObject LockLabelSoon;
	
	[Header("Buttons")]
	public GameObject ButtonPlay;
	public Button_Garage_BuyCar ButtonBuyCar;
	public Button_Garage_NextCar ButtonNextCar;
	public Button_Garage_PreviousCar ButtonPreviousCar;
	public Button_Garage_UpgradeSpeed LabelSpeedUpgrade;
	public Button_Garage_UpgradeBraking LabelBrakingUpgrade;
	public Button_Garage_UpgradeHandling LabelHandlingUpgrade;

	[Header("Colors")]
	public UISprite[] CarColors;

	[Header("Cars")]
	public UISprite[] CarSprites;

	/// <summary>
	/// Index into Vallarix.Instance.Cars, CarSprites and, for an owned car, the key of
	/// UserData.Cars.
	/// </summary>
	private int _carInTheMiddle;
	
	/// <summary>
	/// Palette keyed by the ids in each car's AvailableColors; every listed id must be a key here,
	/// since the dictionary indexer throws on a missing one.
	/// </summary>
	public static Dictionary<int, Color> Colors = new Dictionary<int, Color>
	{
		{ 0, new Color(0.9490196f, 0.42352942f, 0.12941177f) },
		{ 1, new Color(0.23137255f, 0.70980394f, 0.28627452f) },
		{ 2, new Color(0.07058824f, 0.5058824f, 0.5882353f) },
		{ 3, new Color(0.972549f, 0.16470589f, 0.050980393f) },
		{ 4, new Color(0.99607843f, 0.8117647f, 0.14117648f) },
		{ 5, new Color(0.30980393f, 0.14117648f, 0.5019608f) },
		{ 6, new Color(0.45882353f, 0.29803923f, 0.15686275f) },
		{ 7, new Color(0.6392157f, 0.7058824f, 0.7411765f) }
	};


	private bool _isInQuestion;

	//-------------------------------
	// Properties
	//-------------------------------
	
	public int CarInTheMiddle
	{ 
		get 
		{ 
			return _carInTheMiddle;
		}
		// Every assignment, even of the same value, refreshes the whole view; callers keep it
		// within 0 to Cars.Count - 1 because the catalogue and sprite arrays are indexed with it.
		set 
		{ 
			_carInTheMiddle = value;
			ReloadCarValues();
		} 
	}


	//-------------------------------
	// MonoBehaviour Methods
	//-------------------------------

	void OnEnable ()
	{
		// Handlers are added here and removed in OnDisable, so they act only while the garage is
		// shown.
		Vallarix.OnEscapeButtonPressed += OnEscapeButtonPressed;
		VallarixGestureManager.OnSwipe += OnSwipe;
		CarLock.SetActive(false);
		// Starts on the saved car and snaps the strip there without animation; car 2, for example,
		// sits at x = -840.
		_carInTheMiddle = Vallarix.Instance.UserData.SelectedCar;
		CarContainer.localPosition = new Vector2(-_carInTheMiddle * 420, CarContainer.localPosition.y);
		ReloadMoney();
		ReloadCarValues();
	}

	void OnDisable()
	{
		Vallarix.OnEscapeButtonPressed -= OnEscapeButtonPressed;
		VallarixGestureManager.OnSwipe -= OnSwipe;
		Vallarix.Instance.SaveUserData();
	}

	/// <summary>
	/// Saving on pause writes progress made here before the app goes to the background.
	/// </summary>
	void OnApplicationPause(bool isPaused)
	{
		if (isPaused)
		{
			Vallarix.Instance.SaveUserData();
		}
	}



	//-------------------------------
	// VallarixGestureManager Methods
	//-------------------------------

	private void OnSwipe(int fingerId, Vector2 startPos, SwipeDirection direction, float velocity)
	{		
		// A right swipe shows the previous car and a left swipe the next, each stopping at the
		// ends of the catalogue.
		if(direction == SwipeDirection.Right)
		{
			if (CarInTheMiddle > 0)
			{
				CarInTheMiddle --;
			}
		}
		else if(direction == SwipeDirection.Left)
		{
			if (CarInTheMiddle < Vallarix.Instance.Cars.Count - 1) 
			{
					CarInTheMiddle ++;
			}
		}
	}


	
	//-------------------------------
	// Vallarix Methods
	//-------------------------------

	private void OnEscapeButtonPressed()
	{
		Vallarix.Instance.OpenWindow(VallarixWindows.MainMenu);
	}



	//-------------------------------
	// Methods
	//-------------------------------

	private void ReloadMoney()
	{
		// n0 adds group separators and no decimals, so 12345 shows as $12,345 in an English
		// culture.
		LabelMoney.text = string.Format("${0:n0}", Vallarix.Instance.UserData.Money);
	}

	/// <summary>
	/// An unowned car shows the lock and buy button, disabled with a not-available text when its
	/// catalogue price is -1; an owned car shows Play, becomes the saved selection and gets its
	/// chosen colour sprite. Then the arrow buttons are set for the ends, four swatches are painted
	/// and the stat and slide coroutines start.
	/// </summary>
	private void ReloadCarValues()
	{
		LabelCarName.text = Vallarix.Instance.Cars[_carInTheMiddle].CarName;
		if (!Vallarix.Instance.UserData.Cars.ContainsKey(_carInTheMiddle))
		{
			CarLock.SetActive(true);
			ButtonPlay.gameObject.SetActive(false);
			ButtonBuyCar.gameObject.SetActive(true);
			if (Vallarix.Instance.Cars[_carInTheMiddle].Price == -1)
			{
				LockLabelBuy.SetActive(false);
				LockLabelSoon.SetActive(true);
				ButtonBuyCar.DisableButton();
				ButtonBuyCar.LabelPrice.text = Loc.Garage_Not_Available_;
			}
			else
			{
				LockLabelBuy.SetActive(true);
				LockLabelSoon.SetActive(false);
				ButtonBuyCar.EnableButton();
				ButtonBuyCar.LabelPrice.text = string.Format(Loc.Garage_Buy_, Vallarix.Instance.Cars[_carInTheMiddle].Price);
			}
			
		}
		else
		{
			CarLock.SetActive(false);
			ButtonPlay.gameObject.SetActive(true);
			ButtonBuyCar.gameObject.SetActive(false);
			// Only owned cars become the saved selection, so leaving the garage on a locked car
			// keeps the last owned one.
			Vallarix.Instance.UserData.SelectedCar = _carInTheMiddle;
			CarSprites[_carInTheMiddle].spriteName = string.Format("car_{0}_{1}", _carInTheMiddle+1, Vallarix.Instance.UserData.Cars[_carInTheMiddle].SelectedColorIndex);
		}

		if (_carInTheMiddle == 0)
		{
			ButtonPreviousCar.DisableButton();
		}
		else
		{
			ButtonPreviousCar.EnableButton();
		}

		if (_carInTheMiddle == Vallarix.Instance.Cars.Count-1)
		{
			ButtonNextCar.DisableButton();
		}
		else
		{
			ButtonNextCar.EnableButton();
		}

		// Exactly four swatches are painted, so every car needs at least four AvailableColors
		// entries.
		CarColors[0].color = Colors[Vallarix.Instance.Cars[_carInTheMiddle].AvailableColors[0]];
		CarColors[1].color = Colors[Vallarix.Instance.Cars[_carInTheMiddle].AvailableColors[1]];
		CarColors[2].color = Colors[Vallarix.Instance.Cars[_carInTheMiddle].AvailableColors[2]];
		CarColors[3].color = Colors[Vallarix.Instance.Cars[_carInTheMiddle].AvailableColors[3]];

		// Earlier coroutines are not stopped, so quick changes run several at once, each easing
		// toward its own target.
		StartCoroutine(AdjustCarStatsCoroutine());
		StartCoroutine(MoveCarContainerCoroutine());
	}

	/// <summary>
	/// Uses catalogue stats for an unowned car and the owned copy's upgraded stats otherwise. A
	/// stat at 100 disables its button and hides the price; otherwise the price is stat × 100 × the
	/// car's upgrade factor, the formula the Buy methods charge after truncating to int, so speed
	/// 60 with a factor of 0.5 shows 3000.
	/// </summary>
	IEnumerator AdjustCarStatsCoroutine()
	{
		Car car = Vallarix.Instance.Cars[_carInTheMiddle];

		int targetSpeed;
		int targetBraking;
		int targetHandling;
		if (!Vallarix.Instance.UserData.Cars.ContainsKey(_carInTheMiddle))
		{
			targetSpeed = car.Speed;
			targetBraking = car.Braking;
			targetHandling = car.Handling;
		}
		else
		{
			targetSpeed = Vallarix.Instance.UserData.Cars[_carInTheMiddle].Speed;
			targetBraking = Vallarix.Instance.UserData.Cars[_carInTheMiddle].Braking;
			targetHandling = Vallarix.Instance.UserData.Cars[_carInTheMiddle].Handling;
		}
		
		if (targetSpeed == 100)
		{
			LabelSpeedUpgrade.DisableButton();
			LabelSpeedUpgrade.Label.text = string.Format(Loc.Garage_Upgrade_Speed_, "???");
		}
		else
		{
			LabelSpeedUpgrade.EnableButton();
			LabelSpeedUpgrade.Label.text = string.Format(Loc.Garage_Upgrade_Speed_, targetSpeed * 100 * car.SpeedUpgrade);
		}
		
		if (targetBraking == 100)
		{
			LabelBrakingUpgrade.DisableButton();
			LabelBrakingUpgrade.Label.text = string.Format(Loc.Garage_Upgrade_Braking_, "???");
		}
		else
		{
			LabelBrakingUpgrade.EnableButton();
			LabelBrakingUpgrade.Label.text = string.Format(Loc.Garage_Upgrade_Braking_, targetBraking * 100 * car.BrakingUpgrade);
		}
		
		if (targetHandling == 100)
		{
			LabelHandlingUpgrade.DisableButton();
			LabelHandlingUpgrade.Label.text = string.Format(Loc.Garage_Upgrade_Handling_, "???");
		}
		else
		{
			LabelHandlingUpgrade.EnableButton();
			LabelHandlingUpgrade.Label.text = string.Format(Loc.Garage_Upgrade_Handling_, targetHandling * 100 * car.HandlingUpgrade);
		}
		// An unowned car shows its upgrade prices, but only an owned car can be upgraded.
		if (!Vallarix.Instance.UserData.Cars.ContainsKey(_carInTheMiddle))
		{
			LabelSpeedUpgrade.DisableButton();
			LabelBrakingUpgrade.DisableButton();
			LabelHandlingUpgrade.DisableButton();
		}
		for (float i = 0; i < 1; i += 0.05f)
		{
			// Bars target stat × 2.5 pixels, so 100 fills 250; lerping from the current width with
			// a growing fraction eases out over about 20 frames.
			SliderSpeed.width = (int)Mathf.Lerp(SliderSpeed.width, targetSpeed*2.5f, i);
			SliderBraking.width = (int)Mathf.Lerp(SliderBraking.width, targetBraking*2.5f, i);
			SliderHandling.width = (int)Mathf.Lerp(SliderHandling.width, targetHandling*2.5f, i);
			yield return new WaitForEndOfFrame();
		}
	}

	IEnumerator MoveCarContainerCoroutine()
	{
		// Target x is -index × 420 with y kept; the loop eases over about 20 frames like the stat
		// bars.
		Vector2 targetVector = new Vector2(-_carInTheMiddle * 420, CarContainer.localPosition.y);
		for (float i = 0; i < 1; i += 0.05f)
		{
			CarContainer.localPosition = Vector2.Lerp(CarContainer.localPosition, targetVector, i);
			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// Unhooks swipe and escape so the garage cannot change under the question, then subscribes the
	/// answer handlers and opens the information screen as a question.
	/// </summary>
	public void AskBuyCar()
	{
		VallarixGestureManager.OnSwipe -= OnSwipe;
		Vallarix.OnEscapeButtonPressed -= OnEscapeButtonPressed;

		if (CarInTheMiddle == Vallarix.Instance.Cars.Count-1)
		{
			return;
		}

		Car car = Vallarix.Instance.Cars[CarInTheMiddle];
		// Left means no and right means yes; escape on the information screen also answers no,
		// because a question shows the left button.
		InformationScreenController.OnLeftButtonClicked += AskBuyCarDenied;
		InformationScreenController.OnRightButtonClicked += AskBuyCarAccepted;
        InformationScreenController.Initialize(Loc.Garage_Buy_Car, string.Format(Loc.Garage_Buy_Car_Question, car.CarName, car.Price), true);
	}

	private void AskBuyCarAccepted()
	{
		// Removing both handlers first keeps a later information screen from triggering another
		// purchase.
		InformationScreenController.OnLeftButtonClicked -= AskBuyCarDenied;
		InformationScreenController.OnRightButtonClicked -= AskBuyCarAccepted;

		BuyCar();
	}
	
	private void AskBuyCarDenied()
	{
		// Restores the garage input that AskBuyCar removed and drops both answer handlers.
		VallarixGestureManager.OnSwipe += OnSwipe;
		Vallarix.OnEscapeButtonPressed += OnEscapeButtonPressed;
		InformationScreenController.OnLeftButtonClicked -= AskBuyCarDenied;
		InformationScreenController.OnRightButtonClicked -= AskBuyCarAccepted;
	}
	
	/// <summary>
	/// Charges the catalogue price when affordable, a price equal to the balance included, and adds
	/// an owned entry with catalogue stats and colour index 0; otherwise shows the not-enough-money
	/// notice. Either way garage input is hooked up again.
	/// </summary>
	private void BuyCar()
	{
		Car car = Vallarix.Instance.Cars[_carInTheMiddle];
		int carPrice = Vallarix.Instance.Cars[_carInTheMiddle].Price;
		if (carPrice > Vallarix.Instance.UserData.Money)
		{
			Vallarix.Instance.NotEnoughtMoney();
		}
		else
		{
			Vallarix.Instance.UserData.Money -= carPrice;
			Vallarix.Instance.UserData.Cars.Add(_carInTheMiddle, new UserCar{
				CarId = car.CarId,
				Speed = car.Speed,
				Braking = car.Braking,
				Handling = car.Handling,
				SelectedColorIndex = 0
			}
			);
			ReloadMoney();
			ReloadCarValues();		
		}
		
		VallarixGestureManager.OnSwipe += OnSwipe;
		Vallarix.OnEscapeButtonPressed += OnEscapeButtonPressed;
	}

	/// <summary>
	/// Reads UserData.Cars directly, so the middle car must be owned; the view disables the button
	/// otherwise. At 100 it returns without charging; each purchase costs current speed × 100 ×
	/// SpeedUpgrade, truncated, and adds 5, so from 60 with a factor of 0.5 it costs 3000 and
	/// reaches 65.
	/// </summary>
	public void BuySpeedUpgrade()
	{
		Car car = Vallarix.Instance.Cars[_carInTheMiddle];
		int speedValue = Vallarix.Instance.UserData.Cars[_carInTheMiddle].Speed;
		if (speedValue == 100)
		{ 
			return;
		}
		
		int upgradePrice = (int)(speedValue * 100 * car.SpeedUpgrade);
		if (upgradePrice > Vallarix.Instance.UserData.Money)
		{
			Vallarix.Instance.NotEnoughtMoney();
		}
		else
		{
			Vallarix.Instance.UserData.Money -= upgradePrice;
			Vallarix.Instance.UserData.Cars[_carInTheMiddle].Speed += 5;
			ReloadMoney();
			ReloadCarValues();
		}
	}
	
	/// <summary>
	/// Same flow as the speed upgrade, using braking and BrakingUpgrade.
	/// </summary>
	public void BuyBrakingUpgrade()
	{
		Car car = Vallarix.Instance.Cars[_carInTheMiddle];
		int brakingValue = Vallarix.Instance.UserData.Cars[_carInTheMiddle].Braking;
		if (brakingValue == 100)
		{ 
			return;
		}
		
		int upgradePrice = (int)(brakingValue * 100 * car.BrakingUpgrade);
		if (upgradePrice > Vallarix.Instance.UserData.Money)
		{
			Vallarix.Instance.NotEnoughtMoney();
		}
		else
		{
			Vallarix.Instance.UserData.Money -= upgradePrice;
			Vallarix.Instance.UserData.Cars[_carInTheMiddle].Braking += 5;
			ReloadMoney();
			ReloadCarValues();
		}
	}
	
	/// <summary>
	/// Same flow as the speed upgrade, using handling and HandlingUpgrade.
	/// </summary>
	public void BuyHandlingUpgrade()
	{
		Car car = Vallarix.Instance.Cars[_carInTheMiddle];
		int handlingValue = Vallarix.Instance.UserData.Cars[_carInTheMiddle].Handling;
		if (handlingValue == 100)
		{ 
			return;
		}
		
		int upgradePrice = (int)(handlingValue * 100 * car.HandlingUpgrade);
		if (upgradePrice > Vallarix.Instance.UserData.Money)
		{
			Vallarix.Instance.NotEnoughtMoney();
		}
		else
		{
			Vallarix.Instance.UserData.Money -= upgradePrice;
			Vallarix.Instance.UserData.Cars[_carInTheMiddle].Handling += 5;
			ReloadMoney();
			ReloadCarValues();
		}
	}
}
