// Stand-in for the WeaponTrail renderer: keeps the trail's time and points; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class WeaponTrail : MonoBehaviour
{
    /// <summary>How many seconds a trail point lives; the trail is on while this is above 0.</summary>
    public float time;

    float targetTime;
    float timeSpeed;    // seconds of trail time changed per second
    readonly List<float> points = new List<float>();

    public bool IsTrailing { get { return time > 0; } }

    public int PointCount { get { return points.Count; } }

    /// <summary>Sets the trail time now, and the time it then moves to at the given speed.</summary>
    public void SetTime(float trailTime, float toTime, float speed)
    {
        time = trailTime;
        targetTime = toTime;
        timeSpeed = speed;
    }

    /// <summary>Moves the trail time to toTime over fadeInTime seconds.</summary>
    public void StartTrail(float toTime, float fadeInTime)
    {
        targetTime = toTime;
        timeSpeed = fadeInTime > 0 ? Math.Abs(toTime - time) / fadeInTime : float.MaxValue;
    }

    /// <summary>Adds a trail point made at the given time.</summary>
    public void Itterate(float itterateTime)
    {
        points.Add(itterateTime);
    }

    /// <summary>Moves the trail time towards its target and drops points older than it.</summary>
    public void UpdateTrail(float currentTime, float deltaTime)
    {
        float step = timeSpeed * deltaTime;
        time = Math.Abs(targetTime - time) <= step ? targetTime : time + Math.Sign(targetTime - time) * step;
        points.RemoveAll(p => p < currentTime - time);
    }

    /// <summary>Removes every point and turns the trail off.</summary>
    public void ClearTrail()
    {
        points.Clear();
        time = 0;
        targetTime = 0;
    }
}
