/*
 * Holds the parts of one achievement list entry that AchievementWindowHandler.FillInfos fills in.
 */
using UnityEngine;

public class AchievementItemHandler : MonoBehaviour {

public TextMesh description;
public TextMesh points;
public GameObject icon;
public Renderer background;
}
