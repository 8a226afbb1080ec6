/*
 * Button handlers for quitting and for screenshots. A screenshot plays the attached AudioSource,
 * swaps the exit and capture buttons for the logo, starts the ScreenshotManager.Save coroutine and
 * restores the buttons half a second later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI : MonoBehaviour
{

	public GameObject logo;

	public GameObject exit; 

	public GameObject captureScreenShot;

	public AudioClip paizhao;
	// Use this for initialization
	void Start ()
	{
	
	}
  
	void Update ()
    { 

	}

	public void Quti()
	{
		Application.Quit ();
	}

	public void TakeScreenShot()
	{
		GetComponent<AudioSource>().Play();

		exit.SetActive(false);
        captureScreenShot.SetActive(false);
        logo.SetActive(true);

		StartCoroutine (ScreenshotManager.Save ("MyScreenShot", "Camera", false));

		// Invoke finds ShowUI by its name string, so renaming that method requires changing this
		// call too.
		Invoke("ShowUI" , 0.5f);
	}

    void ShowUI()
    {
	    	exit.SetActive(true);
            captureScreenShot.SetActive(true);
            logo.SetActive(false);
    }



}
