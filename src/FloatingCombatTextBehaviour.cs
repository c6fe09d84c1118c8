using UnityEngine;

/// <summary>
/// Damage number that rises and fades, then is destroyed after guiTime seconds.
/// </summary>
public class FloatingCombatTextBehaviour : MonoBehaviour 
{
    public GUIText myGUItext;
    private Transform myTransform;
    public float guiTime = 0.5f;
    private Color myColor;
	
    void Awake()
    {
        myTransform = transform;
        myTransform.position += new Vector3(0, 0.1f, 0);
        // Keeps the starting RGB so Update changes only alpha; the font material is shared, so
        // alpha starts again from full.
        myColor = myGUItext.material.color;
        myGUItext.material.color = new Color(myColor.r, myColor.g, myColor.b, 1f);
    }

    public void DisplayDamage(string damageMessage)
    {
        myGUItext.text = damageMessage;
        Destroy(gameObject, guiTime);
    }
    
    void Update()
    {
      myTransform.position += new Vector3(0, Time.deltaTime * 0.1f, 0);
      // Alpha drops 2 per second, so from 1 it reaches 0 at 0.5s, matching the default guiTime.
      myGUItext.material.color = new Color(myColor.r, myColor.g, myColor.b, myGUItext.material.color.a - Time.deltaTime * 2);
    }
}
