/*
 * A three-float point; the explicit cast from Vector4 drops W.
 */
namespace ConsoleAdventure.Geometry;

public struct Vector3
{
    public float X;
    public float Y;
    public float Z;

    public Vector3(float x, float y, float z)
    {
        X = x;
        Y = y;
        Z = z;
    }

    public static explicit operator Vector3(Vector4 v)
    {
        return new Vector3(v.X, v.Y, v.Z);
    }
}
