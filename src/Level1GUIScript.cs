/*
 * Applies the assigned GUI skin during each OnGUI pass, and leaves the current skin unchanged when
 * none is assigned.
 */
using UnityEngine;

[System.Serializable]
public class Level1GUIScript : MonoBehaviour{
	public GUISkin skin;

    public virtual void Start()
    {
        
    }


	public  virtual void Update()
	{
        
	}


    public virtual void OnGUI()
    {
        if (skin != null)
            GUI.skin = skin;
    }

    public virtual  void Main()
    {
    }
}
