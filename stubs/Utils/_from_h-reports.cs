// Plain stand-in for the framework's utility types (DevExpress.Utils), written from the library's calls; added by h-reports for the owner to fold in.
using System.Drawing;

namespace DevExpress.Utils {
	public struct PointFloat {
		public PointFloat(PointF point) : this(point.X, point.Y) { }
		public PointFloat(float x, float y) { X = x; Y = y; }
		public float X { get; set; }
		public float Y { get; set; }
		public PointF ToPointF() { return new PointF(X, Y); }
		public override string ToString() { return X + ", " + Y; }
	}
}
