/*
 * A four-float point whose W the renderer divides by.
 */
namespace ConsoleAdventure.Geometry;

public struct Vector4
{
    public float X;
    public float Y;
    public float Z;
    public float W;
}
