/*
 * Gives the rest of the game static, typed access to localized text by handing string keys to the
 * PanLocManager instance and returning whatever that manager returns. The manager is read once
 * into a static field. Every method and property getter forwards a key to that single object's
 * Get. Nothing is cached here, so each read performs a fresh lookup and reflects whatever the
 * manager yields at that moment. The formatting overload builds the key with string.Format before
 * the lookup, rather than formatting the translated result.
 */
using UnityEngine;

public class Loc 
{
	/// <summary>
	/// Static field initializer: the instance is fetched once, no later than the first use of any
	/// Loc member. If PanLocManager.Instance is replaced afterwards, calls here keep going to the
	/// object captured at that point.
	/// </summary>
	static PanLocManager i = PanLocManager.Instance;
	/// <summary>
	/// Passes the key through unchanged. The manager alone decides what is returned for a key it
	/// does not hold.
	/// </summary>
	public static string Get (string term)
	{
		return i.Get (term);
	}
	
	/// <summary>
	/// The arguments are applied to the key, not to the translated text. For example,
	/// Get("Language_{0}", "en") formats the key to "Language_en" and returns the same text as the
	/// Language_en property. Because string.Format runs first, a term whose placeholder index
	/// exceeds the supplied arguments throws FormatException before any lookup happens.
	/// </summary>
	public static string Get (string term, params object[] args)
	{
		return i.Get (string.Format (term, args));
	}

