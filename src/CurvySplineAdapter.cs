/*
 * Thin calls into a Curvy spline: the point at curve parameter tf in local or world space, the
 * tangent there, and a rebuild.
 */
using FluffyUnderware.Curvy;
using UnityEngine;

public static class CurvySplineAdapter
{
    public static Vector3 LocalPosition(CurvySpline spline, float tf)
    {
        return spline.Interpolate(tf);
    }

    public static Vector3 WorldPosition(CurvySpline spline, float tf)
    {
        // Interpolate yields a spline-local point, and TransformPoint carries it through the
        // spline's transform into world space.
        return spline.transform.TransformPoint(spline.Interpolate(tf));
    }

    public static Vector3 TfToForward(CurvySpline spline, float tf)
    {
        return spline.GetTangent(tf);
    }

    public static void ForceRefresh(CurvySpline spline)
    {
        spline.Refresh();
    }
}
