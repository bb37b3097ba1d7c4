/*
 * Builds a road route between two transforms and draws it on a minimap as dot and straight marks.
 * AddNavigation asks GetNearstPoint for the closest point to each end across all splines in the
 * scene. It strings together the start position, those two road points, the control points between
 * them when both lie on one spline, and the target position. It then places a dot at each point
 * and a stretched straight between each pair of neighbours, keeping the marks per route in
 * targetNavigationList. mapNavigationPathConfigure.map must be set before AddNavigation, as every
 * mark is made by it.
 */
using System.Collections.Generic;
using FluffyUnderware.Curvy;
using UnityEngine;

public enum NavigationOption
{
    Map,
}

/// <summary>Routes on the roads, drawn on a minimap as straight pieces and dots.</summary>
public class TrafficNavigation : MonoBehaviour
{
    public class MapNavigation
    {
        public List<GameObject> straightItems = new List<GameObject>();
        public List<GameObject> dotItems = new List<GameObject>();
    }

    public class TargetNavigation
    {
        public Transform from;
        public Transform to;
        public MapNavigation mapNavigation = new MapNavigation();
    }

    public class MapNavigationPathConfigure
    {
        public MiniMap map;
    }

    private static TrafficNavigation instance;
    public List<TargetNavigation> targetNavigationList = new List<TargetNavigation>();
    public MapNavigationPathConfigure mapNavigationPathConfigure = new MapNavigationPathConfigure();

    /// <summary>
    /// instance is set only here, so a TrafficNavigation placed in a scene by hand is not returned;
    /// the first call with nothing stored creates a new GameObject carrying the component.
    /// </summary>
    public static TrafficNavigation GetInstance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject("TrafficNavigation");
            instance = go.AddComponent<TrafficNavigation>();
        }
        return instance;
    }

    /// <summary>The route from, to the nearest road point, along that road, off it at the point nearest to the target.</summary>
    public void AddNavigation(Transform from, Transform to, NavigationOption option)
    {
        List<Vector3> route = new List<Vector3>();
        route.Add(from.position);
        Vector3 start, end;
        float startTF, endTF;
        CurvySplineSegment startSegment = GetNearstPoint(from.position, out start, out startTF);
        CurvySplineSegment endSegment = GetNearstPoint(to.position, out end, out endTF);
        // With no CurvySpline in the scene both segments are null and the route is only from and
        // to, drawn as one straight piece.
        if (startSegment != null && endSegment != null)
        {
            route.Add(start);
            // On different splines no control points are added, so the route runs straight from
            // start to end between the two road points.
            if (startSegment.Spline == endSegment.Spline)
            {
                List<CurvySplineSegment> points = startSegment.Spline.ControlPoints;
                int a = points.IndexOf(startSegment), b = points.IndexOf(endSegment);
                // A segment is indexed by its first control point, so this adds the points
                // crossed: a=2, b=5 adds 3, 4, 5; a=5, b=2 adds 5, 4, 3; a equal to b adds none.
                for (int i = a; i != b; i += a < b ? 1 : -1)
                {
                    route.Add(points[a < b ? i + 1 : i].transform.position);
                }
            }
            route.Add(end);
        }
        route.Add(to.position);

        TargetNavigation navigation = new TargetNavigation();
        navigation.from = from;
        navigation.to = to;
        MiniMap map = mapNavigationPathConfigure.map;
        for (int i = 0; i < route.Count; i++)
        {
            navigation.mapNavigation.dotItems.Add(map.AddMark("RouteDot", route[i]));
            if (i > 0)
            {
                GameObject straight = map.AddMark("RouteStraight", (route[i - 1] + route[i]) / 2);
                // Stretches the mark along its local x to the world length of the piece times
                // map.scale.
                straight.transform.localScale = new Vector3(Vector3.Distance(route[i - 1], route[i]) * map.scale, 1, 1);
                // Turns the piece about z to its direction in the world x-z plane; going from
                // (0,0,0) to (0,0,10) gives Atan2(10, 0) = 90 degrees.
                straight.transform.localRotation = Quaternion.Euler(0, 0, Mathf.Atan2(route[i].z - route[i - 1].z, route[i].x - route[i - 1].x) * Mathf.Rad2Deg);
                navigation.mapNavigation.straightItems.Add(straight);
            }
        }
        targetNavigationList.Add(navigation);
    }

    /// <summary>
    /// Calls FindObjectsOfType on every call and keeps the first spline with the smallest distance.
    /// tf is on the winning spline's own 0-to-1 scale. With no spline found it returns null, with
    /// point equal to position and tf 0.
    /// </summary>
    public static CurvySplineSegment GetNearstPoint(Vector3 position, out Vector3 point, out float tf)
    {
        CurvySplineSegment nearest = null;
        point = position;
        tf = 0;
        float best = float.MaxValue;
        foreach (CurvySpline spline in FindObjectsOfType<CurvySpline>())
        {
            float splineTF = spline.GetNearestPointTF(position);
            Vector3 splinePoint = spline.Interpolate(splineTF);
            float distance = Vector3.Distance(position, splinePoint);
            if (distance < best)
            {
                best = distance;
                point = splinePoint;
                tf = splineTF;
                nearest = spline.TFToSegment(splineTF);
            }
        }
        return nearest;
    }
}
