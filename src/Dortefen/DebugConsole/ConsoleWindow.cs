/*
 * Once EnableLogTracking subscribes to Unity's log event, each message is kept with its log type
 * in a list capped at MAX_LINES. While visible, OnGUI draws the list full screen. The subscription
 * is removed when the object is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Dortefen.DebugConsole
{
	/// <summary>
	/// 画面上にログを表示するデバッグコンソール.
	/// </summary>
	public class ConsoleWindow : MonoBehaviour
	{
		private const int MAX_LINES = 100;

		private List<string> lines = new List<string>();
		private bool isVisible = false;

		/// <summary>
		/// ログの記録を開始する.
		/// </summary>
		public void EnableLogTracking()
		{
			Application.logMessageReceived += HandleLog;
		}

		public void Show()
		{
			isVisible = true;
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			isVisible = false;
		}

		void HandleLog(string condition, string stackTrace, LogType type)
		{
			lines.Add("[" + type + "] " + condition);
			// Drops the oldest line, so at most 100 lines are kept.
			if (lines.Count > MAX_LINES) lines.RemoveAt(0);
		}

		void OnGUI()
		{
			if (isVisible)
			{
				GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Join("\n", lines));
			}
		}

		void OnDestroy()
		{
			Application.logMessageReceived -= HandleLog;
		}
	}
}
