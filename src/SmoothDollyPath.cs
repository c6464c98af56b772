/*
 * Gathers the child positions of wayPointGroup into points and moves marker along a smooth curve
 * through them, facing along the curve. The curve runs in straight halves at the two ends, and
 * between them it uses quadratic Béziers that join at the midpoints between points, with each
 * point as the control. OnDrawGizmos draws the raw polyline in white and the sampled curve in red.
 */
using UnityEngine;

public class SmoothDollyPath : MonoBehaviour {

	public Vector3[] points;
	
	public Transform marker;
	public Transform wayPointGroup;
	
	// Use this for initialization
	public virtual void Start () {
		
		// The array is sized to the direct children and filled in hierarchy order; the index check
		// stops writes past the end.
		points = new Vector3[wayPointGroup.GetChildCount()];
		
		int i = 0;
		foreach (Transform childPos in wayPointGroup) {
			if(i < points.Length)
			{	 
		    	points[i] = childPos.gameObject.transform.position;
		    	i++;
		    }
		}
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
        // wraps t between 0 and 1
        float t = Mathf.Repeat(Time.time, 1.0f);
        // Because t wraps from 0 to 1 each second, the marker covers the whole path once a second
        // and then jumps back to the start.
        marker.position = SmoothCurvePos(points, t);
        marker.rotation = Quaternion.LookRotation(SmoothCurveDirection(points, t));
		
	}
	
	public virtual Vector3 SmoothCurvePos(Vector3[] pts, float pm) {
	    // Each point gets an equal 1/n share of pm, so segments take equal time whatever their
	    // length. For example, with 4 points and pm 0.6, i is 2.4, piece is 2 and progress is 0.4.
	    float i = pm * pts.Length;
	    //in a given segment... i think
	    int piece = Mathf.Clamp(Mathf.FloorToInt( i ), 0, pts.Length - 1);
	    // A pm of 1 gives i equal to n, which is clamped to the last piece with progress 1 and
	    // lands exactly on the final point.
	    float CurveProgress = i - piece;
	    Vector3 start;
	    Vector3 end;
	    Vector3 control;
	    Vector3 outVal;
	    if(piece == 0){//first segment
	        start = pts[0] ;
	        end = (pts[1] + pts[0]) * 0.5f;
	        outVal = Vector3.Lerp(start, end, CurveProgress);
	    } else if(piece == pts.Length -1){//last segment
	        int h = pts.Length-1;
	        start = (pts[h-1] + pts[h]) * 0.5f;
	        end = pts[h];
	        outVal = Vector3.Lerp(start, end, CurveProgress);
	    } else {//anywhere mid-line
	        // Neighbouring segments share these midpoints, so the curve stays continuous, and at
	        // least two points are needed for pts[1] to exist.
	        start = (pts[piece-1] + pts[piece]) * 0.5f; //midpoint between control pts
	        end = (pts[piece + 1] + pts[piece]) * 0.5f; //midpoint between other control pts
	        control = pts[piece];//start control pt
	        outVal = BezInterp(start, end, control, CurveProgress);
	    }
	    return outVal;
	}
	
	public virtual Vector3 SmoothCurveDirection(Vector3[] pts, float pm) {
	    float i = pm * pts.Length;
	    //in a given segment... i think
	    int piece = Mathf.Clamp(Mathf.FloorToInt( i ), 0, pts.Length - 1);
	    float CurveProgress = i - piece;
	    Vector3 start;
	    Vector3 end;
	    Vector3 control;
	    Vector3 outVal;
	    if(piece == 0){//first segment
	        start = pts[0] ;
	        end = (pts[1] + pts[0]) * 0.5f;
	        outVal = end - start;
	    } else if(piece == pts.Length -1){//last segment
	        int h = pts.Length-1;
	        start = (pts[h-1] + pts[h]) * 0.5f;
	        end = pts[h];
	        outVal = end - start;
	    } else {//anywhere mid-line
	        start = (pts[piece-1] + pts[piece]) * 0.5f; //midpoint between control pts
	        end = (pts[piece + 1] + pts[piece]) * 0.5f; //midpoint between other control pts
	        control = pts[piece];//start control pt
	        outVal = BezDirection(start, end, control, CurveProgress);
	    }
	    return outVal;
	}
	
	public virtual Vector3 BezInterp(Vector3 st, Vector3 en, Vector3 ctrl, float t) {
	    float nmt = 1-t;
	    return nmt * nmt * st + 2 * nmt * t * ctrl + t * t * en;
	}
	
	public virtual Vector3 BezDirection(Vector3 st, Vector3 en, Vector3 ctrl, float t) {
	    // This is the expanded Bézier derivative, 2(1-t)(ctrl-st) + 2t(en-ctrl). It is not
	    // normalized; LookRotation uses only its direction.
	    return (2 * st - 4 * ctrl + 2 * en) * t + 2 * ctrl - 2 * st;
	}
	
	public virtual void OnDrawGizmos() {
	    if(points.Length < 2) return;
//pts
	    Vector3 outVal = points[0];
	    Vector3 next;
	    Gizmos.color = Color.white;
	    for(int i = 1; i < points.Length; i++){
	        next = points[i];
	        Gizmos.DrawLine(outVal, next);
	        outVal = next;
	    }
//interp pts
	    float prec = 30;
	    Gizmos.color = Color.red;
	    outVal = points[0];
	    // Takes 31 samples, from j 0 to 30, so the red curve includes both ends.
	    for(int j = 0; j <= prec; j++){
	        float ip = j/prec;
	        next = SmoothCurvePos(points, ip);
	        Gizmos.DrawLine (outVal, next);
	        outVal = next;
	    }
	}
}
