/*
 * Exercises the item shop and the skills shop end to end. A slot is loaded with a set level and
 * money, the shop scene is built by hand, and taps on its buttons must change PlayerStats,
 * MobileStats and the shown texts together. The item shop test wires one handler with its list,
 * scroll, status panels and category buttons, and walks it through buying, previewing, resetting,
 * equipping and potions. The skills test starts in the skill slot scene and lets an area selector
 * load "0.7.5 - Skills Buy" through EngineHost.LevelLoaded. It ends by reloading the slot to check
 * that the purchases were saved.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	// The player as the slot screen leaves them: a fresh slot loaded, with this level and money.
	static void LoadSlot(float level, float gold, float diamond)
	{
		SaveGame.slotChosen = "Slot1";
		// Load runs before the overrides, so the level and money set here win over whatever the
		// slot holds.
		SaveGame.Load();
		PlayerStats.playerLevel = level;
		PlayerStats.gold = gold;
		PlayerStats.diamond = diamond;
	}

	/// <summary>
	/// Depth-first search below root for the first object with this name, in child order; root
	/// itself is never matched, and null means no match.
	/// </summary>
	static GameObject Find(GameObject root, string name)
	{
		foreach (Transform child in root.transform)
		{
			GameObject found = child.name == name ? child.gameObject : Find(child.gameObject, name);
			if (found != null) return found;
		}
		return null;
	}

	static ItemShopItemWeaponBehaviour Row(GameObject items, string weaponId)
	{
		// Single fails the test when no row, or more than one row, carries the id.
		return items.transform.GetComponentsInChildren<ItemShopItemWeaponBehaviour>().Single(row => row.weaponId == weaponId);
	}

	[Fact]
	public void ItemShopListsBuysEquipsAndSellsPotionsAtARisingPrice()
	{
		// Level 1, 150 gold and no diamonds: enough for melee01's 100 gold, but not for any
		// diamond price.
		LoadSlot(1, 150, 0);
		Texture2D red = new Texture2D();
		GameObject model = new GameObject("Model");
		// Empty hand transforms under a model; previews and equips put weapon models under them.
		Transform mainHand = Build("MainHand", h => { }, model.transform).transform, offHand = Build("OffHand", h => { }, model.transform).transform;
		GameObject items = null;
		ItemShopHandler handler = null;
		GameObject shop = Build("ItemShop", go =>
		{
			items = Build("Items", i => { }, go.transform);
			handler = go.AddComponent<ItemShopHandler>();
			handler.objectsVisible = 3;
			handler.shopItens = items.transform;
			handler.mainHandTransform = mainHand;
			handler.offHandTransform = offHand;
			handler.itemScroll = Build("Scroll", s =>
			{
				ScrollableObject scroll = s.AddComponent<ScrollableObject>();
				scroll.verticalScroll = scroll.hasLimit = true;
				scroll.targetTransform = items.transform;
			}, go.transform).GetComponent<ScrollableObject>();
			handler.currentStatus = Panel<ItemShopPlayerStatus>("Current", null, go.transform);
			handler.equippedStatus = Panel<ItemShopPlayerStatus>("Equipped", null, go.transform);
			handler.meleeSelectedCategory = new GameObject("MeleeSelected");
			handler.magicSelectedCategory = new GameObject("MagicSelected");
			handler.potionSelectedCategory = new GameObject("PotionSelected");
			// The same red texture is used for both buy buttons; the asserts compare it by
			// reference to see which prices the player cannot pay.
			handler.redBuyGoldButton = red;
			handler.redBuyDiamondButton = red;
			// One button per category plus Reset, all children of the shop, so Find can reach them
			// by name.
			foreach (string area in new[] { "ButtonMelee", "ButtonMagic", "ButtonPotions" })
				Build(area, b => { b.AddComponent<Collider>(); b.AddComponent<ItemShopAreaSelection>(); }, go.transform);
			Build("Reset", b => { b.AddComponent<Collider>(); b.AddComponent<ItemShopReset>(); }, go.transform);
		});
		ItemShopStatusBar bar = Panel<ItemShopStatusBar>("StatusBar");
		EngineHost.Frame();

		// Melee list without the fist; melee01 is for sale, melee02 needs level 3.
		Assert.Equal(12, items.transform.GetComponentsInChildren<ItemShopItemWeaponBehaviour>().Length);
		Assert.True(handler.meleeSelectedCategory.active);
		ItemShopItemWeaponBehaviour orc = Row(items, "melee01");
		Assert.Equal("Orc Slicer", orc.itemTitle.text);
		// With 100 gold against 150 held, the gold button keeps its normal texture, while the
		// diamond button turns red with 0 diamonds.
		Assert.Equal("100", orc.itemPriceGold.text);
		Assert.Equal(red, orc.itemBuyDiamondRenderer.material.mainTexture);
		Assert.NotEqual(red, orc.itemBuyGoldRenderer.material.mainTexture);
		// Level 1 is below melee02's level 3, so its row shows the price in the low-level label
		// and hides the gold buy button.
		Assert.True(Row(items, "melee02").itemLevelTooLow.active);
		Assert.Equal("300", Row(items, "melee02").itemPriceGoldLowLevel.text);
		Assert.False(Row(items, "melee02").itemBuyGold.active);
		Assert.Equal("+0%", handler.currentStatus.meleeValue.text);
		// Health is 60 and the melee bonus is 0 before anything is equipped.
		Assert.Equal("60", handler.currentStatus.healthValue.text);
		Assert.Equal("1", bar.levelText.text);

		// Short of diamonds: refused. Gold: bought, the row now offers Equip.
		Tap(orc.itemBuyDiamond);
		EngineHost.Frame();
		// The diamond tap was refused with no diamonds, so weaponList[1] stays unbought.
		Assert.False(PlayerStats.weaponList[1].bought);
		// 150 - 100 leaves 50, and the status bar shows it on the next frame.
		Tap(orc.itemBuyGold);
		EngineHost.Frame();
		Assert.Equal(50f, PlayerStats.gold);
		Assert.Equal("50", bar.goldText.text);
		// Looked up again so that the asserts read the row as the list shows it after the
		// purchase.
		orc = Row(items, "melee01");
		Assert.True(orc.itemEquip.active);
		Assert.False(orc.itemBuyGold.active);

		// Tapping the row previews its stats and model; Reset drops the preview.
		Tap(Find(orc.gameObject, "InfoSwitch"));
		// The melee01 preview puts +5% melee and health 60 + 10 = 70 in the equipped panel, and
		// adds its model last under the main hand.
		EngineHost.Frame();
		Assert.True(orc.itemInfoContainer.active);
		Assert.Equal("+5%", handler.equippedStatus.meleeValue.text);
		Assert.Equal("70", handler.equippedStatus.healthValue.text);
		Assert.Equal("melee01-model(Clone)", mainHand.GetComponentsInChildren<Transform>().Last().name);
		// Reset clears the preview panel to "--" and closes the row's info.
		Tap(Find(shop, "Reset"));
		EngineHost.Frame();
		Assert.Equal("--", handler.equippedStatus.meleeValue.text);
		Assert.False(orc.itemInfoContainer.active);

		// Equip: the stats follow and the weapon leaves the list, the fist stays out.
		Tap(orc.itemEquip);
		// Equipping moves the previewed numbers into the current panel and takes melee01 out of
		// the list; melee00 never appears.
		EngineHost.Frame();
		Assert.Equal("melee01", PlayerStats.mainHandWeapon);
		Assert.Equal(5f, PlayerStats.meleeModifier);
		Assert.Equal("+5%", handler.currentStatus.meleeValue.text);
		Assert.Equal("70", handler.currentStatus.healthValue.text);
		Assert.DoesNotContain(items.transform.GetComponentsInChildren<ItemShopItemWeaponBehaviour>(), row => row.weaponId == "melee01" || row.weaponId == "melee00");

		// A melee preview dropped by Reset: an off-hand preview then shows the equipped melee stats.
		Tap(Find(Row(items, "melee02").gameObject, "InfoSwitch"));
		// These three taps all happen before the next frame.
		Tap(Find(shop, "Reset"));
		Tap(Find(shop, "ButtonMagic"));
		EngineHost.Frame();
		Assert.True(handler.magicSelectedCategory.active);
		Assert.Equal("Deadly Gauntlet", Row(items, "spell01").itemTitle.text);
		Assert.Equal(12, items.transform.GetComponentsInChildren<ItemShopItemWeaponBehaviour>().Length);
		// In the Deadly Gauntlet preview, melee keeps the equipped +5% and health rises from 70 to
		// 75.
		Tap(Find(Row(items, "spell01").gameObject, "InfoSwitch"));
		EngineHost.Frame();
		Assert.Equal("+5%", handler.equippedStatus.meleeValue.text);
		Assert.Equal("75", handler.equippedStatus.healthValue.text);

		// Potions: 5 gold, then round(6 * 1.1) = 7; 1 diamond, refused without diamonds.
		Tap(Find(shop, "ButtonPotions"));
		EngineHost.Frame();
		ItemShopItemPotionBehaviour potion = items.transform.GetComponentInChildren<ItemShopItemPotionBehaviour>();
		Assert.Equal("5", potion.itemPriceGold.text);
		Assert.Equal("1", potion.itemPriceDiamond.text);
		Assert.Equal("5", potion.itemPotionQuantity.text);
		// The diamond tap is refused with 0 diamonds. The gold tap takes 5, leaving 45, and raises
		// the potion count from 5 to 6.
		Tap(Find(potion.gameObject, "BuyDiamond"));
		Tap(Find(potion.gameObject, "BuyGold"));
		EngineHost.Frame();
		Assert.Equal(45f, PlayerStats.gold);
		Assert.Equal(6, MobileStats.potions);
		Assert.Equal("7", potion.itemPriceGold.text);
		Assert.Equal("6", potion.itemPotionQuantity.text);
		// The diamond button is red because 0 diamonds are less than the price of 1.
		Assert.Equal(red, potion.itemBuyDiamondRenderer.material.mainTexture);
		AssertNoErrors();
	}

	// "0.7.5 - Skills Buy": the list, the equipped card with its upgrade button, the upgrade
	// window, the area label and the status display.
	static SkillShopAreaHandler SkillsBuyScene()
	{
		// The populator is a child of the list, with cards -1.2 apart and four visible places; the
		// scroll moves the populator's transform within limits.
		SkillShopPopulator populator = null;
		ScrollableObject scroll = Build("List", go =>
		{
			populator = Build("Items", i => { SkillShopPopulator p = i.AddComponent<SkillShopPopulator>(); p.objectDistance = -1.2f; p.objectsVisible = 4; }, go.transform).GetComponent<SkillShopPopulator>();
			ScrollableObject s = go.AddComponent<ScrollableObject>();
			s.verticalScroll = s.hasLimit = true;
			s.targetTransform = populator.transform;
		}).GetComponent<ScrollableObject>();
		// The upgrade button gets a Collider and SkillShopUpgradeButton, so it can be tapped and
		// handed to the handler below.
		SkillShopEquippedItem equipped = Panel<SkillShopEquippedItem>("Equipped", e =>
		{
			e.skillUpgradeButtonOn.AddComponent<Collider>();
			e.skillUpgradeButtonOn.AddComponent<SkillShopUpgradeButton>();
		});
		// The upgrade window sits under a GUI parent; Upgrade and Cancel both carry
		// SkillShopUpgradeConfirmButton and differ only by name.
		SkillShopUpgradeWindowBehaviour window = Panel<SkillShopUpgradeWindowBehaviour>("UpgradeWindow", w =>
		{
			w.upgradeButton.name = "Upgrade";
			foreach (GameObject button in new[] { w.upgradeButton, Build("Cancel", b => { }, w.transform) })
			{
				button.AddComponent<Collider>();
				button.AddComponent<SkillShopUpgradeConfirmButton>();
			}
		}, new GameObject("GUI").transform);
		Panel<SkillShopStatusDisplay>("Status");
		Build("AreaLabel", go => { go.AddComponent<Renderer>(); go.AddComponent<SkillShopAreaLabelSelector>(); });
		// The handler is built last and wired to the parts above; it is returned so the test can
		// reach the whole scene through it.
		return Build("SkillShop", go =>
		{
			SkillShopAreaHandler handler = go.AddComponent<SkillShopAreaHandler>();
			handler.shopPopulator = populator;
			handler.scrollableObject = scroll;
			handler.equippedItem = equipped;
			handler.upgradeWindow = window;
			handler.upgradeButton = equipped.skillUpgradeButtonOn.GetComponent<SkillShopUpgradeButton>();
		}).GetComponent<SkillShopAreaHandler>();
	}

	static SkillShopItem Card(SkillShopAreaHandler shop, string id)
	{
		// Matches by the skill's id in skillList rather than by card order; Single fails on zero
		// or several matches.
		return shop.shopPopulator.transform.GetComponentsInChildren<SkillShopItem>().Single(item => PlayerStats.skillList[item.itemNumber].id == id);
	}

	[Fact]
	public void SkillShopListsBuysEquipsAndUpgrades()
	{
		// Level 5, 300 gold and 4 diamonds: short of Rockburst's 400 gold and of the 5-diamond
		// Slash upgrade, but enough to buy Rockburst with diamonds.
		LoadSlot(5, 300, 4);
		Build("GUICamera", go => { });
		Build("Starter", go => go.AddComponent<StarterMenu>());
		SkillShopMainAreaItem basicSlot = Panel<SkillShopMainAreaItem>("BasicSlot", c => c.skillArea = 1);
		SkillShopMainAreaItem supportSlot = Panel<SkillShopMainAreaItem>("SupportSlot", c => c.skillArea = 2);
		GameObject toBasic = Build("BasicSelector", go => { go.AddComponent<Collider>(); go.AddComponent<SkillShopAreaSelector>().targetArea = 1; });
		SkillShopAreaHandler shop = null;
		// shop is set only once the skills buy scene has been loaded and built.
		EngineHost.LevelLoaded = level => shop = SkillsBuyScene();
		EngineHost.Frame();

		// "0.7 - Skills": the basic slot wears the first Slash, the support slot is empty.
		Assert.Equal("Slash", basicSlot.skillName.text);
		Assert.Equal(0, basicSlot.skillNumber);
		Assert.True(basicSlot.skillIcons[0].active);
		Assert.Equal("Empty Slot", supportSlot.skillName.text);
		Assert.False(supportSlot.skillIcons[0].active);
		// Choosing the basic area loads the buy scene.
		Tap(toBasic);
		EngineHost.Run(1f);
		Assert.Equal("0.7.5 - Skills Buy", Application.loadedLevelName);
		// One more frame after the load, before the built scene is read.
		EngineHost.Frame();

		// The basic list leaves out the equipped Slash; Rockburst is for sale, Flamethrower needs level 10.
		// Its three cards fit the four places, so the list stays where it starts.
		Assert.Equal(0f, shop.shopPopulator.transform.position.y);
		Assert.Equal(LanguageDictionary.stringImages["skill-shop-area-label-basic"], GameObject.Find("AreaLabel").GetComponent<Renderer>().material.mainTexture);
		Assert.Equal("300", GameObject.Find("Status").GetComponent<SkillShopStatusDisplay>().goldText.text);
		SkillShopEquippedItem equipped = shop.equippedItem;
		Assert.Equal("Slash", equipped.skillName.text);
		// The damage text ends with a space, and the special text spans at least two lines.
		Assert.Equal("10 ", equipped.skillDamage.text);
		Assert.Contains("\n", equipped.skillSpecial.text);
		// Lit pips before the upgrade, compared with the count after it.
		int pips = equipped.skillLevel.Count(pip => pip.active);
		// The three basic skills without the equipped Slash, in list order.
		Assert.Equal(new[] { "Frostbolt", "Rockburst", "Flamethrower" }, shop.shopPopulator.transform.GetComponentsInChildren<SkillShopItem>().Select(item => PlayerStats.skillList[item.itemNumber].id));
		Assert.True(Card(shop, "Frostbolt").itemEquip.active);
		SkillShopItem rock = Card(shop, "Rockburst");
		Assert.Equal("Rock Burst", rock.itemName.text);
		Assert.Equal("400", rock.itemGoldPrice.text);
		Assert.True(rock.itemBuyMoney.active);
		Assert.True(Card(shop, "Flamethrower").itemLevelLow.active);
		Assert.False(Card(shop, "Flamethrower").itemBuyGold.active);
		Assert.False(shop.upgradeWindow.gameObject.active);

		// Upgrade Slash: 5 diamonds, refused with 4; Cancel closes the window.
		Tap(equipped.skillUpgradeButtonOn);
		EngineHost.Frame();
		SkillShopUpgradeWindowBehaviour window = shop.upgradeWindow;
		Assert.True(window.gameObject.active);
		Assert.Equal("10", window.currentSkillDamage.text);
		Assert.Equal("12", window.upgradedSkillDamage.text);
		Assert.Equal("5", window.upgradePrice.text);
		// Upgrading with 4 diamonds against a price of 5 spends nothing and leaves the window
		// open.
		Tap(window.upgradeButton);
		EngineHost.Frame();
		Assert.Equal(4f, PlayerStats.diamond);
		Assert.True(window.gameObject.active);
		Tap(Find(window.gameObject, "Cancel"));
		EngineHost.Frame();
		Assert.False(window.gameObject.active);

		// Rockburst: gold short, refused; bought with diamonds, then offered for equipping.
		Tap(Find(rock.itemBuyGold, "ButtonGold"));
		// 400 gold against 300 is refused, while the diamond buy takes all 4 diamonds.
		EngineHost.Frame();
		Assert.Equal(300f, PlayerStats.gold);
		Tap(Find(rock.itemBuyMoney, "ButtonDiamond"));
		EngineHost.Frame();
		Assert.Equal(0f, PlayerStats.diamond);
		// Looked up again after the purchase.
		rock = Card(shop, "Rockburst");
		Assert.True(rock.itemEquip.active);
		Assert.False(rock.itemBuyGold.active);

		// With 5 diamonds the upgrade goes through: the next Slash is bought and shown, one pip more.
		PlayerStats.diamond = 5;
		// Exactly the price, so the upgrade leaves 0 diamonds.
		Tap(equipped.skillUpgradeButtonOn);
		EngineHost.Frame();
		Tap(window.upgradeButton);
		EngineHost.Frame();
		Assert.Equal(0f, PlayerStats.diamond);
		// The upgrade buys skillList[1], the next level of Slash, and the equipped card shows its
		// 12 damage.
		Assert.True(PlayerStats.skillList[1].bought);
		Assert.False(window.gameObject.active);
		Assert.Equal("12 ", equipped.skillDamage.text);
		Assert.Equal(pips + 1, equipped.skillLevel.Count(pip => pip.active));

		// Equip Rockburst: it takes the slot, Slash returns to the list at its upgraded level.
		Tap(Find(Card(shop, "Rockburst").itemEquip, "Button"));
		// The equip button sits under the card's itemEquip, where Find reaches it by name.
		EngineHost.Frame();
		Assert.Equal("Rockburst", PlayerStats.skillBasicName);
		Assert.Equal("Rock Burst", equipped.skillName.text);
		SkillShopItem slash = Card(shop, "Slash");
		// The Slash card now points at skillList[1], the upgraded level.
		Assert.Equal(1, slash.itemNumber);
		Assert.True(slash.itemEquip.active);
		Assert.DoesNotContain(shop.shopPopulator.transform.GetComponentsInChildren<SkillShopItem>(), item => PlayerStats.skillList[item.itemNumber].id == "Rockburst");

		// Rockburst's next level needs level 6: the window offers no upgrade.
		Tap(equipped.skillUpgradeButtonOn);
		// Player level 5 is below the 6 needed, so the window shows the level-too-low button
		// instead of Upgrade.
		EngineHost.Frame();
		Assert.False(window.upgradeButton.active);
		Assert.True(window.levelTooLowButton.active);
		// AssertNoErrors runs before the reload, which only reads back the saved prefs.
		AssertNoErrors();

		// The shop saved both purchases with the slot.
		SaveGame.Load();
		Assert.True(PlayerStats.skillList[1].bought);
		Assert.True(PlayerStats.skillList[rock.itemNumber].bought);
	}
}
