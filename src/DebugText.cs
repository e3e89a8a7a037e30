/*
 * Draws a running FPS average and the local time into the GUIText on this object. It uses a static
 * text buffer that other code can append to through SetString and SetStringNewLine.
 */
using UnityEngine;
using System;

/// <summary>
/// デバック用テキスト.
/// </summary>
public class DebugText : MonoBehaviour
{
	private static readonly float UPDATE_INTERVAL = 1.0f;
	private static bool m_useFlg = true;

	private static string m_string;
	private float       m_fAccumulated;
	private float       m_fTimeUntilNextInterval;
	private int         m_nCntFrame;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		m_string = string.Empty;
		m_nCntFrame = 0;
		m_fAccumulated = 0.0f;
		m_fTimeUntilNextInterval = UPDATE_INTERVAL;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		if (m_useFlg) {
			// The label gets the buffer built last frame plus any text appended since, before the
			// buffer is rebuilt below.
			guiText.text = m_string;
			m_fTimeUntilNextInterval -= Time.deltaTime;
			// Each frame adds timeScale / deltaTime: at 0.02 s per frame and time scale 1 that is
			// 50, so the mean is 50 FPS; with time scale 0 it reads 0.
			m_fAccumulated += Time.timeScale / Time.deltaTime;
			++m_nCntFrame;

			float fFps = m_fAccumulated / m_nCntFrame;
			m_string = string.Format ("{0:F2} FPS ", fFps);

			// Every UPDATE_INTERVAL seconds the sum and frame count restart, so the average covers
			// about the last second.
			if (m_fTimeUntilNextInterval <= 0.0f) {
				m_fTimeUntilNextInterval = UPDATE_INTERVAL;
				m_fAccumulated = 0.0f;
				m_nCntFrame = 0;
			}

			// 現在時刻を取得
			DateTimeOffset rightNow = DateTimeOffset.UtcNow;
			SetStringNewLine (rightNow.ToLocalTime().ToString());
		}
	}

	/// <summary>
	/// デバッグ文字列にテキストを追加.
	/// </summary>
	public static void SetString(string text){
		if (m_useFlg) {
			m_string += text;
		}
	}
	
	/// <summary>
	/// デバッグ文字列改行つきでテキストを追加.
	/// </summary>
	public static void SetStringNewLine(string text){
		if (m_useFlg) {
			SetString (text + System.Environment.NewLine);
		}
	}

	/// <summary>
	/// デバッグテキスト使用フラグ.
	/// </summary>
	public static void DrowFlg(bool flg)
	{
		m_useFlg = flg;
		GameObject debugTextObj = GameObject.Find("DebugText");
		if (debugTextObj != null) {
			debugTextObj.GetComponent<GUIText> ().enabled = flg;
			// Expects a child named BG under the DebugText object and turns it on or off together
			// with the text.
			GameObject objBG = debugTextObj.transform.FindChild("BG").gameObject;
			objBG.SetActive (flg);

		}
	}

}
