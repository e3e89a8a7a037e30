/*
 * Holds one Buddha's id, image name and texts; BUDDHA_ID_MAX sets the size of the per-Buddha
 * arrays in UserData.
 */
using UnityEngine;

public class BuddhaData {
  public const int BUDDHA_ID_MAX = 20;

  public int id;
  public string imageName;
  public string name;
  public string spelling;
  public string benefit;
  public string explain;
}
