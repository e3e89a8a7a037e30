/*
 * Creates popups from prefabs under the Resources "Popup/" folder as children of the UIPopupParent
 * object, and removes them again. isPopupCreated records whether a popup is believed to be shown.
 * By default CreatePopup first clears every existing popup, then records the new prefab name in
 * the page-flow data storage.
 */
using UnityEngine;
using Dortefen.PageFlow;
using Casual;

/**
 * 画面描画物に限らず、描画物に使用するポップアップやダイアログの管理を行うクラス
 */
public static class PopupManager  {

    /**
     * ポップアップが描画されてるか否か
     */
    static public bool isPopupCreated = false;

    /**
     * 渡されたファイル名をもとにポップアップ表示を行う
     */
    static public GameObject CreatePopup(string displayPopupPrefabName, bool isPopupDestroy = true) {
		Debug.Log("CreatePopup");

        //既に表示済みの場合は削除
        if (isPopupDestroy)
        {
            ClearPopup();
        }

        //指定されたプレハブ取得
        GameObject targetPopupPrefab = (GameObject)Resources.Load("Popup/" + displayPopupPrefabName);
        // A missing prefab is only logged. The method then returns null but still sets
        // isPopupCreated to true.
        if(null == targetPopupPrefab) {
            Debug.Log("null:" + ("Popup/" + displayPopupPrefabName));
        }
        GameObject displayPopup = null;
        if(null != targetPopupPrefab) {
			//プレハブから実体生成＆ポップアップの親に割り当てる
            displayPopup = InstantiateManager.Instantiate(GameObjectManager.GetUiPopupParentObj(), targetPopupPrefab);

			//DataStorageに描画物の種別書き込み
			PageFlowDataStorage.Instance.displayPopupPrefabName = displayPopupPrefabName;
		}

        isPopupCreated = true;
		return displayPopup;
    }


    /**
     * ポップアップ全部削除
     */
    static public void ClearPopup() {
        foreach(Transform childObj in GameObjectManager.GetUiPopupParentObj().transform) {
            // Object.Destroy takes effect at the end of the frame, so the children remain in the
            // hierarchy for the rest of this frame.
            Object.Destroy(childObj.gameObject);
        }

        isPopupCreated = false;
    }


    /**
     * ポップアップを指定して削除
     */
    static public void ClearPopup(string popupName) {
        // Example: with children A and B, ClearPopup("A") destroys A and leaves the flag true.
        // With only A present, the flag becomes false.
        bool isOtherPopup = false;
        foreach(Transform childObj in GameObjectManager.GetUiPopupParentObj().transform) {
            if(childObj.name == popupName) {
                Object.Destroy(childObj.gameObject);
            } else {
                isOtherPopup = true;
            }
        }

        // Cleared only when no other popup is left on the parent.
        isPopupCreated = isOtherPopup;
    }

    /**
	 * 警告ダイアログ表示
	 */
	public static void CreateErrorPopup(string title, string contents) {
	}


	/**
	 * 警告ダイアログ表示(システムエラー）
	 *
	 * パラメータでのベタ表記避けたいので新規メソッド作成
	 */
	public static void CreateErrorPopupSystemError() {
		CreateErrorPopup("警告", "システムエラーが発生しました。\nタイトルに戻ります。");
	}

}
