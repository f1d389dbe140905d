/*
 * Runs scheduled actions: AddTimer stores one with an absolute due time, and Update runs and
 * removes those that Time.time has reached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TimeManager : MonoBehaviour
{
    public static TimeManager instance;
    public bool isBusy = false;

    private List<(float time, Action action)> timers = new ();

    public float CurrentTime => Time.time;

    void Awake ()
    {
        instance = this;
    }

    public void AddTimer (float time, Action action)
    {
        timers.Add ((time, action));
    }

    void Update ()
    {
        // FindAll copies the due timers, so removing them mid-loop is allowed.
        foreach (var timer in timers.FindAll (t => t.time <= Time.time)) {
            timers.Remove (timer);
            timer.action ();
        }
    }
}
