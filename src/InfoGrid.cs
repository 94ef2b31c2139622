/*
 * Refreshes five HUD labels every frame from the player data and score held by GameController.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoGrid : MonoBehaviour  {
    
    public Text Health;
    public Text Energy;
    public Text Food;
    public Text Oxygen;
    public Text Gold;
    
    public void UpdateStats()
    {
        // Format argument 0, the stat name, is passed but never placed, so the label reads only
        // current/max with current truncated to an int, e.g. 47.8 of 100 shows 47/100.
        Health.text = string.Format("{1}/{2}", "Health", ((int)GameController.Instance.playerData.healthCurrent).ToString(), GameController.Instance.playerData.healthMax);
        Energy.text = string.Format("{1}/{2}", "Energy", ((int)GameController.Instance.playerData.energyCurrent).ToString(), GameController.Instance.playerData.energyMax);
        Food.text = string.Format("{1}/{2}", "Food", ((int)GameController.Instance.playerData.fulnessCurrent).ToString(), GameController.Instance.playerData.fulnessMax);
        Oxygen.text = string.Format("{1}/{2}", "Oxygen", ((int)GameController.Instance.playerData.oxygenCurrent).ToString(), GameController.Instance.playerData.oxygenMax);
        Gold.text = string.Format("{0}",  GameController.Instance.scores.ToString());
		
    }
	void Update () {
        UpdateStats();
    }

}
