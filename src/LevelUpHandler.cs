/*
 * Shows the level-up result. InitializeLevelUp credits the bonus, advances the saved day, spawns
 * an unlock card for each game food item unlocking on the new day, and shows an interstitial ad.
 * OnClickDone destroys those cards, hides the panel and restarts play through GameplayHandler's
 * shared instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class LevelUpHandler : MonoBehaviour
{
    public Text bounsTxt;


    public UnlockItem unlockItemPrefab;
    public Transform unlockItemsGrid;

    public List<UnlockItem> allunlockedItems;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void InitializeLevelUp(int bouns)
    {
        
        AudioManager.getInstance.PlayEffect(SOUNDEFFECT.LEVELUP);
        allunlockedItems = new List<UnlockItem>();

        bounsTxt.text = bouns.ToString();
        SaveManager.AddCoins(bouns);
        // The day advances before the loop, so going from day 5 to 6 lists items whose
        // unlocksAtDay is 6.
        SaveManager.IncrementCurrentDay();
        foreach(FoodItem f in SaveManager.getGameData().gameFoodItems)
        {
            if(f.unlocksAtDay == SaveManager.getGameData().currentDay)
            {
               UnlockItem spawnedunlockItem = Instantiate(unlockItemPrefab, unlockItemsGrid);
                spawnedunlockItem.UpdateUnlockItem(f.itemType, f.itemIndex);
                allunlockedItems.Add(spawnedunlockItem);
            }
        }
        AdsManager.getInstance.ShowAdmobInterstitial();
        AdsManager.getInstance.LogCustomEvent("Level Up");
    }

    public void OnClickDone()
    {
        AudioManager.getInstance.PlayEffect(SOUNDEFFECT.UITAP);
        for (int i = 0; i < allunlockedItems.Count; i++)
        {
            Destroy(allunlockedItems[i].gameObject);
        }
        allunlockedItems.Clear();
        gameObject.SetActive(false);
        GameplayHandler.getInstance.RestartGame();
    }


}
