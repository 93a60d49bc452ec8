/*
 * Builds 4x4 float transforms for row vectors: a point is multiplied on the left and translation
 * sits in row 3. The factory methods start from the identity the constructor makes and set only
 * the cells they need, and operator * chains the results. In a * b, a acts first and b second.
 */
using System;
using ConsoleAdventure.Geometry;

public struct Matrix4x4
{
    public readonly float[,] M;

    /// <summary>
    /// Pi / 180, turning the degree angles the factories take into radians for Math.Sin, Math.Cos
    /// and Math.Tan.
    /// </summary>
    private const float DegToRad = 0.017453292f;

    public static readonly Matrix4x4 Identity = new Matrix4x4();

    public Matrix4x4()
    {
        M = new float[4, 4];
        M[0, 0] = 1.0f;
        M[1, 1] = 1.0f;
        M[2, 2] = 1.0f;
        M[3, 3] = 1.0f;
    }

    // Rotation m1 * m2 (yes, you have to do it "backwards")
    public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
    {
        var result = new Matrix4x4();
        for (int column = 0; column < 4; column++)
        {
            for (int row = 0; row < 4; row++)
            {
                // Each result cell reads only a and b, so writing into the separate result matrix
                // never disturbs the inputs.
                result.M[row, column] = a.M[row, 0] * b.M[0, column] + a.M[row, 1] * b.M[1, column] + a.M[row, 2] * b.M[2, column] + a.M[row, 3] * b.M[3, column];
            }
        }
        return result;
    }

    // Vector * matrix
    public static Vector4 operator *(Matrix4x4 m, Vector3 v)
    {
        // The w of v is taken as 1, so row 3 adds translation, and W gets whatever column 3 gives,
        // which is the input z after Projection.
        return new Vector4()
        {
            X = v.X * m.M[0, 0] + v.Y * m.M[1, 0] + v.Z * m.M[2, 0] + m.M[3, 0],
            Y = v.X * m.M[0, 1] + v.Y * m.M[1, 1] + v.Z * m.M[2, 1] + m.M[3, 1],
            Z = v.X * m.M[0, 2] + v.Y * m.M[1, 2] + v.Z * m.M[2, 2] + m.M[3, 2],
            W = v.X * m.M[0, 3] + v.Y * m.M[1, 3] + v.Z * m.M[2, 3] + m.M[3, 3]
        };
    }

    public static Matrix4x4 Euler(Vector3 eulerAngles)
    {
        var rx = RotationX(eulerAngles.X);
        var ry = RotationY(eulerAngles.Y);
        var rz = RotationZ(eulerAngles.Z);

        // With row vectors the Z rotation is applied first, then X, then Y.
        return rz * rx * ry; // Order makes sense!
    }
    public static Matrix4x4 Euler(float x, float y, float z)
    {
        var rx = RotationX(x);
        var ry = RotationY(y);
        var rz = RotationZ(z);

        return rz * rx * ry; // Order makes sense!
    }

    public static Matrix4x4 RotationX(float angle)
    {
        var m = new Matrix4x4();

        float a = angle * DegToRad;
        float cosAngle = (float)Math.Cos(a);
        float sinAngle = (float)Math.Sin(a);

        m.M[0, 0] = 1.0f;
        // Example: angle 90 gives cos 0 and sin 1, so the point (0, 1, 0) becomes (0, 0, 1).
        m.M[1, 1] = cosAngle;
        m.M[1, 2] = sinAngle;
        m.M[2, 1] = -sinAngle;
        m.M[2, 2] = cosAngle;
        m.M[3, 3] = 1.0f;

        return m;
    }

    public static Matrix4x4 RotationY(float angle)
    {
        var m = new Matrix4x4();

        float a = angle * DegToRad;
        float cosAngle = (float)Math.Cos(a);
        float sinAngle = (float)Math.Sin(a);

        m.M[0, 0] = cosAngle;
        m.M[0, 2] = -sinAngle;
        m.M[1, 1] = 1.0f;
        m.M[2, 0] = sinAngle;
        m.M[2, 2] = cosAngle;
        m.M[3, 3] = 1.0f;

        return m;
    }

    public static Matrix4x4 RotationZ(float angle)
    {
        var m = new Matrix4x4();

        float a = angle * DegToRad;
        float cosAngle = (float)Math.Cos(a);
        float sinAngle = (float)Math.Sin(a);

        m.M[0, 0] = cosAngle;
        m.M[0, 1] = sinAngle;
        m.M[1, 0] = -sinAngle;
        m.M[1, 1] = cosAngle;
        m.M[2, 2] = 1.0f;
        m.M[3, 3] = 1.0f;

        return m;
    }

    public static Matrix4x4 Translation(Vector3 translate)
    {
        var mat = new Matrix4x4();

        // The implicit w = 1 of a point multiplies row 3, so these cells shift the point.
        mat.M[3, 0] = translate.X;
        mat.M[3, 1] = translate.Y;
        mat.M[3, 2] = translate.Z;
        mat.M[3, 3] = 1.0f;

        return mat;
    }

    public static Matrix4x4 Translation(float x, float y, float z)
    {
        var mat = new Matrix4x4();

        mat.M[3, 0] = x;
        mat.M[3, 1] = y;
        mat.M[3, 2] = z;
        mat.M[3, 3] = 1.0f;

        return mat;
    }

    public static Matrix4x4 Projection(float fovDegrees, float aspectRatio, float near, float far)
    {
        var matrix = new Matrix4x4();

        // This is the reciprocal of tan(half the field of view). With 90 degrees, tan 45 = 1, so y
        // is not scaled and x is scaled only by aspectRatio.
        float fovRad = 1.0f / (float)Math.Tan(fovDegrees * 0.5f * DegToRad);
        matrix.M[0, 0] = aspectRatio * fovRad;
        matrix.M[1, 1] = fovRad;
        // After dividing by W (the input z), z = near maps to 0 and z = far maps to
        // far*(far-near)/(far-near)/far = 1.
        matrix.M[2, 2] = far / (far - near);
        // Copies the input z into W, and clearing M[3,3] below keeps the implicit 1 out of W.
        matrix.M[2, 3] = 1.0f;
        matrix.M[3, 2] = (-far * near) / (far - near);
        matrix.M[3, 3] = 0.0f;

        return matrix;
    }
}
