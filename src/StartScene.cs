/*
 * Starts loading the "LanteRix" scene in the background after the first frame ends, but holds
 * activation until SwitchScene sets allowSceneActivation, which needs async to be assigned first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class StartScene : MonoBehaviour {


	AsyncOperation async;

	void Start () {

    	StartCoroutine(StartLoadingLevel());    
    }
    
    void Update () {

   	}

    public void SwitchScene()
    {
   		async.allowSceneActivation = true;
   	}

    IEnumerator StartLoadingLevel()
    {
        yield return new WaitForEndOfFrame(); 
        async = SceneManager.LoadSceneAsync ("LanteRix");
        async.allowSceneActivation = false;
        yield return async;
    }

}
