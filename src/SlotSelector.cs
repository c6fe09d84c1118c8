/*
 * Shows one save slot, read from PlayerPrefs keys prefixed with the slot number. A click either
 * starts an empty slot, or loads it and opens the tutorial or the tier menu. DeleteKeys hands the
 * slot to the confirmation window, which deletes it and calls FillInfos back.
 */
using UnityEngine;

public class SlotSelector : MonoBehaviour
{
	public TextMesh slotTitle;
	public TextMesh levelValue;
	public TextMesh meleeValue;
	public TextMesh spellValue;
	public TextMesh goldValue;
	public TextMesh diamondValue;
	public GameObject infoContainer;
	public GameObject emptyContainer;
	private string thisSlot;
	private TouchScreenKeyboard touchKeyboard;
	private string errorMessage;
	public SlotSelectorConfirmationWindow confirmationWindow;
	
	void Awake ()
	{
		confirmationWindow.gameObject.SetActiveRecursively(false);
		// The slot id is everything after the last "t" in the object name; for example "Slot2"
		// gives "2" and keys such as "2playerLevel".
		thisSlot = name.Substring(name.LastIndexOf("t") + 1);
		errorMessage = "Type in your name";
		TouchScreenKeyboard.autorotateToPortrait = false;
		TouchScreenKeyboard.autorotateToPortraitUpsideDown = false;
	}
	
	void Start ()
	{
		FillInfos();
	}
	
	public void FillInfos ()
	{
		slotTitle.text = PlayerPrefs.GetString(thisSlot + "slotName", "Empty Slot");
		// The default value marks a slot with no saved name; its title is then replaced by the
		// localized text, which OnMouseDown compares against.
		if (slotTitle.text == "Empty Slot") {
			slotTitle.text = LanguageDictionary.stringValues["slot-select-scene-empty-slot"];
			infoContainer.SetActiveRecursively(false);
			emptyContainer.SetActiveRecursively(true);
		} else {
			infoContainer.SetActiveRecursively(true);
			emptyContainer.SetActiveRecursively(false);
			levelValue.text = PlayerPrefs.GetFloat(thisSlot + "playerLevel", 1).ToString();
			meleeValue.text = "+" + PlayerPrefs.GetFloat(thisSlot + "meleeModifier", 0).ToString() + "%";
			spellValue.text = "+" + PlayerPrefs.GetFloat(thisSlot + "spellModifier", 0).ToString() + "%";
			goldValue.text = PlayerPrefs.GetFloat(thisSlot + "currency", 0).ToString();
			diamondValue.text = PlayerPrefs.GetFloat(thisSlot + "currencyMoney", 0).ToString();
		}
	}
	
	void DeleteKeys ()
	{
		confirmationWindow.tempSlot = thisSlot;
		confirmationWindow.tempSelector = this;
		confirmationWindow.gameObject.SetActiveRecursively(true);
	}
	
	System.Collections.IEnumerator OnMouseDown ()
	{
		SoundManager.PlaySound(SoundManager.clipGenericClick, transform);
		if (slotTitle.text == LanguageDictionary.stringValues["slot-select-scene-empty-slot"]) {
			// Naming the slot is what makes it non-empty, so the refreshed view then shows its
			// stats.
			PlayerPrefs.SetString(thisSlot + "slotName", "Slot " + thisSlot);
			FillInfos();
			yield return new WaitForEndOfFrame();
		} else {
			SaveGame.slotChosen = thisSlot;
			SaveGame.Load();
			if (MobileStats.firstTimePlaying) {
				StartCoroutine(SceneChanger.ChangeScene("_Tutorial Intro"));
			} else if (MobileStats.firstTimeMenu) {
				StartCoroutine(SceneChanger.ChangeScene("_Tutorial Menu"));
			} else {
				// Ends as the highest index whose entry is unlocked; for example, 7 falls in the
				// range 5 to 9, which gives tier 1 and the scene "0.3 - Menu2".
				var lastUnlocked = 0;
				for (var i = 1; i <= MobileStats.levelFinished.Count; i++) {
					if (MobileStats.levelFinished[i].unlocked) {
						lastUnlocked = i;
					}
				}
				
				if (lastUnlocked >= 5 && lastUnlocked < 10) {
					MobileStats.currentTier = 1;
				} else if (lastUnlocked >= 10) {
					MobileStats.currentTier = 2;
				} else {
					MobileStats.currentTier = 0;
				}
				StartCoroutine(SceneChanger.ChangeScene("0.3 - Menu" + (MobileStats.currentTier + 1).ToString()));
				
			}
		}
	}
}
