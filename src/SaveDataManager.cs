/*
 * Persists UserData. Most values go to PlayerPrefs under one key each, while the two virtue
 * quantities, which are floats, go to text files under persistentDataPath. Every write helper does
 * nothing while DebugManager's not-save mode is on, and Save flushes PlayerPrefs. Load reads each
 * key back into UserData and keeps the current value for any key that is absent. Arrays are stored
 * as comma-joined strings, booleans as 1 or 0, and dates as strings; InitSave wipes everything and
 * records the current version number.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// セーブデータの読み書き. 値ごとにPlayerPrefsのキー、功徳量だけはpersistentDataPathのファイル.
/// </summary>
public class SaveDataManager : SingletonBehaviour<SaveDataManager>
{
	/// <summary>
	/// When this key is present, save data exists; InitSave writes it last, after the wipe.
	/// </summary>
	private const string VER_NO_KEY = "VerNo";
	private const string NOW_VIRTUE_FILE = "NowVirtueQuantity.txt";
	private const string TOTAL_VIRTUE_FILE = "TotalVirtueQuantity.txt";

	public bool HasSaveData() { return PlayerPrefs.HasKey(VER_NO_KEY); }

	/// <summary>
	/// A missing key reads as an empty string, so with no save this returns true for any non-empty
	/// verNo.
	/// </summary>
	public bool DifferentVersionNo(string verNo) { return PlayerPrefs.GetString(VER_NO_KEY) != verNo; }

	/// <summary>
	/// セーブを消して現在のバージョンを記録する.
	/// </summary>
	public void InitSave()
	{
		Debug.Log("[InitSave]");
		// In not-save mode nothing is deleted either, and the version key is not rewritten.
		if (!CanSave()) return;
		// DeleteAll also removes keys that Load never reads, such as the mute flags and
		// ReviewMeDisableFlg.
		PlayerPrefs.DeleteAll();
		// File.Delete does nothing when the file is absent, as it is on a first run.
		File.Delete(FilePath(NOW_VIRTUE_FILE));
		File.Delete(FilePath(TOTAL_VIRTUE_FILE));
		// Written after DeleteAll so it survives the wipe; from here on, HasSaveData returns true.
		SetString(VER_NO_KEY, SingletonBehaviour<CommonDataStorage>.Instance.verNo);
	}

	public void Save()
	{
		if (CanSave()) PlayerPrefs.Save();
	}

	/// <summary>
	/// UserData.SaveAllUserDataの逆. 無いキーはUserDataの今の値のまま.
	/// </summary>
	public void Load()
	{
		Debug.Log("[Load]");
		// Each file falls back to the current UserData value when it is missing.
		UserData.NowVirtueQuantity = LoadFile(NOW_VIRTUE_FILE, UserData.NowVirtueQuantity);
		UserData.TotalVirtueQuantity = LoadFile(TOTAL_VIRTUE_FILE, UserData.TotalVirtueQuantity);
		UserData.NowStamina = PlayerPrefs.GetInt("NowStamina", UserData.NowStamina);
		UserData.NowRank = PlayerPrefs.GetInt("NowRank", UserData.NowRank);
		UserData.NowStage = PlayerPrefs.GetInt("NowStage", UserData.NowStage);
		UserData.NowStoryMajorID = PlayerPrefs.GetInt("NowStoryMajorID", UserData.NowStoryMajorID);
		UserData.NowStoryMinorID = PlayerPrefs.GetInt("NowStoryMinorID", UserData.NowStoryMinorID);
		UserData.NowStoryPageID = PlayerPrefs.GetInt("NowStoryPageID", UserData.NowStoryPageID);
		UserData.LastActiveTime = GetDate("LastActiveTime", UserData.LastActiveTime);
		UserData.IsTrainingFase = GetBool("IsTrainingFase", UserData.IsTrainingFase);
		UserData.IsOpeningAlreadyShowed = GetBool("IsOpeningAlreadyShowed", UserData.IsOpeningAlreadyShowed);
		UserData.IsTrainingTutorialAlreadyShowed = GetBool("IsTrainingTutorialAlreadyShowed", UserData.IsTrainingTutorialAlreadyShowed);
		UserData.IsSculptureTutorialAlreadyShowed = GetBool("IsSculptureTutorialAlreadyShowed", UserData.IsSculptureTutorialAlreadyShowed);
		UserData.NowSculpCount = PlayerPrefs.GetInt("NowSculpCount", UserData.NowSculpCount);
		// A stored array replaces the current one whole, at the stored length: "3,0,1" yields a
		// 3-element array even if the default is longer.
		UserData.WoodBuddhaQuantity = GetArray("WoodBuddhaQuantity", UserData.WoodBuddhaQuantity, int.Parse);
		UserData.GoldBuddhaQuantity = GetArray("GoldBuddhaQuantity", UserData.GoldBuddhaQuantity, int.Parse);
		UserData.LastOracleBuddhaId = PlayerPrefs.GetInt("LastOracleBuddhaId", UserData.LastOracleBuddhaId);
		UserData.LastOracleTime = GetDate("LastOracleTime", UserData.LastOracleTime);
		UserData.TransmigrationCount = PlayerPrefs.GetInt("TransmigrationCount", UserData.TransmigrationCount);
		// SetArray writes the bool[] {true, false} as "True,False", which bool.Parse reads back.
		UserData.isEndingShowed = GetArray("IsEndingShowed", UserData.isEndingShowed, bool.Parse);
		UserData.isSpecialBuddhaGetRouteShowed = GetBool("IsSpecialBuddhaGetRouteShowed", UserData.isSpecialBuddhaGetRouteShowed);
		UserData.lastGetStatueID = PlayerPrefs.GetInt("LastGetStatueID", UserData.lastGetStatueID);
		UserData.lastGetStatueMaterialID = PlayerPrefs.GetInt("LastGetStatueMaterialID", UserData.lastGetStatueMaterialID);
		UserData.isIllegalExitFromGetBuddha = GetBool("IsIllegalExitFromGetBuddha", UserData.isIllegalExitFromGetBuddha);
		UserData.isExitFromEndingSelect = GetBool("IsExitFromEndingSelect", UserData.isExitFromEndingSelect);
		UserData.nowEndingID = PlayerPrefs.GetInt("NowEndingID", UserData.nowEndingID);
		UserData.lastExitFromNormalEnding = PlayerPrefs.GetInt("LastExitFromNormalEnding", UserData.lastExitFromNormalEnding);
		UserData.neverShowReviewDialog = GetBool("NeverShowReviewDialog", UserData.neverShowReviewDialog);
		UserData.neverShowStaffRollReviewDialog = GetBool("NeverShowStaffRollReviewDialog", UserData.neverShowStaffRollReviewDialog);
		UserData.lastPlayAdMovieTime = GetDate("LastPlayAdMovieTime", UserData.lastPlayAdMovieTime);
		UserData.lastBuddhaMaterial = GetArray("LastBuddhaMaterial", UserData.lastBuddhaMaterial, int.Parse);
		UserData.lastCorrectionBackgroundImageID = PlayerPrefs.GetInt("LastCorrectionBackgroundImageID", UserData.lastCorrectionBackgroundImageID);
		UserData.virtueCreateMax = PlayerPrefs.GetInt("VirtueCreateMax", UserData.virtueCreateMax);
		UserData.isTutorialShowed = GetArray("IsTutorialShowed", UserData.isTutorialShowed, bool.Parse);
		UserData.isBuddhaInformationShowed = GetArray("IsBuddhaInformationShowed", UserData.isBuddhaInformationShowed, bool.Parse);
		UserData.lastShareRewardGetTime = GetDate("LastShareRewardGetTime", UserData.lastShareRewardGetTime);
		UserData.isMovieRewardGot = GetArray("IsMovieRewardGot", UserData.isMovieRewardGot, bool.Parse);
		UserData.isBuddhaNameVisible = GetBool("IsBuddhaNameVisible", UserData.isBuddhaNameVisible);
		UserData.virtueCureStartTime = GetDate("VirtueCureStartTime", UserData.virtueCureStartTime);
		UserData.isStoryShowed = GetArray("IsStoryShowed", UserData.isStoryShowed, bool.Parse);
		UserData.isBuddhaStoryShowed = GetArray("IsBuddhaStoryShowed", UserData.isBuddhaStoryShowed, bool.Parse);
		UserData.isEndingStoryShowed = GetArray("IsEndingStoryShowed", UserData.isEndingStoryShowed, bool.Parse);
		UserData.isOtherStoryShowed = GetArray("IsOtherStoryShowed", UserData.isOtherStoryShowed, bool.Parse);
		// The field virtue keys are "FieldVirtue" and "FieldVirtuePositions", not the UserData
		// member names.
		UserData.NowVirtueQuantityOnField = PlayerPrefs.GetInt("FieldVirtue", UserData.NowVirtueQuantityOnField);
		// Each entry is "x:y" in invariant culture, as SaveFieldVirtuePositions writes it, so
		// "1.5:-2" becomes (1.5, -2).
		UserData.NowVirtuePositionsOnField = GetArray("FieldVirtuePositions", UserData.NowVirtuePositionsOnField, delegate(string s) {
			string[] xy = s.Split(':');
			return new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
		});
	}

	/// <summary>
	/// The mute flags default to false when never saved, and Load does not read them.
	/// </summary>
	public bool LoadBgmIsMute() { return GetBool("BgmIsMute", false); }
	public bool LoadSeIsMute() { return GetBool("SeIsMute", false); }
	public void SaveBgmIsMute(bool value) { SetBool("BgmIsMute", value); }
	public void SaveSeIsMute(bool value) { SetBool("SeIsMute", value); }
	public void SaveReviewMeDisableFlg(bool value) { SetBool("ReviewMeDisableFlg", value); }

	public void SaveFieldVirtue(int value) { SetInt("FieldVirtue", value); }
	public void SaveFieldVirtuePositions(Vector2[] positions)
	{
		// Positions are joined as "x:y,x:y"; an empty array stores "", which GetArray loads back
		// as an empty array.
		SetString("FieldVirtuePositions", string.Join(",", Array.ConvertAll(positions, p => p.x.ToString(CultureInfo.InvariantCulture) + ":" + p.y.ToString(CultureInfo.InvariantCulture))));
	}

	//功徳量はPlayerPrefsでなくファイルに保存
	public void SaveNowVirtue(float value) { SaveFile(NOW_VIRTUE_FILE, value); }
	/// <summary>
	/// The file holds one float in round-trip "R" format, so the value reads back exactly; 0.1f,
	/// for example, is written as "0.1".
	/// </summary>
	public void SaveTotalVirtue(float value) { SaveFile(TOTAL_VIRTUE_FILE, value); }

	public void SaveNowStamina(int value) { SetInt("NowStamina", value); }
	public void SaveNowRank(int value) { SetInt("NowRank", value); }
	public void SaveNowStage(int value) { SetInt("NowStage", value); }
	public void SaveNowStoryMajorID(int value) { SetInt("NowStoryMajorID", value); }
	public void SaveNowStoryMinorID(int value) { SetInt("NowStoryMinorID", value); }
	public void SaveNowStoryPageID(int value) { SetInt("NowStoryPageID", value); }
	public void SaveNowSculpCount(int value) { SetInt("NowSculpCount", value); }
	/// <summary>
	/// Date setters take a string, so callers must pass text that DateTime.Parse can read when Load
	/// runs.
	/// </summary>
	public void SaveLastActiveTime(string value) { SetString("LastActiveTime", value); }
	public void SaveIsTrainingFase(bool value) { SetBool("IsTrainingFase", value); }
	public void SaveIsOpeningAlreadyShowed(bool value) { SetBool("IsOpeningAlreadyShowed", value); }
	public void SaveIsTrainingTutorialAlreadyShowed(bool value) { SetBool("IsTrainingTutorialAlreadyShowed", value); }
	public void SaveIsSculptureTutorialAlreadyShowed(bool value) { SetBool("IsSculptureTutorialAlreadyShowed", value); }
	public void SaveWoodBuddhaQuantity(int[] values) { SetArray("WoodBuddhaQuantity", values); }
	public void SaveGoldBuddhaQuantity(int[] values) { SetArray("GoldBuddhaQuantity", values); }
	public void SaveLastOracleBuddhaId(int value) { SetInt("LastOracleBuddhaId", value); }
	public void SavelastOracleTime(string value) { SetString("LastOracleTime", value); }
	public void SaveTransmigrationCount(int value) { SetInt("TransmigrationCount", value); }
	public void SaveIsEndingShowed(bool[] values) { SetArray("IsEndingShowed", values); }
	public void SaveIsSpecialBuddhaGetRouteShowed(bool value) { SetBool("IsSpecialBuddhaGetRouteShowed", value); }
	public void SaveLastGetStatueID(int value) { SetInt("LastGetStatueID", value); }
	public void SaveLastGetStatueMaterialID(int value) { SetInt("LastGetStatueMaterialID", value); }
	public void SaveIsIllegalExitFromGetBuddha(bool value) { SetBool("IsIllegalExitFromGetBuddha", value); }
	public void SaveIsExitFromEndingSelect(bool value) { SetBool("IsExitFromEndingSelect", value); }
	public void SaveNowEndingID(int value) { SetInt("NowEndingID", value); }
	public void SaveLastExitFromNormalEnding(int value) { SetInt("LastExitFromNormalEnding", value); }
	public void SaveNeverShowReviewDialog(bool value) { SetBool("NeverShowReviewDialog", value); }
	public void SaveNeverShowStaffRollReviewDialog(bool value) { SetBool("NeverShowStaffRollReviewDialog", value); }
	public void SaveLastPlayAdMovieTime(string value) { SetString("LastPlayAdMovieTime", value); }
	/// <summary>
	/// DetailViewManager calls this with the full array after each material toggle.
	/// </summary>
	public void SaveLastBuddhaMaterial(int[] values) { SetArray("LastBuddhaMaterial", values); }
	public void SaveLastCorrectionBackgroundImageID(int value) { SetInt("LastCorrectionBackgroundImageID", value); }
	public void SaveVirtueCreateMax(int value) { SetInt("VirtueCreateMax", value); }
	public void SaveIsTutorialShowed(bool[] values) { SetArray("IsTutorialShowed", values); }
	public void SaveIsBuddhaInformationShowed(bool[] values) { SetArray("IsBuddhaInformationShowed", values); }
	public void SaveLastShareRewardGetTime(string value) { SetString("LastShareRewardGetTime", value); }
	public void SaveIsMovieRewardGot(bool[] values) { SetArray("IsMovieRewardGot", values); }
	public void SaveIsBuddhaNameVisible(bool value) { SetBool("IsBuddhaNameVisible", value); }
	public void SaveVirtueCureStartTime(string value) { SetString("VirtueCureStartTime", value); }
	public void SaveIsStoryShowed(bool[] values) { SetArray("IsStoryShowed", values); }
	public void SaveIsBuddhaStoryShowed(bool[] values) { SetArray("IsBuddhaStoryShowed", values); }
	public void SaveIsEndingStoryShowed(bool[] values) { SetArray("IsEndingStoryShowed", values); }
	public void SaveIsOtherStoryShowed(bool[] values) { SetArray("IsOtherStoryShowed", values); }

	//セーブ無効モード中は何も書かない
	private bool CanSave()
	{
		DebugManager debugManager = SingletonBehaviour<DebugManager>.Instance;
		// With no DebugManager, saving is allowed; otherwise IsNotSaveMode decides.
		return debugManager == null || !debugManager.IsNotSaveMode();
	}

	/// <summary>
	/// Each setter reaches PlayerPrefs through SetInt or SetString, so every save method inherits
	/// this check and does nothing in not-save mode.
	/// </summary>
	private void SetInt(string key, int value) { if (CanSave()) PlayerPrefs.SetInt(key, value); }
	private void SetString(string key, string value) { if (CanSave()) PlayerPrefs.SetString(key, value); }
	/// <summary>
	/// Booleans are stored as 1 or 0; GetBool treats only 1 as true, so any other stored int reads
	/// false.
	/// </summary>
	private void SetBool(string key, bool value) { SetInt(key, value ? 1 : 0); }
	/// <summary>
	/// string.Join calls ToString on each element, so the int[] {2, 0, 5} becomes "2,0,5" and an
	/// empty array becomes "".
	/// </summary>
	private void SetArray<T>(string key, T[] values) { SetString(key, string.Join(",", values)); }

	/// <summary>
	/// The default is passed as 1 or 0, so an absent key returns defaultValue unchanged.
	/// </summary>
	private static bool GetBool(string key, bool defaultValue) { return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1; }

	//DateTime.ToString()と同じカルチャで読み戻す
	private static DateTime GetDate(string key, DateTime defaultValue)
	{
		// An absent key keeps the default, while a present key that does not parse throws
		// FormatException.
		return PlayerPrefs.HasKey(key) ? DateTime.Parse(PlayerPrefs.GetString(key)) : defaultValue;
	}

	private static T[] GetArray<T>(string key, T[] defaultValue, Func<string, T> parse)
	{
		// An absent key returns the caller's own array object, not a copy.
		if (!PlayerPrefs.HasKey(key)) return defaultValue;
		string s = PlayerPrefs.GetString(key);
		// Splitting "" would give one empty element that cannot be parsed, so it becomes an empty
		// array instead; "1,0" with int.Parse gives {1, 0}.
		return s.Length == 0 ? new T[0] : Array.ConvertAll(s.Split(','), x => parse(x));
	}

	/// <summary>
	/// Path.Combine joins the name to the app's persistent data folder with the platform's
	/// separator.
	/// </summary>
	private static string FilePath(string name) { return Path.Combine(Application.persistentDataPath, name); }

	private void SaveFile(string name, float value)
	{
		// The whole file is overwritten each time, and nothing is written in not-save mode.
		if (CanSave()) File.WriteAllText(FilePath(name), value.ToString("R", CultureInfo.InvariantCulture));
	}

	private static float LoadFile(string name, float defaultValue)
	{
		string path = FilePath(name);
		// Invariant culture on both the write and the read keeps the decimal point a period
		// whatever the device locale.
		return File.Exists(path) ? float.Parse(File.ReadAllText(path), CultureInfo.InvariantCulture) : defaultValue;
	}
}
