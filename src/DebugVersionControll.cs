using UnityEngine;
using UnityEngine.UI;
using System;

public class DebugVersionControll : MonoBehaviour {

	[SerializeField] private Text versionText;

	// Use this for initialization
	void Awake () {
	
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// Update is called at ContextMenu
	[ContextMenu("Update debug version time text")]
	private void UpdateDebugVersionTimeText()
	{
		// Runs only from the Inspector context menu. It stamps the current local time onto the
		// label.
		versionText.text = DateTime.Now.ToString();
	}
}
