/*
 * Runs the game over screen each time it is enabled: it may show an interstitial ad, places a
 * banner at the top or bottom at random, and starts one coroutine. That coroutine first settles
 * the run by turning score, time and distance into money, adding it to the balance, raising the
 * game count, storing a new highscore and saving user data. It then slides the panels in and
 * counts each label up from zero in a fixed order, ending with the money total. Disabling the
 * screen hides the banner.
 */
using UnityEngine;
using System.Collections;

public class GameOverMenuController : MonoBehaviour
{

	//-------------------------------
	// Fields
	//-------------------------------

	private int _playCount;

	[Header("Containers")]
	public Transform HighscoreHolder;
	public Transform ButtonAreaHolder;
	public Transform InformationAreaHolder;
	
	[Header("Labels")]
	public UILabel Label_Score;
	public UILabel Label_ScoreMoney;
	public UILabel Label_Time;
	public UILabel Label_TimeMoney;
	public UILabel Label_Distance;
	public UILabel Label_DistanceMoney;
	public UILabel Label_MoneySum;
	public UILabel Label_TotalMoney;

	/// <summary>
	/// Rewards computed once in PrepareScene and read by the animation; _moneyGained is their sum,
	/// doubled when double money is on.
	/// </summary>
	private int _moneyGainedFromScore;
	private int _moneyGainedFromTime;
	private int _moneyGainedFromDistance;
	private int _moneyGained;
	/// <summary>
	/// Set by PrepareScene when this run's score beat the stored best for its game mode.
	/// </summary>
	private bool _isNewHighscore;



	//-------------------------------
	// MonoBehaviour Methods
	//-------------------------------

	void OnEnable ()
	{
		InterstitialCheck();
		// Integer Random.Range excludes its upper bound, so 0 to 49 out of 0 to 99 picks the top:
		// an even split.
		if (Random.Range(0,100) < 50)
		{
			VallarixAdmob.SetBannerPosition(VallarixAdmobHorizontalPosition.Middle, VallarixAdmobVerticalPosition.Top);
		}
		else
		{
			VallarixAdmob.SetBannerPosition(VallarixAdmobHorizontalPosition.Middle, VallarixAdmobVerticalPosition.Bottom);
		}
		VallarixAdmob.ShowBanner();
		StartCoroutine(GameOverAnimation());
	}
	
	void OnDisable ()
	{
		VallarixAdmob.HideBanner();
	}



	//-------------------------------
	// Methods
	//-------------------------------

	void InterstitialCheck()
	{
		// The counter lives on this component and is not saved. Nothing is shown on the first two
		// screens; counts 3 to 5 show an ad one time in four, count 6 always does, counts 7 to 11
		// never do, and from 12 on one time in seven or so (15%).
		_playCount ++;

		if (_playCount > 2)
		{
			if (_playCount < 6)
			{
				if (Random.Range(0f, 1f) < 0.75f)
					return;
			}
			else if (_playCount > 11)
			{
				if (Random.Range(0f, 1f) < 0.85f)
					return;
			}
			else if (_playCount != 6 && _playCount != 15)
			{
				return;
			}
		}
		else
		{
			return;
		}

		VallarixAdmob.ShowInterstitial();
		// Resetting to 6 rather than 0 skips the early grace period: the next screens count 7 to
		// 11 and show nothing, then the 15% chance resumes at 12.
		_playCount = 6;
	}
	
