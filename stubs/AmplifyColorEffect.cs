// Stand-in for the Amplify Color camera effect (not its code): it keeps the grading values set on
// it; nothing is rendered.
using UnityEngine;

public class AmplifyColorEffect : MonoBehaviour
{
	public float BlendAmount;
	public Texture LutTexture;
	public Texture LutBlendTexture;
	public bool UseDepthMask;
}
