/*
 * Shows a spawn portal during the last three seconds of a countdown set by ActivatePortal. It
 * hides the portal when the countdown runs out or DeactivatePortal is called. Example:
 * ActivatePortal(5) keeps the portal hidden for about two seconds, then shows it for three.
 */
using UnityEngine;

public class SpawnPointManager : MonoBehaviour
{

    float timer_wait_spawn;
    bool is_active;
    public GameObject portal;

    // Update is called once per frame
    void Update()
    {
        if (is_active)
        {
            if (timer_wait_spawn <= 3 && timer_wait_spawn > 0 && !portal.gameObject.activeSelf)
            {
                portal.SetActive(true);
            }

            if (timer_wait_spawn > 0)
                timer_wait_spawn -= Time.deltaTime;
            else
                DeactivatePortal();
        }
    }

    public void ActivatePortal(float timer_wait_spawn)
    {
        this.timer_wait_spawn = timer_wait_spawn;        
        is_active = true;
    }

    public void DeactivatePortal()
    {
        is_active = false;
        portal.SetActive(false);
    }
}
