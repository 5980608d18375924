/*
 * Plays the sound cues of the full tutorial and switches the main theme, stopping it whenever the
 * object is enabled and restarting it when the tutorial-finished event fires.
 */
using UnityEngine;

public class FullTutorSoundReciever : MonoBehaviour
{
	private SoundController sc;

	private int? themeLink = null;

	private void Awake()
	{
		sc = ServiceProvider.SoundController;

		// The handler is added here and removed in OnDestroy, so the static event keeps no handler
		// of a destroyed object.
		EventManager.onFullTutorFinished += StartMainTheme;
	}

	private void OnDestroy()
	{
		EventManager.onFullTutorFinished -= StartMainTheme;
	}

	private void OnEnable()
	{
		StopMainTheme();
	}

	private void StopMainTheme()
	{
		sc.PlayMainTheme(false, false);
	}

	private void StartMainTheme()
	{
		SoundManager.Stop(themeLink);
		sc.PlayMainTheme(true);
	}

	public void Begin()
	{
		SoundManager.Play("tutorBegin");
	}

	public void Cloud()
	{
		SoundManager.Play("tutorCloud");
	}

	public void Coins()
	{
		SoundManager.Play("tutorCoins");
	}

	public void Knife()
	{
		SoundManager.Play("tutorKnife");
	}

	public void Pencil()
	{
		SoundManager.Play("tutorPencil");
	}

	public void Slide()
	{
		SoundManager.Play("tutorSlide");
	}

	public void Target()
	{
		SoundManager.Play("tutorTarget");
	}

	public void Theme()
	{
	}

}
