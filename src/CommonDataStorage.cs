using UnityEngine;

/// <summary>
/// ゲーム内で共通して変化するデータを扱うシングルトン
/// </summary>
public class CommonDataStorage : SingletonBehaviour<CommonDataStorage>
{

    /*バージョン情報を保持する*/
    public string verNo;

    /// <summary>
    /// BGM＿ミュートOFFフラグ
    /// </summary>
    public bool isBgmMute = false;
    /// <summary>
    /// SE＿ミュートOFFフラグ
    /// </summary>
    public bool isSeMute = false;
}
