/*
 * Checks Matrix4x4 by the Vector4 it produces from a Vector3, compared to four decimal places.
 */
using ConsoleAdventure.Geometry;
using Xunit;

public class Matrix4x4Tests
{
    static void AssertPoint(float x, float y, float z, float w, Vector4 p)
    {
        Assert.Equal(x, p.X, 4);
        Assert.Equal(y, p.Y, 4);
        Assert.Equal(z, p.Z, 4);
        Assert.Equal(w, p.W, 4);
    }

    [Fact]
    public void RotationsTranslationAndTheirProductsMovePoints()
    {
        // Z, then X, then Y
        AssertPoint(1, 0, 0, 1, Matrix4x4.Euler(new Vector3(90, 90, 0)) * new Vector3(0, 1, 0));
        // Euler(0, 0, 90) turns the x axis onto the y axis. Translating (1, 1, 1) by (1, 2, 3)
        // gives (2, 3, 4).
        AssertPoint(0, 1, 0, 1, Matrix4x4.Euler(0, 0, 90) * new Vector3(1, 0, 0));
        AssertPoint(2, 3, 4, 1, Matrix4x4.Translation(1, 2, 3) * new Vector3(1, 1, 1));

        // the left matrix acts first
        AssertPoint(0, 0, -1, 1, Matrix4x4.Translation(new Vector3(1, 0, 0)) * Matrix4x4.RotationY(90) * new Vector3(0, 0, 0));
    }

    [Fact]
    public void ProjectionMapsNearToZeroAndFarToOneDepth()
    {
        Matrix4x4 projection = Matrix4x4.Projection(90, 0.5f, 1, 10);

        // x is halved by aspect 0.5 and y is kept. View z 1 gives depth 0 over W 1, and z 10 gives
        // 10 over W 10, which is depth 1.
        AssertPoint(1, 2, 0, 1, projection * new Vector3(2, 2, 1));
        AssertPoint(1, 2, 10, 10, projection * new Vector3(2, 2, 10));
    }
}
