using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// Loading screen: starts loading scene 1 in the background as soon as this object starts.
/// </summary>
public class AsynchLoading : MonoBehaviour
{
    // Start is called before the first frame update
    IEnumerator Start()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(1);
        yield return async;
    }
   
}
