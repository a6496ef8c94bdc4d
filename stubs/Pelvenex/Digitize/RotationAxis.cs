// Part of the replacement of the Pelvenex library, written from the bench's calls.
using Pelvenex.Math;

namespace Pelvenex.Digitize
{
    /// <summary>
    /// An axis through Point along Direction, read from JSON such as
    /// {"Point": {"X": 0, "Y": 0, "Z": 0}, "Direction": {"X": 0, "Y": 0, "Z": 1}}.
    /// </summary>
    public class RotationAxis
    {
        public Vector3d Point { get; set; }
        public Vector3d Direction { get; set; }

        /// <summary>
        /// The rotation by angleDegrees about this axis.
        /// </summary>
        public Matrix44d GetTransform(double angleDegrees)
        {
            return Matrix44d.Translate(Point)
                * Matrix44d.Rotation(Direction.Normalized(), angleDegrees * System.Math.PI / 180)
                * Matrix44d.Translate(Point * -1);
        }

        public override string ToString()
        {
            return "RotationAxis: point " + Point.ToString() + ", direction " + Direction.ToString();
        }
    }
}
