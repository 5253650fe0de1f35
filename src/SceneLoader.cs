using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives every scene change: black overlay fades, a timed loading text, then a pulsing image while
/// an async load runs.
/// </summary>
public class SceneLoader : MonoBehaviour
{
	public GameObject loadingTextBox; //ui element holding Loading Text Info for Async Load Screen
    public Image loadingImage; //image to pulse while level is loading
    public GameObject imageGameObject; //the entire image object info

    private bool loadBigScene = false;

    //For Fade
    //the image UI that will fade in/out
    public Image imgToFade;
    //animation curve that should be a +-x axis exponential function
    public AnimationCurve animCurve;

    //Fade in on Start
    void Start()
    {
        //make sure time is playing right
        Time.timeScale = 1.0f;

        //do a fade in
        StartCoroutine(FadeIn());

        //set the image game object bool to active on start
        imageGameObject.SetActive(true);
    }

    private void Update()
    {
        if(loadBigScene)
        {
            // PingPong over Time.time sweeps alpha 0 to 1 and back each two seconds, e.g. t=1.5
            // gives 0.5; only RGB is kept.
            loadingImage.color = new Color(loadingImage.color.r, loadingImage.color.g, loadingImage.color.b, Mathf.PingPong(Time.time, 1));
        }
    }

    //load a normal level with shorter fade
    public void ChangeScene(string scene)
    {
        // Set before the coroutine so the loading image starts pulsing during the fade, not only
        // after it.
        loadBigScene = true;
        StartCoroutine(LoadNewScene(scene));
    }

    private IEnumerator LoadNewScene(string scene) //to change scene
    {
        float fadeTime = 0;
        float MyFadeValue;

        // The curve is read over 0 to 1, so the fade lasts about one second of scaled time; with
        // timeScale at 0 this loop would never end.
        while (fadeTime < 1.0f) //magic number, but corresponds to the animation curve time limit, so its fine. to exit the screen.
        {

            fadeTime += Time.deltaTime;
            MyFadeValue = animCurve.Evaluate(fadeTime);
            imgToFade.color = new Color(0, 0, 0, MyFadeValue);
            yield return 0;

        }

        //enable the loading screen text
        loadingTextBox.SetActive(true);

        //Show The Loading Text for 3 seconds
        yield return new WaitForSeconds(3);

        //No do an async load of the scene, with a loading screen in place.
        AsyncOperation async = SceneManager.LoadSceneAsync(scene);

        //while it is loading, nothing else
        while (!async.isDone)
        {
            // The coroutine lives on this object, so it ends when the old scene unloads; nothing
            // runs after the load completes.
            yield return null;
        }
    }

    //this will fade in to the scene
    private IEnumerator FadeIn()
    {
        //coroutine counter
        float fadeTime;
        float MyFadeValue;

        // Time is frozen here, which is why this fade counts down with unscaled delta time.
        Debug.Log("Start fade in, pause time scale");

        //freeze the game until the screen is faded.
        Time.timeScale = 0;

        //fade out
        fadeTime = 1;

        //loop
        while (fadeTime > 0.0f) //magic number, but corresponds to the animation curve time limit, so its fine. to exit the screen.
        {
            //do an unscaled time, which will be unscaled when the time scale is pausing the game for a cutscene
            fadeTime -= Time.unscaledDeltaTime;
            //set the value of the image fade... 
            MyFadeValue = animCurve.Evaluate(fadeTime);
            // Reading the curve from 1 down to 0 plays the fade-out curve in reverse, so both
            // directions share one asset.
            imgToFade.color = new Color(0, 0, 0, MyFadeValue);
            //start the coroutine loop
            yield return 0;
        }

        // Play resumes only after the overlay is clear; Start set timeScale to 1 first in case a
        // paused scene was left behind.
        Debug.Log("fade in stopped. restart world time scale.");
        //restart the world...
        Time.timeScale = 1;
    }

    //simple method to fade the screen to reload the scene instead of calling simple load like buttons
    public void SimpleFadeScene(string scene)
    {
        // No async load or loading text here; the scene switches as soon as the overlay is opaque.
        StartCoroutine(FadeOut(scene));
        Debug.Log("Simple Fade to scene: " + scene);
    }

    //fade uot and load the scene
    private IEnumerator FadeOut(string scene)
    {
        float fadeTime;
        float MyFadeValue;

        //start out at 0 alpha
        fadeTime = 0;

        //loop til fade is 1
        while (fadeTime < 1.0f) //magic number, but corresponds to the animation curve time limit, so its fine. to exit the screen.
        {
            //go forward
            fadeTime += Time.unscaledDeltaTime;
            //set the alpha after an x axis of 0 - 1 exponential curve
            MyFadeValue = animCurve.Evaluate(fadeTime);
            // Unscaled time lets this fade finish even while the game is paused.
            imgToFade.color = new Color(0, 0, 0, MyFadeValue);
            yield return 0;
        }

        SceneManager.LoadScene(scene);
    }

    //simple method to fade the screen to reload the scene instead of calling simple load like buttons
    public void ReloadScene()
    {
        StartCoroutine(ReloadSceneFade());
    }

    //fade uot and load the scene
    private IEnumerator ReloadSceneFade()
    {
        float fadeTime;
        float MyFadeValue;

        //start out at 0 alpha
        fadeTime = 0;

        //loop til fade is 1
        while (fadeTime < 1.0f) //magic number, but corresponds to the animation curve time limit, so its fine. to exit the screen.
        {
            //go forward
            fadeTime += Time.unscaledDeltaTime;
            //set the alpha after an x axis of 0 - 1 exponential curve
            MyFadeValue = animCurve.Evaluate(fadeTime);
            imgToFade.color = new Color(0, 0, 0, MyFadeValue);
            yield return 0;
        }

        // Reloads by build index, so the active scene must be in the build settings.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    //Button method to exit the game
    public void QuitGame()
    {
        // Has no effect in the editor; only a built player closes.
        Application.Quit();
    }
}
