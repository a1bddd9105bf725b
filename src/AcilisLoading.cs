/*
 * Starts loading the scene at build index 1 in the background and keeps a coroutine waiting, frame
 * by frame, until the load reports done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AcilisLoading : MonoBehaviour
{
	// Use this for initialization
	void Start () {
        AsyncOperation async = Application.LoadLevelAsync(1);
        StartCoroutine(LoadingLevel(async));


    }
    IEnumerator LoadingLevel(AsyncOperation async)
    {
        while (!async.isDone)
        {
            yield return null;
        }
    }
}