	/// <summary>
	/// Computes rewards and commits the results before the first animation frame, so money, game
	/// count and highscore are already saved while the labels are still counting.
	/// </summary>
	void PrepareScene()
	{
		// For example score 900, 40 s and distance 2.5 give 300 + 60 + 87 = 447, or 894 with
		// double money; each part is truncated by its cast.
		_moneyGainedFromScore = (int)(Vallarix.Instance.GameController.Score/3);
		_moneyGainedFromTime = (int)(Vallarix.Instance.GameController.TimePassed * 1.5f);
		_moneyGainedFromDistance = (int)(Vallarix.Instance.GameController.Distance * 35);
		_moneyGained = _moneyGainedFromScore + _moneyGainedFromTime + _moneyGainedFromDistance;
		if (Vallarix.Instance.UserData.IsDoubleMoney)
		{
			_moneyGained *= 2;
		}
		// Parks the button area 420 units below and the information area 420 units to the left, so
		// the animation can slide both to the origin.
		ButtonAreaHolder.localPosition = Vector2.up * -420;
		InformationAreaHolder.localPosition = Vector2.right * -420;
		
		HighscoreHolder.gameObject.SetActive(false);
		// Dashes fill the value slots; numeric format strings have no effect on a string argument.
		Label_Score.text = string.Format("{0} {1:0000}", Loc.GameOverMenu_Score_, "-");
		Label_ScoreMoney.text = string.Format("${0:000}", 0);
		Label_Time.text = string.Format("{0} {1:00} s.", Loc.GameOverMenu_Time_, "-");
		Label_TimeMoney.text = string.Format("${0:000}", 0);
		Label_Distance.text = string.Format("{0} {1:n1}km.", Loc.GameOverMenu_Distance_, "-");
		Label_DistanceMoney.text = string.Format("${0:000}", 0);
		Label_MoneySum.text = string.Format("${0:000}", 0);
		// Read before the reward is added below, so the total starts at the old balance and the
		// money step counts up to the new one.
		Label_TotalMoney.text = string.Format("${0:000}", Vallarix.Instance.UserData.Money);
		
		Vallarix.Instance.UserData.GameCount ++;
		Vallarix.Instance.UserData.Money += _moneyGained;
		_isNewHighscore = false;
		// Keyed by the game mode's enum name; only a strictly higher score counts, and it is
		// stored truncated to int.
		if (Vallarix.Instance.UserData.Highscores[Vallarix.Instance.GameController.GameModeType.ToString()] < Vallarix.Instance.GameController.Score)
		{
			_isNewHighscore = true;
			Vallarix.Instance.UserData.Highscores[Vallarix.Instance.GameController.GameModeType.ToString()] = (int)Vallarix.Instance.GameController.Score;
		}
		Vallarix.Instance.SaveUserData();
	}
	
