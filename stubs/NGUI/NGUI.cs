// Stand-in for the NGUI interface library: the widgets that the game's scripts and scenes use,
// with only the members they call. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
	public Vector2 clipOffset;
}

/// <summary>A click (the OnClick message) sets current and calls the handler that the scene wired.</summary>
public class UIButton : MonoBehaviour
{
	public static UIButton current;
	public System.Action onClick;

	void OnClick ()
	{
		current = this;
		onClick ();
		current = null;
	}
}

/// <summary>Runs while enabled: alpha goes from its start to its end over the duration, then it disables itself.</summary>
public class TweenAlpha : MonoBehaviour
{
	public float from = 1f, to = 0f, duration = 1f;
	public float alpha = 1f;
	float elapsed;

	public void ResetToBeginning ()
	{
		elapsed = 0;
		alpha = from;
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		alpha = from + (to - from) * Mathf.Min (1f, elapsed / duration);
		if (elapsed >= duration) {
			enabled = false;
		}
	}
}
