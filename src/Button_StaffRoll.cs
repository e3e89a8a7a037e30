/*
 * Forwards the staff-roll button click to StaffRollManager's StaffRollButton.
 */
using UnityEngine;

public class Button_StaffRoll : MonoBehaviour
{
    public void OnClickStaffRollButton()
    {
	    SingletonBehaviour<StaffRollManager>.Instance.StaffRollButton();
    }
}
