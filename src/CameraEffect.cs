/*
 * At start, fetches the AmplifyColorEffect on this object and sets a 0.4 blend amount, the two
 * assigned textures and no depth mask.
 */
using UnityEngine;

public class CameraEffect : MonoBehaviour {

	public AmplifyColorEffect colorEffect;
	public Texture2D lutTexture;
	public Texture2D blendTexture;

	void Start () {

		colorEffect = gameObject.GetComponent<AmplifyColorEffect>();
		colorEffect.BlendAmount = 0.4f;
		colorEffect.LutTexture = lutTexture;
		colorEffect.LutBlendTexture = blendTexture;
		colorEffect.UseDepthMask = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
