/*
 * Fills three labels with the totals passed in and plays the game-over sound; Done plays a tap,
 * hides this panel, then restarts the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverHandler : MonoBehaviour
{
	public Text customersServedTxt, totalEarnedTxt, totalTipsTxt;

	public void InitializeGameOver(int customersServed, int totalEarned, int totalTips)
	{
		AudioManager.getInstance.PlayEffect(SOUNDEFFECT.GAMEOVER);
		customersServedTxt.text = customersServed.ToString();
		totalEarnedTxt.text = totalEarned.ToString();
		totalTipsTxt.text = totalTips.ToString();
	}

	public void OnClickDone()
	{
		AudioManager.getInstance.PlayEffect(SOUNDEFFECT.UITAP);
		// Hiding first leaves the panel inactive during RestartGame, so Command's done no longer
		// reaches it.
		gameObject.SetActive(false);
		// The same day is played again with the counters reset.
		GameplayHandler.getInstance.RestartGame();
	}
}
