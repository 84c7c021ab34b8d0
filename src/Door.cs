/*
 * Door that is removed once its unlock method has been called. Update then counts 0.3-second
 * ticks, toggles the object's active state as a step counter advances, and destroys the door when
 * the counter reaches four.
 */
using UnityEngine;

public class Door : MonoBehaviour
{

    private bool unlocked;
    private float time;
    private int flickTimes;

    private void Start()
    {
        unlocked = false;
        flickTimes = 0;
        time = 0;
    }

    private void Update()
    {
        if (unlocked)
        {
            time += Time.deltaTime;

            if (time >= 0.3)
            {
                if (flickTimes == 0 || flickTimes == 2)
                {
                    this.gameObject.SetActive(false);
                    time = 0;
                    flickTimes += 1;
                }

                if (flickTimes == 1 || flickTimes == 3)
                {
                    this.gameObject.SetActive(true);
                    time = 0;
                    flickTimes += 1;
                }

                if (flickTimes == 4)
                {
                    // Drops the timer far below the 0.3 threshold while Destroy, which Unity
                    // defers to the end of the frame, is pending.
                    time = -100f;
                    Destroy(gameObject);
                }
            }
        }
    }
    /// <summary>
    /// Only sets the flag, so calling it again has no further effect.
    /// </summary>
    public void unlock()
    {
        unlocked = true;
    }
}
