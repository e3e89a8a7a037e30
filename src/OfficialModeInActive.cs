/*
 * On start, deactivates its own GameObject when DebugManager reports official mode, and otherwise
 * leaves it as it was.
 */
using UnityEngine;


/// <summary>
/// デバッグ機能のボタン等を公式モード時には表示させないようにする機能を加える
/// MEMO : ネタバレ防止、及びUser配布版の誤用避けが主な目的
/// </summary>


public class OfficialModeInActive : MonoBehaviour {
	private void Start () {
		if(SingletonBehaviour<DebugManager>.Instance.IsOfficialMode()){
			this.gameObject.SetActive(false);
		}
	}
}
