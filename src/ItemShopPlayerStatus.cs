/*
 * Holds the melee, spell and health texts of one stats panel, which the handler fills for the
 * current or previewed values.
 */
using UnityEngine;

public class ItemShopPlayerStatus : MonoBehaviour
{
	public TextMesh meleeValue;
	public TextMesh spellValue;
	public TextMesh healthValue;
}
