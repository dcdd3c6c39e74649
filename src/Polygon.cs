/*
 * Even-odd point-in-polygon test: each edge crossing a horizontal line through the point, to the
 * left of the point, toggles the result.
 */
using UnityEngine;

public class Polygon
{
	private readonly Vector2[] _vertices;
	
	public Polygon(Vector2[] vertices)
	{
		_vertices = vertices;
	}
	
	public bool Contains(Vector2 point)
	{
		int j = _vertices.Length - 1;
		bool inside = false;
		for (int i = 0; i < _vertices.Length; j = i++)
		{
			// The half-open comparison on y counts a shared vertex only once.
			if (((_vertices[i].y < point.y && _vertices[j].y >= point.y) ||
			   (_vertices[j].y < point.y && _vertices[i].y >= point.y)) &&
			    (_vertices[i].x + (point.y - _vertices[i].y) / (_vertices[j].y - _vertices[i].y) * (_vertices[j].x - _vertices[i].x) < point.x))
			{
				inside = !inside;
			}
		}
		return inside;
	}
}
