/*
 * Holds plain 2D value types: a line through two points, and an axis-aligned box stored as center
 * and size.
 */
using UnityEngine;

public struct Line2D{
	public Vector2 Point1;
	public Vector2 Point2;
	public Line2D(Vector2 p1, Vector2 p2){
		Point1 = p1;
		Point2 = p2;
	}
}


public struct Bounds2D{
	public Vector2 size;
	public Vector2 center;

	public Bounds2D(Vector2 center, Vector2 size){
		this.size = size;
		this.center = center;
	}

	/// <summary>
	/// Each edge is the center plus or minus half the size. For example, center (0,0) and size
	/// (4,2) give Left -2, Right 2, Top 1 and Down -1.
	/// </summary>
	public float Left{
		get{
			return center.x - (size.x / 2f);
		}
	}

	public float Right{
		get{
			return center.x + (size.x / 2f);
		}
	}
	public float Top{
		get{
			return center.y + (size.y / 2f);
		}
	}

	
	public float Down{
		get{
			return center.y - (size.y / 2f);
		}
	}
}
