/*
 * Holds shared statics: volume maxima, an online client reference and a craft lookup helper.
 */
using UnityEngine;

[System.Serializable]
public class G : MonoBehaviour
{
    static public float MusicMax = 1;
    static public float SoundMax = 1;

    public static OnlineGameClient GameClient_GS;  
	
    //global function
    public static CraftBase GetPlayerCraft(GameObject gameObject)
    {
        CraftBehaviour behaviour = gameObject.GetComponent<CraftBehaviour>();
        // Yields null when the object has no CraftBehaviour component.
        return behaviour ? behaviour.GetCraft() : null;
    }
    public virtual void Main(){}
}
