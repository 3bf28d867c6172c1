/*
 * Static vector helpers for a quadratic Bezier point and for points along the line from start
 * toward end.
 */
using DG.Tweening;
using UnityEngine;
public static class MyTools 
{
    public static Vector3 GetBezierPoint(float t, Vector3 start, Vector3 center, Vector3 end)
    {
        // At t 0 this gives start and at t 1 it gives end; t 0.5 weights start, center and end by
        // 0.25, 0.5 and 0.25.
        return (1 - t) * (1 - t) * start + 2 * t * (1 - t) * center + t * t * end;
    }

    public static Vector3 GetBetweenPoint(Vector3 start, Vector3 end, float percent = 0.5f)
    {
        var dir = (end - start).normalized;
        var distance = Vector3.Distance(start, end);
        return dir * (distance * percent) + start;
    }

    public static Vector3 GetBetweenPointDistance(Vector3 start, Vector3 end, float distance)
    {
        // Distance is not clamped to the segment, so it can overshoot end. If start equals end,
        // the zero direction returns start.
        var dir = (end - start).normalized;
        return dir * distance + start;
    }
}
