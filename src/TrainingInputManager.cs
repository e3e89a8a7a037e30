/*
 * Reads the pointer each frame and knocks down virtue items under it. Input counts only while the
 * primary button is held, no popup or interstitial is open, and the training tutorial has already
 * been shown. TapPoint, IsDragNow and lastMousePosition are static, so other classes can read
 * them; (-1, -1) marks that there is no tap.
 */
using UnityEngine;
using Casual.Advertisements;
using UnityEngine.UI;

public class TrainingInputManager : MonoBehaviour 
{

	public static Vector2 TapPoint { get; set; }
	
	public static bool IsDragNow { get; set; }
	
	public static Vector2 lastMousePosition { get; set; }
	
	void Awake()
	{

	}

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{

		if (Input.GetMouseButton(0) && !PopupManager.isPopupCreated && !AdfurikunUtility.isInterSticialActive && UserData.IsTrainingTutorialAlreadyShowed)
		{
			IsDragNow = true;
			// The world point is stored as a Vector2, so z is dropped before the overlap test.
			TapPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Collider2D[] colliders = Physics2D.OverlapPointAll(TapPoint);
			if (colliders.Length > 0)
			{
				// Every overlapping collider that has a VirtueItem gets Fall(0.0f), so one press
				// can knock down several items.
				foreach (var col in colliders)
				{
					GameObject touchedObject = col.transform.gameObject;
					if (touchedObject.GetComponent<VirtueItem>() != null)
					{
						touchedObject.GetComponent<VirtueItem>().Fall(0.0f);
					}
				}
			}
		}
		else
		{
			IsDragNow = false;
			TapPoint = new Vector2(-1.0f, -1.0f);
		}

		// Each branch ends with lastMousePosition equal to this frame's TapPoint. On release, both
		// are (-1, -1).
		if ((TapPoint.x == -1.0f && TapPoint.y == -1.0f) && (lastMousePosition.x != -1.0f && lastMousePosition.y != -1.0f))
		{
		    lastMousePosition = new Vector2(-1.0f, -1.0f);
		}
		else if (lastMousePosition.x == -1.0f && lastMousePosition.y == -1.0f)
		{
			lastMousePosition = new Vector2(TapPoint.x, TapPoint.y);
		}
		else
		{
		    lastMousePosition = new Vector2(TapPoint.x, TapPoint.y);
		}
	}
}