	/// <summary>
	/// Each property returns the text for a key spelled exactly like its own name, trailing
	/// underscore included. The getter performs a new lookup on every read, so cache the result in
	/// a local if it is used repeatedly within a frame.
	/// </summary>
	public static string Application_Quit_{	get	{	return i.Get("Application_Quit_"); }}
	public static string Application_Are_you_sure_to_exit_the_game_{	get	{	return i.Get("Application_Are_you_sure_to_exit_the_game_"); }}
	public static string Game_Play{	get	{	return i.Get("Game_Play"); }}
	public static string Game_Options{	get	{	return i.Get("Game_Options"); }}
	public static string Game_Garage{	get	{	return i.Get("Game_Garage"); }}
	public static string Game_Store{	get	{	return i.Get("Game_Store"); }}
	public static string Game_Loading_{	get	{	return i.Get("Game_Loading_"); }}
	public static string Game_Near_Miss_{	get	{	return i.Get("Game_Near_Miss_"); }}
	public static string Game_Go_{	get	{	return i.Get("Game_Go_"); }}
	public static string Game_Money_{	get	{	return i.Get("Game_Money_"); }}
	public static string Garage_Coming_Soon{	get	{	return i.Get("Garage_Coming_Soon"); }}
	public static string Garage_Buy_To_Unlock{	get	{	return i.Get("Garage_Buy_To_Unlock"); }}
	public static string Garage_Handling_{	get	{	return i.Get("Garage_Handling_"); }}
	public static string Garage_Braking_{	get	{	return i.Get("Garage_Braking_"); }}
	public static string Garage_Speed_{	get	{	return i.Get("Garage_Speed_"); }}
	public static string Garage_Buy_{	get	{	return i.Get("Garage_Buy_"); }}
	public static string Garage_Not_Available_{	get	{	return i.Get("Garage_Not_Available_"); }}
	public static string Garage_Upgrade_Speed_{	get	{	return i.Get("Garage_Upgrade_Speed_"); }}
	public static string Garage_Upgrade_Braking_{	get	{	return i.Get("Garage_Upgrade_Braking_"); }}
	public static string Garage_Upgrade_Handling_{	get	{	return i.Get("Garage_Upgrade_Handling_"); }}
	public static string Garage_Buy_Car{	get	{	return i.Get("Garage_Buy_Car"); }}
	public static string Garage_Buy_Car_Question{	get	{	return i.Get("Garage_Buy_Car_Question"); }}
	/// <summary>
	/// Options_Reset and Options_Reset_ differ only by the trailing underscore and resolve to two
	/// separate keys, which may hold different text.
	/// </summary>
	public static string Options_Reset{	get	{	return i.Get("Options_Reset"); }}
	public static string Options_Reset_{	get	{	return i.Get("Options_Reset_"); }}
	public static string Options_Are_you_sure_to_reset_game_data_{	get	{	return i.Get("Options_Are_you_sure_to_reset_game_data_"); }}
	public static string Options_Reload_Old_Purchases{	get	{	return i.Get("Options_Reload_Old_Purchases"); }}
	public static string Options_On{	get	{	return i.Get("Options_On"); }}
	public static string Options_Off{	get	{	return i.Get("Options_Off"); }}
	public static string Options_Manual{	get	{	return i.Get("Options_Manual"); }}
	public static string Options_Auto{	get	{	return i.Get("Options_Auto"); }}
	public static string Options_Touch{	get	{	return i.Get("Options_Touch"); }}
	public static string Options_Tilt{	get	{	return i.Get("Options_Tilt"); }}
	public static string Options_Music_{	get	{	return i.Get("Options_Music_"); }}
	public static string Options_Sound_{	get	{	return i.Get("Options_Sound_"); }}
	public static string Options_Language_{	get	{	return i.Get("Options_Language_"); }}
	public static string Options_Acceleration_{	get	{	return i.Get("Options_Acceleration_"); }}
	public static string Options_Steering_{	get	{	return i.Get("Options_Steering_"); }}
	public static string Shop_Remove_Ads{	get	{	return i.Get("Shop_Remove_Ads"); }}
	public static string Shop_Double_Money{	get	{	return i.Get("Shop_Double_Money"); }}
	/// <summary>
	/// The amount in these names lives only in the key string. The text shown to the player,
	/// including any number in it, comes entirely from the manager's entry.
	/// </summary>
	public static string Shop_Money_Pack_20k{	get	{	return i.Get("Shop_Money_Pack_20k"); }}
	public static string Shop_Money_Pack_55k{	get	{	return i.Get("Shop_Money_Pack_55k"); }}
	public static string Shop_Money_Pack_120k{	get	{	return i.Get("Shop_Money_Pack_120k"); }}
	public static string Shop_Money_Pack_275k{	get	{	return i.Get("Shop_Money_Pack_275k"); }}
	/// <summary>
	/// Only the string literal matters to the lookup; the property name plays no part. When a
	/// property is added or renamed, the literal must match the manager's key character for
	/// character.
	/// </summary>
	public static string Store_Purchase_Failed_{	get	{	return i.Get("Store_Purchase_Failed_"); }}
	public static string Store_Old_Purchase_Success{	get	{	return i.Get("Store_Old_Purchase_Success"); }}
	public static string Store_Old_Purchase_Failed{	get	{	return i.Get("Store_Old_Purchase_Failed"); }}
	public static string Store_Connection_Failed{	get	{	return i.Get("Store_Connection_Failed"); }}
	public static string Store_Purchase_Successful_{	get	{	return i.Get("Store_Purchase_Successful_"); }}
	public static string Information_No{	get	{	return i.Get("Information_No"); }}
	public static string Information_Ok{	get	{	return i.Get("Information_Ok"); }}
	public static string Information_Yes{	get	{	return i.Get("Information_Yes"); }}
	public static string Information_Success_{	get	{	return i.Get("Information_Success_"); }}
	public static string Information_Failed_{	get	{	return i.Get("Information_Failed_"); }}
	/// <summary>
	/// The literal is used exactly as written. Changing its spelling changes which entry is
	/// requested, even if the property name stays the same.
	/// </summary>
	public static string Information_Not_Enought_Money{	get	{	return i.Get("Information_Not_Enought_Money"); }}
	public static string LevelSelection_Go_To_Garage{	get	{	return i.Get("LevelSelection_Go_To_Garage"); }}
	public static string LevelSelection_Straight_Road{	get	{	return i.Get("LevelSelection_Straight_Road"); }}
	public static string LevelSelection_Challenging_Road{	get	{	return i.Get("LevelSelection_Challenging_Road"); }}
	public static string LevelSelection_Hit_The_Road{	get	{	return i.Get("LevelSelection_Hit_The_Road"); }}
	public static string PauseMenu_Resume{	get	{	return i.Get("PauseMenu_Resume"); }}
	public static string PauseMenu_Restart{	get	{	return i.Get("PauseMenu_Restart"); }}
	public static string PauseMenu_Options{	get	{	return i.Get("PauseMenu_Options"); }}
	public static string PauseMenu_Main_Menu{	get	{	return i.Get("PauseMenu_Main_Menu"); }}
	public static string PauseMenu_Paused_{	get	{	return i.Get("PauseMenu_Paused_"); }}
	public static string GameOverMenu_Game_Over_{	get	{	return i.Get("GameOverMenu_Game_Over_"); }}
	public static string GameOverMenu_Score_{	get	{	return i.Get("GameOverMenu_Score_"); }}
	public static string GameOverMenu_Highscore_{	get	{	return i.Get("GameOverMenu_Highscore_"); }}
	public static string GameOverMenu_Garage{	get	{	return i.Get("GameOverMenu_Garage"); }}
	public static string GameOverMenu_Distance_{	get	{	return i.Get("GameOverMenu_Distance_"); }}
	public static string GameOverMenu_Time_{	get	{	return i.Get("GameOverMenu_Time_"); }}
	/// <summary>
	/// These keys share the "Language_" prefix, so a language code can also be resolved through the
	/// formatting overload. For example, Get("Language_{0}", "tr") reaches the same key as
	/// Language_tr.
	/// </summary>
	public static string Language_en{	get	{	return i.Get("Language_en"); }}
	public static string Language_tr{	get	{	return i.Get("Language_tr"); }}
	public static string Language_ru{	get	{	return i.Get("Language_ru"); }}
	public static string CalibrationMenu_Calibrating_{	get	{	return i.Get("CalibrationMenu_Calibrating_"); }}
	public static string CalibrationMenu_Calibration{	get	{	return i.Get("CalibrationMenu_Calibration"); }}
	public static string CalibrationMenu_Question{	get	{	return i.Get("CalibrationMenu_Question"); }}
	public static string Game_Score_{	get	{	return i.Get("Game_Score_"); }}
	public static string LevelSelection_Unlock_{	get	{	return i.Get("LevelSelection_Unlock_"); }}
	/// <summary>
	/// Like every other property here, this is a getter-only lookup, so translations cannot be
	/// changed through Loc.
	/// </summary>
	public static string Game_Calculated_over_120km_h{	get	{	return i.Get("Game_Calculated_over_120km_h"); }}
}
