/*
 * Draws a wireframe cube of size 6 spinning about X at 20 degrees per second and about Y at 90,
 * placed 10 units ahead on z.
 */
using System;
using ConsoleAdventure.Geometry;
using ConsoleAdventure.Render;


public class IntroState : IState
{
    readonly Renderer _renderer;
    Cube _cube;
    Vector3 _eulerRotation;

    public IntroState(Renderer renderer)
    {
        _renderer = renderer;
        _cube = new Cube(6f);
        Console.CursorVisible = false;
    }

    public void Update(float deltaTime)
    {
        _eulerRotation.X += 20f * deltaTime;
        _eulerRotation.Y += 90f * deltaTime;

        _renderer.ClearBuffer();

        Matrix4x4 rotation = Matrix4x4.Euler(_eulerRotation);
        Matrix4x4 translation = Matrix4x4.Translation(0, 0, 10f);
        // Rotation comes first, then translation, so the cube spins about its own centre before it
        // is moved away.
        Matrix4x4 mat = rotation * translation;

        // Pairs holds edge endpoints two by two, so i and i + 1 form one edge.
        for (int i = 0; i < _cube.Pairs.Length; i += 2)
        {
            Vector4 p1 = mat * _cube.Pairs[i];
            Vector4 p2 = mat * _cube.Pairs[i + 1];

            _renderer.DrawLine3D((Vector3)p1, (Vector3)p2, '*', 255);
        }

        _renderer.PostProcess('*', 0, 20, "@O*o+-: ");
        _renderer.Draw();
    }
}
