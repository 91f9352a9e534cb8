/*
 * Plays an ad worth RoundToInt(3.415 × 3) = 10 stars, but only if an AD object exists.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class PanelNoStarsManager : MonoBehaviour 
{
    public void ShowADS()
	{
		AD ad = FindObjectOfType<AD>();
		if (ad != null)
		{
			ad.Show(Mathf.RoundToInt(Game.starsMultipler * 3f));
		}
	}
}
