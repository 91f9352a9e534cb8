/*
 * Keeps one ad object alive across scene loads and plays an ad from the platform's ad service only
 * when ads are supported and one is ready. The overload with an amount grants stars through the
 * result callback: the full amount when the ad finishes, half when it is skipped, and nothing on
 * failure.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AD : MonoBehaviour
{
	static bool isCreated = false;
	
	void Start()
	{
		// isCreated is static, so only the first instance is kept across loads; later instances
		// stay tied to their scene.
		if (!isCreated) 
		{
			DontDestroyOnLoad(gameObject);
			isCreated = true;
		}
	}
	
	public  void Show ()
    {
        if (Advertisement.isSupported){ 		// Проверяем поддержку рекламы на платформе
            if (Advertisement.IsReady()){ 	    // Проверяем загружен ли ролик для воспроизведения
                Advertisement.Show(); 	        // Если все готово, то воспроизводим рекламный ролик
            }
        }
    }
	
	 public  void Show (int amount = 0) {
        if (Advertisement.isSupported){
            if (Advertisement.IsReady()){  
                Advertisement.Show (new ShowOptions {resultCallback = result => {
                    if (result == ShowResult.Finished){
						Game.stars += amount;
						Game.stars_drive += amount;
					}
					if (result == ShowResult.Skipped){
						// amount/2 is integer division before rounding, so an amount of 5 gives 2
						// stars on a skip.
						Game.stars += Mathf.RoundToInt(amount/2);
						Game.stars_drive += Mathf.RoundToInt(amount/2);
					}
                }});
            }
        }
    }
}
