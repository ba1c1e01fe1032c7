/*
 * Geometry helpers: a 2D test for whether two segments cross, and a 3D routine that finds where
 * two infinite lines meet and returns the point through an out parameter.
 */
using UnityEngine;

public class Intersection {


    /// <summary>
	/// This segments p1-p2 and p3-p4 do intersect? 
	/// </summary>
    private static bool FasterLineSegmentIntersection(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4)
	{
		// Solves p1 + alpha*a = p3 - beta*b as a 2x2 system. Alpha and beta are the positions
		// along each segment, and there is a hit only when both lie in 0..1, endpoints included.
		Vector2 a = p2 - p1;
		Vector2 b = p3 - p4;
		Vector2 c = p1 - p3;
		
		float alphaNumerator = b.y*c.x - b.x*c.y;
		float alphaDenominator = a.y*b.x - a.x*b.y;
		float betaNumerator  = a.x*c.y - a.y*c.x;
		float betaDenominator  = alphaDenominator;
		
		// A zero denominator means the segments are parallel or collinear, and such segments are
		// reported as not intersecting even when they overlap.
		if (alphaDenominator == 0 || betaDenominator == 0) return false;

		// The code compares by sign instead of dividing. Alpha in 0..1 means 0<=num<=den when den
		// is positive, and den<=num<=0 when den is negative.
		if (alphaDenominator > 0)
		{
		    if (alphaNumerator < 0 || alphaNumerator > alphaDenominator) return false;
		}
		else if (alphaNumerator > 0 || alphaNumerator < alphaDenominator)
		{
		    return false;
		}
		
		if (betaDenominator > 0)
		{
		    if (betaNumerator < 0 || betaNumerator > betaDenominator) return false;
		} 
		else if (betaNumerator > 0 || betaNumerator < betaDenominator)
		{
		    return false;
		}
		
		return true;
	}

    public static bool LineLineIntersection(out Vector3 intersection, Vector3 linePoint1, Vector3 lineVec1, Vector3 linePoint2, Vector3 lineVec2)
    {
        intersection = Vector3.zero;
        Vector3 lineVec3 = linePoint2 - linePoint1;
        Vector3 crossVec1and2 = Vector3.Cross(lineVec1, lineVec2);
        Vector3 crossVec3and2 = Vector3.Cross(lineVec3, lineVec2);

        // A nonzero dot product here means the lines are skew. For a line through the origin along
        // (1,0,0) and one through (2,-1,0) along (0,1,0), planarFactor is 0, s is 2 and the point
        // is (2,0,0).
        float planarFactor = Vector3.Dot(lineVec3, crossVec1and2);

        //is coplanar
        if (Mathf.Abs(planarFactor) < 0.00001f)
        {
            float s = Vector3.Dot(crossVec3and2, crossVec1and2) / crossVec1and2.sqrMagnitude;
            // parallel lines (s is not a number) don't cross
            if (!float.IsNaN(s))
            {
                intersection = linePoint1 + (lineVec1 * s);
                return true;
            }
            else return false;
        }
        else return false;
    }
}
