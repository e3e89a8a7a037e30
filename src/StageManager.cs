/*
 * Decides whether the current virtue meets the quota for the current stage. The quota table is
 * picked by transmigration count: one table for 0, one for 1, and one for 2 or more. It also shows
 * the StageClear UI. All of this state is static, so it is shared across instances.
 */
using UnityEngine;
using UnityEngine.UI;
using Dortefen.PageFlow;

public class StageManager : MonoBehaviour {

	public static int[] virtueQuota;
	private static GameObject stageClearObj;

	void Awake() {
		// Sets the first-cycle table until CheckVirtueQuota reassigns it.
		virtueQuota = LevelDesignConst.REQUIRE_VIRTUE_FIRST;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public static bool CheckVirtueQuota(float nowVirtue){
		// A debug flag forces a failed check.
		if (SingletonBehaviour<DebugManager>.Instance.isCannotClear == true) {
			return false;
		} else {
			switch (UserData.TransmigrationCount) {
			case 0:
				virtueQuota = LevelDesignConst.REQUIRE_VIRTUE_FIRST;
				break;
			case 1:
				virtueQuota = LevelDesignConst.REQUIRE_VIRTUE_SECOND;
				break;
			default:
				virtueQuota = LevelDesignConst.REQUIRE_VIRTUE_THIRD_OVER;
				break;
			}
			// A stage past the end of the table logs an error and returns false instead of
			// throwing.
			if (UserData.NowStage >= virtueQuota.Length) {
				Debug.LogError ("NowStage Over:" + UserData.NowStage);
				return false;
			}
			// The test is inclusive, so equal virtue counts as a clear.
			if (nowVirtue >= virtueQuota [UserData.NowStage]) {
				return true;
			}
			else{
				return false;
			}
		}
	}

	/// <summary>
	/// Release: 「徳の高さが一定値を超えたらゲームクリア」ScrollView表示する
	/// </summary>
	public static void ShowStageClear() {
		Button_Fever.isFeverNow = false;
		SingletonBehaviour<TrainingManager>.Instance.inputGuardObject.SetActive (false);
		SoundManager.Instance.StopBGM ();

		// The StageClear object is looked up under UI_Training/UIParent once and cached in a
		// static field.
		if (stageClearObj == null) {
			if (GameObject.Find ("UI_Training/UIParent").transform.Find ("StageClear") != null) {
				stageClearObj = GameObject.Find ("UI_Training/UIParent").transform.Find ("StageClear").gameObject;
			}
		}

		// Activates the object only if it is inactive, so the log line appears once per showing.
		if (stageClearObj.gameObject.activeSelf == false) {
			Debug.Log ("ステージ" + UserData.NowStage + "ノルマ　クリア");
			stageClearObj.SetActive(true);
		}
	}
}
