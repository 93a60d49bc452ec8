using ConsoleAdventure.Geometry;
using ConsoleAdventure.Render;

/// <summary>
/// Wireframe cube centred on the origin, so rotations spin it in place; size 6 puts corners at ±3.
/// </summary>
public class Cube
{
    public Vector3[] Vertices;
    public Vector3[] Pairs;

    public float Size;

    public Cube(float size)
    {
        Size = size;
        float half = size / 2.0f;

        Vertices = new Vector3[]
        {
            new Vector3(-half, -half, -half), // 0 : Back Bottom Left
            new Vector3( half, -half, -half), // 1 : Back Bottom Right
            new Vector3(-half,  half, -half), // 2 : Back Top Left
            new Vector3( half,  half, -half), // 3 : Back Top Right
            new Vector3(-half, -half,  half), // 4 : Front Bottom Left
            new Vector3( half, -half,  half), // 5 : Front Bottom Right
            new Vector3(-half,  half,  half), // 6 : Front Top Left
            new Vector3( half,  half,  half), // 7 : Front Top Right
        };

        // Twelve edges stored as 24 consecutive endpoints; readers step by two, so the length must
        // stay even.
        Pairs = new Vector3[]
        {
            // Back face
            Vertices[0], Vertices[1],
            Vertices[1], Vertices[3],
            Vertices[3], Vertices[2],
            Vertices[2], Vertices[0],

            // Front face
            Vertices[4], Vertices[5],
            Vertices[5], Vertices[7],
            Vertices[7], Vertices[6],
            Vertices[6], Vertices[4],

            // Connecting vertices
            Vertices[0], Vertices[4],
            Vertices[1], Vertices[5],
            Vertices[2], Vertices[6],
            Vertices[3], Vertices[7]
        };
    }
}
