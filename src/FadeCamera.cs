using UnityEngine;

/// <summary>
/// Fades a cover over the screen in or out, then calls back. It keeps itself across scene loads.
/// </summary>
public class FadeCamera : SingletonMonoBehaviour<FadeCamera>
{
	public float Alpha;
	float FadeTime;
	float FadeTimeNow;
	float StartAlpha;
	float EndAlpha;
	System.Action CallBack;

	void Awake ()
	{
		DontDestroyOnLoad (gameObject);
	}

	/// <summary>
	/// The cover's alpha goes from 0 to 1 over time seconds, then action runs.
	/// </summary>
	public void FadeOut (float time, System.Action action)
	{
		Fade (0, 1, time, action);
	}

	/// <summary>
	/// The cover's alpha goes from 1 to 0 over time seconds, then action runs.
	/// </summary>
	public void FadeIn (float time, System.Action action)
	{
		Fade (1, 0, time, action);
	}

	void Fade (float start, float end, float time, System.Action action)
	{
		StartAlpha = Alpha = start;
		EndAlpha = end;
		FadeTime = time;
		FadeTimeNow = 0;
		CallBack = action;
	}

	void Update ()
	{
		if (CallBack != null) {
			FadeTimeNow += Time.deltaTime;
			Alpha = StartAlpha + (EndAlpha - StartAlpha) * Mathf.Min (1, FadeTimeNow / FadeTime);
			if (FadeTimeNow >= FadeTime) {
				// The callback may start the next fade, so it is cleared before it runs.
				System.Action action = CallBack;
				CallBack = null;
				action ();
			}
		}
	}
}
