// Stand-in for Curvy (FluffyUnderware.Curvy), the spline asset: a spline is the polyline through its
// control points (its child objects, each a CurvySplineSegment); TF runs from 0 to 1 along it, a segment
// taking an equal share. Only what the road navigation calls. Not Curvy's code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public class CurvySplineSegment : MonoBehaviour
    {
        public CurvySpline Spline { get { return transform.parent == null ? null : transform.parent.GetComponent<CurvySpline>(); } }
    }

    public class CurvySpline : MonoBehaviour
    {
        public List<CurvySplineSegment> ControlPoints
        {
            get { return transform.children.Select(c => c.GetComponent<CurvySplineSegment>()).Where(s => s != null).ToList(); }
        }

        int Segments { get { return Mathf.Max(1, ControlPoints.Count - 1); } }

        int SegmentIndex(float tf, out float local)
        {
            float f = Mathf.Clamp01(tf) * Segments;
            int index = System.Math.Min(Mathf.FloorToInt(f), Segments - 1);
            local = f - index;
            return index;
        }

        /// <summary>
        /// Curvy interpolates along the spline's curve type, whereas this stub lerps straight
        /// between neighbouring control points, so positions and nearest points here lie on chords
        /// rather than on a curve.
        /// </summary>
        public Vector3 Interpolate(float tf)
        {
            List<CurvySplineSegment> points = ControlPoints;
            int i = SegmentIndex(tf, out float local);
            return points.Count < 2 ? points[0].transform.position : Vector3.Lerp(points[i].transform.position, points[i + 1].transform.position, local);
        }

        public Vector3 GetTangent(float tf)
        {
            List<CurvySplineSegment> points = ControlPoints;
            int i = SegmentIndex(tf, out float local);
            return points.Count < 2 ? Vector3.forward : (points[i + 1].transform.position - points[i].transform.position).normalized;
        }

        public CurvySplineSegment TFToSegment(float tf)
        {
            return ControlPoints[SegmentIndex(tf, out float local)];
        }

        public float GetNearestPointTF(Vector3 position)
        {
            List<CurvySplineSegment> points = ControlPoints;
            float best = 0, bestDistance = float.MaxValue;
            for (int i = 0; i + 1 < points.Count; i++)
            {
                Vector3 a = points[i].transform.position, b = points[i + 1].transform.position;
                float length = (b - a).magnitude;
                float local = length < 1e-5f ? 0 : Mathf.Clamp01(Vector3.Dot(position - a, b - a) / (length * length));
                float distance = Vector3.Distance(position, Vector3.Lerp(a, b, local));
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    best = (i + local) / Segments;
                }
            }
            return best;
        }
    }
}
