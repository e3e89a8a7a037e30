/*
 * Empty subclass that only inherits the transition guard from Button_Base.
 */
using UnityEngine;
using Casual.Advertisements;
using Dortefen.PageFlow;

public class Button_Game : Button_Base {
}
