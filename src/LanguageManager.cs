using UnityEngine;
 
 
 [AddComponentMenu("GanjaFarm/Managers/Language")]
public class LanguageManager : MonoBehaviour {
	
	/// <summary>
	/// Language codes; lan is static and shared by every instance.
	/// </summary>
	public enum Lan {en,nl}
	public static Lan lan;

[System.Serializable]
public  class Aclass
{
	[System.Serializable]
	public class Agroup
	{
		public string Astring ;
	}
	public Agroup agroup;
}
 
 public Aclass aclass;
 
 
 
 
 
 
					// Use this for initialization
 void Start ()
					{
						
					}
	
	// Update is called once per frame
	void Update () {
	
	}
}
