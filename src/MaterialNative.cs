using UnityEngine;

public class MaterialNative : MonoBehaviour {
	public Material mMaterialDF;
	public Material mMaterialCN;
	// Use this for initialization
	void Start () {
		
		// The language is checked only once at Start, so a later change does not swap the
		// material.
		if(GD.GetLang() == Language.LANGUAGE_CHINESE ){
			
			this.renderer.material = mMaterialCN;
			
		}else{
			
			this.renderer.material = mMaterialDF;
			
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
