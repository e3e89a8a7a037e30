/*
 * Resource path pieces and prefab names for popups and effects. CommonUtil, for one, passes
 * PopupPrefabName_Dialog to PopupManager.CreatePopup.
 */
using UnityEngine;

public class PrefabConst
{
    //プレハブの共通パスと、UIの共通パス
    public const string CommonPath = "Prefabs/";
    /// <summary>
    /// Entries named PopupPrefabName_ hold bare names with neither prefix, while the entries that
    /// start with Prefabs/ are complete Resources paths.
    /// </summary>
    public const string UIResourcePathPopup = "Popup/";

    //Popup
    public const string PopupPrefabName_CharacterSelect = "CharacterSelect";
    public const string PopupPrefabName_Settings = "Settings";
    public const string PopupPrefabName_Pause = "Pause";
    public const string PopupPrefabName_FreeGift = "FreeGift";
    public const string PopupPrefabName_AdMovieDialog = "AdMovieDialog";
    public const string PopupPrefabName_ReviewModeInfo = "ReviewModeInfo";

    //功徳
    public const string Virtue_Item = "Prefabs/Training/VirtueItem";

    
    public const string PopupPrefabName_BuddhaDetail = "BuddhaDetail";
    public const string PopupPrefabName_BuddhaInformation = "BuddhaInformation";
    
    public const string PopupPrefabName_Oracle = "OraclePopup";
    /// <summary>
    /// PopupPrefabName_Setting (SettingPopup) and PopupPrefabName_Settings (Settings) are distinct
    /// values that name different prefabs.
    /// </summary>
    public const string PopupPrefabName_Setting = "SettingPopup";
    public const string PopupPrefabName_Status = "StatusPopup";
    public const string PopupPrefabName_OfferWall = "OfferWallPopup";
    public const string PopupPrefabName_Dialog = "DialogPopup";
    public const string PopupPrefabName_DummyAdMovie = "DummyAdMoviePopup";

    //ぶっだパワー
    public const string BuddhaPowerUnleash = "Prefabs/Training/BuddhaPowerUnleash";

    //ブッダゲットエフェクト
    public const string BreathLifeEffect = "Prefabs/Training/GetBuddhaEffect/GetBuddhaEffect";

    //NEWアイコン
    public const string NewIcon = "Prefabs/Collection/New";
}
