/*
 * On start, schedules the scene's ADmobTst to request a banner after 0.1 seconds and show it after
 * 1 second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaitController : MonoBehaviour
{
    void Awake()
    {
    }

    void Start()
    {
        Wait(.1f, FindObjectOfType<ADmobTst>().RequestBanner);
        Wait(1f, FindObjectOfType<ADmobTst>().ShowBanner);
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Runs the action once, after waitDelay seconds of scaled time, using a coroutine on this
    /// object.
    /// </summary>
    public void Wait(float waitDelay, System.Action action)
    {
        StartCoroutine(_waitCoroutine(waitDelay, action));
    }
    public IEnumerator _waitCoroutine(float waitDelay, System.Action action)
    {
        yield return new WaitForSeconds(waitDelay);
        action();
    }

}
