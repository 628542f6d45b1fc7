/*
 * Shows the objects in turn, each for delay seconds, starting a camera fade at startup and before
 * each switch after it. The application quits once the last object's time is up.
 */
using UnityEngine;

public class GameObjectCycler : MonoBehaviour {

    public float fadeDelay;
    float timer;

	// Color to fade the screen on level start
	public Color fadeColor = Color.white;
	// Direction of the fade?
	public bool fadeIn = true;
	// How long to transition
	public float fadeTime = 1.0f;
	// How long to wait before starting to fade
	public float delay = 1.0f;

    public GameObject[] objects;
    int currentGO = 0;

    void Awake()
    {
        // The time scale is reset because the countdown in Update relies on scaled deltaTime.
        Time.timeScale = 1f;
        print("cycler INIT...");
        timer = delay;

		for (int i = 0; i < objects.Length; ++i) {
			objects[i].SetActive(false);
		}

        // Leaves only the first object active at start.
        objects[0].SetActive(true);

        CameraFade.StartAlphaFade(fadeColor, fadeIn, fadeTime, fadeDelay);
    }

    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            // The last object is never deactivated; the step after it quits instead of showing
            // another object.
            if (currentGO < objects.Length - 1)
            {
                print("cycle!");

                CameraFade.StartAlphaFade(fadeColor, fadeIn, fadeTime, fadeDelay);

                objects[currentGO].SetActive(false);
            }
            
            currentGO++;

            if (currentGO >= objects.Length)
            {
                print("quit!");

                Application.Quit();
            }
            else
            {
            objects[currentGO].SetActive(true);
            timer = delay;
            }
        }
    }
}
