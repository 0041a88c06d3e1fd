// Stand-in for UnityEngine.Rect.
namespace UnityEngine
{
	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
		public bool Overlaps(Rect o) { return o.x + o.width > x && o.x < x + width && o.y + o.height > y && o.y < y + height; }
	}
}
