// Stands in for Unity's engine (UnityEngine): Rect and RectOffset.
namespace UnityEngine
{
	public struct Rect
	{
		/// <summary>
		/// Public fields here; Unity's Rect exposes these as properties.
		/// </summary>
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public class RectOffset
	{
		public int left, right, top, bottom;
		public RectOffset() { }
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
	}
}
