using UnityEngine;

/// <summary>
/// Holds the same references as InterfaceController's matching public fields, but has no behaviour
/// of its own.
/// </summary>
public class InterfaceOption : MonoBehaviour {
	
	/* This is the childrem cooldown timers, optionals and such stuff */
	public Transform[] cooldownHolders;
	public Transform[] skillHolders;
	public Transform autocastDisplay;
	
	/* Health displayers, circles. */
	public Renderer healthHolder;
	public Renderer healthHolderTrans;
	
	/* Two important displays */
	public TextMesh charLevel;
	public TextMesh potionQuantity;
	
	/* Enemies Counter. */
	public TextMesh enemiesCounter;
	
	/* Movement Pad (the green arrows) */
	public GameObject movementPad;
	
	/* At the end of a level this is the guy that tells congrats mnemnonics  */
	public StatusDisplay levelFinisher;
}