	/// <summary>
	/// Plays its steps in order, yielding a frame between updates: information area in (0.4 s),
	/// score count (0.7 s), highscore badge pop if any (0.3 s), time count (0.5 s), distance count
	/// (0.5 s), money sum and total (0.4 s), then the buttons in (0.3 s). After each loop the final
	/// value is assigned directly, and the final time and distance labels gain a leading asterisk.
	/// </summary>
	IEnumerator GameOverAnimation()
	{
		PrepareScene();
		
		float time = 0;
		float animationTime = 0.4f;
		while (time < animationTime)
		{
			yield return new WaitForEndOfFrame();
			time += Time.deltaTime;
			// Lerps from the current position rather than the start, so the motion eases out; the
			// fraction reaching 1 lands it on the origin.
			InformationAreaHolder.transform.localPosition = Vector2.Lerp(InformationAreaHolder.transform.localPosition, Vector2.zero, time / animationTime);
		}
		InformationAreaHolder.transform.localPosition = Vector2.zero;
		
		time = 0;
		animationTime = 0.7f;
		while (time < animationTime)
		{
			yield return new WaitForEndOfFrame();
			time += Time.deltaTime;
			// Value and reward share one fraction; at 0.35 s of 0.7 s a 900 score shows 0450 and
			// its 300 reward shows $150.
			float score = Mathf.Lerp(0, Vallarix.Instance.GameController.Score, time / animationTime);
			float money = Mathf.Lerp(0, _moneyGainedFromScore, time / animationTime);
			Label_Score.text = string.Format("{0} {1:0000}", Loc.GameOverMenu_Score_, score);
			Label_ScoreMoney.text = string.Format("${0:000}", money);
		}
		Label_Score.text = string.Format("{0} {1:0000}", Loc.GameOverMenu_Score_, Vallarix.Instance.GameController.Score);
		Label_ScoreMoney.text = string.Format("${0:000}", _moneyGainedFromScore);

		if (_isNewHighscore)
		{
			HighscoreHolder.gameObject.SetActive(true);
			// The badge starts 15 times its size and shrinks to normal over 0.3 s.
			HighscoreHolder.localScale = Vector2.one * 15;
			time = 0;
			animationTime = 0.3f;
			while (time < animationTime)
			{
				yield return new WaitForEndOfFrame();
				time += Time.deltaTime;
				float scale = Mathf.Lerp(15, 1, time / animationTime);
				HighscoreHolder.localScale = Vector2.one * scale;
			}
		}
		// Set outside the branch so the badge scale is normal even when no highscore animation
		// ran.
		HighscoreHolder.localScale = Vector2.one;

		time = 0;
		animationTime = 0.5f;
		while (time < animationTime)
		{
			yield return new WaitForEndOfFrame();
			time += Time.deltaTime;
			float timePassed = Mathf.Lerp(0, Vallarix.Instance.GameController.TimePassed, time / animationTime);
			float money = Mathf.Lerp(0, _moneyGainedFromTime, time / animationTime);
			Label_Time.text = string.Format("{0} {1:00} s.", Loc.GameOverMenu_Time_, timePassed);
			Label_TimeMoney.text = string.Format("${0:000}", money);
		}
		Label_Time.text = string.Format("*{0} {1:00} s.", Loc.GameOverMenu_Time_, Vallarix.Instance.GameController.TimePassed);
		Label_TimeMoney.text = string.Format("${0:000}", _moneyGainedFromTime);
		
		time = 0;
		animationTime = 0.5f;
		while (time < animationTime)
		{
			yield return new WaitForEndOfFrame();
			time += Time.deltaTime;
			float distance = Mathf.Lerp(0, Vallarix.Instance.GameController.Distance, time / animationTime);
			float money = Mathf.Lerp(0, _moneyGainedFromDistance, time / animationTime);
			Label_Distance.text = string.Format("{0} {1:n1}km.", Loc.GameOverMenu_Distance_, distance);
			Label_DistanceMoney.text = string.Format("${0:000}", money);
		}
		Label_Distance.text = string.Format("*{0} {1:n1}km.", Loc.GameOverMenu_Distance_, Vallarix.Instance.GameController.Distance);
		Label_DistanceMoney.text = string.Format("${0:000}", _moneyGainedFromDistance);
		
		time = 0;
		animationTime = 0.4f;
		while (time < animationTime)
		{
			yield return new WaitForEndOfFrame();
			time += Time.deltaTime;
			float moneySum = Mathf.Lerp(0, _moneyGained, time / animationTime);
			Label_MoneySum.text = string.Format("${0:000}", moneySum);
			// Money already holds the reward, so subtracting it and adding the partial sum climbs
			// from the old balance; with 1000 stored and a 447 reward, halfway shows 1000 - 447 +
			// 223.5.
			Label_TotalMoney.text = string.Format("${0:000}", Vallarix.Instance.UserData.Money - _moneyGained + moneySum);
		}
		Label_MoneySum.text = string.Format("${0:000}", _moneyGained);
		Label_TotalMoney.text = string.Format("${0:000}", Vallarix.Instance.UserData.Money);

		time = 0;
		animationTime = 0.3f;
		while (time < animationTime)
		{
			yield return new WaitForEndOfFrame();
			time += Time.deltaTime;
			ButtonAreaHolder.transform.localPosition = Vector2.Lerp(ButtonAreaHolder.transform.localPosition, Vector2.zero, time / animationTime);
		}
		ButtonAreaHolder.transform.localPosition = Vector2.zero;
	}
}
