/*
 * Holds the texts and button renderers of the potion row, which ItemShopHandler fills in.
 */
using UnityEngine;

public class ItemShopItemPotionBehaviour : MonoBehaviour
{
	public TextMesh itemPriceGold;
	public TextMesh itemPriceDiamond;
	public TextMesh itemPotionQuantity;
	public Renderer itemBuyGoldRenderer;
	public Renderer itemBuyDiamondRenderer;
}
