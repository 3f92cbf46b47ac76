/*
 * Runs the title screen. On enable, it logs an analytics event and asks for an interstitial ad.
 * Play plays a tap sound, then after 0.7 seconds hides the title and shows the gameplay objects.
 */
using UnityEngine;

public enum SOUNDEFFECT
{
	UITAP,
	FOODITEM,
	TRASH,
	THROWAWAY,
	COMPLETION,
	DELIEVERED,
	GAMEOVER,
	LEVELUP,
	CUTTING,
	SCISSORMOVING,
	SQASHING
}

public class TitleHandler : MonoBehaviour 
{
	public GameObject Title;
    public GameObject GamePlay;
    public GameObject GamePlayUI;

	
	void Start () 
    {
	}
	
	void Update () 
    {
		
	}

	private void OnEnable()
	{
		AdsManager.getInstance.LogCustomEvent ("Title Scene", 1f);
		AdsManager.getInstance.ShowChartboostInterstitial();
	}

	public void OnClickPlay()
	{
		AudioManager.getInstance.PlayEffect (SOUNDEFFECT.UITAP);
		// Invoke finds ChangeScene by name, so renaming that method breaks the switch.
		Invoke ("ChangeScene", 0.7f);

	}

	void ChangeScene()
	{
		gameObject.SetActive (false);
		Title.SetActive (false);
		
		GamePlay.SetActive (true);
		GamePlayUI.SetActive (true);
	}
}
