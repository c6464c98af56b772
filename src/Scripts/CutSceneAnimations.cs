using UnityEngine;

// The actors' and the cutscene camera's animations: the cutscene plays its clip, then a scene by name.
[System.Serializable]
public class CutSceneAnimations : MonoBehaviour
{
	public string animationName = "cutscene";

	public virtual void Play()
	{
		GetComponent<Animation>().Play(animationName);
	}

	public virtual void PlayScene(string sceneName)
	{
		GetComponent<Animation>().Play(sceneName);
	}
}
