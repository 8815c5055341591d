using	UnityEngine;
using	System.Collections;
using UnityEngine.SceneManagement;

public class Loader:MonoBehaviour 
{
	public static Loader loader;
	static string	levelName	;
	public Texture2D emptyProgressBar; // Set this in the inspector.
	public Texture2D fullProgressBar; // Set this in the inspector.
	AsyncOperation	async		;

	/// <summary>
	/// The target is kept in a static field because the Loading scene's own Loader instance reads
	/// it in Start. showLoading is not used.
	/// </summary>
	public	static	void	LoadLevel	(string name, bool showLoading = true)	
	{
		levelName	= name;
		SceneManager.LoadScene ("Loading");
	}

	// Use this for initialization
	void Start () {
		StartCoroutine("LoadALevel", levelName);
	}

	// Update is called once per frame
	void Update () {

		if (async != null) {

			Debug.Log ("async.progress " + async.progress);

	
		}



	}



	/// <summary>
	/// The parameter hides the static field of the same name.
	/// </summary>
	private	IEnumerator	LoadALevel	(string levelName)	{
	

		async = SceneManager.LoadSceneAsync (levelName);
		yield return async;

	

	}
	


}
