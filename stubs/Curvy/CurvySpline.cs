// Stand-in for Curvy (FluffyUnderware.Curvy), written from its callers: a spline through its children's control points, Linear or Catmull-Rom, measured along the curve.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// This stub knows only Linear and Catmull-Rom, while Curvy also offers TCB and Bezier
    /// interpolation.
    /// </summary>
    public enum CurvyInterpolation { Linear, CatmullRom }

    public enum CurvyClamping { Clamp, Loop, PingPong }

    public class CurvySplineSegment : MonoBehaviour
    {
        public float Distance { get; internal set; }
    }

    public class CurvySpline : MonoBehaviour
    {
        const int Samples = 32;
        public CurvyInterpolation Interpolation = CurvyInterpolation.CatmullRom;
        readonly List<CurvySplineSegment> points = new List<CurvySplineSegment>();
        float[] distances;

        public int ControlPointCount { get { Prepare(); return points.Count; } }

        public List<CurvySplineSegment> Segments { get { Prepare(); return points.GetRange(0, SegmentCount); } }

        public float Length { get { Prepare(); return distances[distances.Length - 1]; } }

        int SegmentCount { get { return Math.Max(points.Count - 1, 0); } }

        void Prepare()
        {
            if (distances == null)
            {
                Refresh();
            }
        }

        public void Refresh()
        {
            points.Clear();
            for (int i = 0; i < transform.childCount; i++)
            {
                CurvySplineSegment point = transform.GetChild(i).GetComponent<CurvySplineSegment>();
                if (point != null)
                {
                    points.Add(point);
                }
            }
            int count = SegmentCount * Samples;
            distances = new float[count + 1];
            for (int i = 1; i <= count; i++)
            {
                distances[i] = distances[i - 1] + (Evaluate((float)i / count, false) - Evaluate((float)(i - 1) / count, false)).magnitude;
            }
            for (int s = 0; s < SegmentCount; s++)
            {
                points[s].Distance = distances[s * Samples];
            }
        }

        public Vector3 Interpolate(float tf) { Prepare(); return Evaluate(Parameter(tf), false); }

        public Vector3 GetTangent(float tf) { Prepare(); return Evaluate(Parameter(tf), true).normalized; }

        Vector3 Point(int index) { return points[Math.Max(0, Math.Min(index, points.Count - 1))].transform.localPosition; }

        Vector3 Evaluate(float t, bool tangent)
        {
            if (SegmentCount == 0)
            {
                return points.Count == 0 || tangent ? Vector3.zero : Point(0);
            }
            float f = Mathf.Clamp01(t) * SegmentCount;
            int s = Math.Min((int)f, SegmentCount - 1);
            float u = f - s;
            Vector3 p0 = Point(s - 1), p1 = Point(s), p2 = Point(s + 1), p3 = Point(s + 2);
            Vector3 a = p1, b = p2 - p1, c = Vector3.zero, d = Vector3.zero;
            if (Interpolation == CurvyInterpolation.CatmullRom)
            {
                b = (p2 - p0) * 0.5f;
                c = (p0 * 2 - p1 * 5 + p2 * 4 - p3) * 0.5f;
                d = (p1 * 3 - p0 - p2 * 3 + p3) * 0.5f;
            }
            return tangent ? b + c * (2 * u) + d * (3 * u * u) : a + b * u + c * (u * u) + d * (u * u * u);
        }

        float Parameter(float tf)
        {
            float distance = TFToDistance(tf);
            if (distance <= 0)
            {
                return 0;
            }
            if (distance >= Length)
            {
                return 1;
            }
            int i = Array.BinarySearch(distances, distance);
            i = i >= 0 ? i : ~i - 1;
            return (i + (distance - distances[i]) / (distances[i + 1] - distances[i])) / (distances.Length - 1);
        }

        /// <summary>
        /// Here TF is a plain fraction of arc length, so TFToDistance and DistanceToTF are linear;
        /// in Curvy, TF is not proportional to distance.
        /// </summary>
        public float TFToDistance(float tf) { return Mathf.Clamp01(tf) * Length; }

        public float DistanceToTF(float distance) { return Length > 0 ? Mathf.Clamp01(distance / Length) : 0; }
    }
}
