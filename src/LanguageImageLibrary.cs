/*
 * Holds textures for language-dependent UI images, set in the Inspector and grouped by screen: the
 * slot deletion prompt, main menu buttons, skill shop tiers, labels and buttons, level select
 * entries, pause backgrounds, the ready-set-fight texts, credits, medals and the vote page. The
 * class has no behaviour of its own and only stores these references.
 */
using UnityEngine;

public class LanguageImageLibrary : MonoBehaviour {

	public Texture slotSelectSceneDeleteSlotConfirmationWindow;
	
	public Texture mainMenuPlay;
	public Texture mainMenuCredits;
	public Texture mainMenuShop;
	public Texture mainMenuSkills;
	public Texture mainMenuMedals;
	public Texture mainMenuFlag;
	public Texture mainMenuOptions;
	
	public Texture skillShopBasic;
	public Texture skillShopSupport;
	public Texture skillShopAdvanced;
	public Texture skillShopUltimate;
	
	public Texture skillShopLabelBasic;
	public Texture skillShopLabelSupport;
	public Texture skillShopLabelAdvanced;
	public Texture skillShopLabelUltimate;
	
	/// <summary>
	/// A pair of upgrade button textures, one for the enabled look and one for the disabled look.
	/// </summary>
	public Texture skillShopUpgradeButtonOn;
	public Texture skillShopUpgradeButtonOff;
	
	public Texture skillShopLowLevelButton;
	
	public Texture levelSelectOlinad;
	public Texture levelSelectColumbus;
	public Texture levelSelectSmithson;
	
	public Texture gamePauseBackgroundTutorial;
	public Texture gamePauseBackground;
	
	public Texture gameReadyText;
	public Texture gameSetText;
	public Texture gameFightText;
	
	public Texture creditsHeader;
	public Texture creditsProgrammer;
	public Texture credits2DArtist;
	public Texture credits3DArtist;
	
	public Texture medalsHeader;
	
	public Texture votePageBackground;
	public Texture votePageLink;
}
