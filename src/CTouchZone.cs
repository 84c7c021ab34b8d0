/*
 * Pairs a screen rectangle with an integer code and reports whether a point lies strictly inside
 * it, so a point on any edge hits no zone.
 */
using UnityEngine;

public class CTouchZone {
	private Rect rectangle;
	private int id;
	
	public CTouchZone(float left, float top, float width, float height, int p_id) {
		rectangle = new Rect(left, top, width, height);
		id = p_id;
	}
	
	public Rect getRect() { 
		return rectangle; 
	}
	
	public int getId() { 
		return (id);
	}
	
	public bool isTouched(Vector2 point) {
		var isWX = point.x > rectangle.xMin && point.x < rectangle.xMax;
		var isHY = point.y > rectangle.yMin && point.y < rectangle.yMax;

		if(isWX && isHY){
			return true;
		}
		return false;
	}
}
