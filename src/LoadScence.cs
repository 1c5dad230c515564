using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// Loads ScenceName once WaitTime seconds have passed after Start.
/// </summary>
public class LoadScence : MonoBehaviour
{
    [SerializeField]
    //时间
    private float WaitTime;
    [SerializeField]
    //场景名称
    private string ScenceName;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Load());
    }
    IEnumerator Load()
    {
        //等待 WaitTime 时间 进行过场 
        yield return new WaitForSeconds(WaitTime);
        // The name must be in the build settings or the load fails.
        SceneManager.LoadScene(ScenceName);
    }
}
