/*
 * Shares one static skill shop area value, starting at 1.
 */
using UnityEngine;

public static class SkillShopGlobal
{
	public static int currentArea = 1;
}
