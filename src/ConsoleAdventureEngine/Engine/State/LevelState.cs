/*
 * Runs one frame of the 3D level. The pressed key moves or turns the camera. Then each cube
 * placement is shifted by the camera position and rotated against the camera's yaw. Its edges are
 * drawn with '*', shaded by depth over 0 to 20, and written to the console.
 */
using System;
using ConsoleAdventure.Geometry;
using ConsoleAdventure.Input;
using ConsoleAdventure.Render;

public class LevelState : IState
{
    const float StepSize = 0.5f;
    const float TurnDegrees = 5f;

    readonly Renderer _renderer;
    readonly Cube _cube = new Cube(2f);

    // the level: where its cubes stand
    readonly Vector3[] _cubePositions =
    {
        new Vector3(-3f, 0f, 6f),
        new Vector3( 3f, 0f, 6f),
        new Vector3(-3f, 0f, 12f),
        new Vector3( 3f, 0f, 12f),
        new Vector3( 0f, 0f, 18f),
        new Vector3(-6f, 0f, 18f),
        new Vector3( 6f, 0f, 18f),
    };

    Vector3 _cameraPosition;
    float _cameraYaw;

    public LevelState(Renderer renderer)
    {
        _renderer = renderer;
    }

    public void Update(float deltaTime)
    {
        HandleMovement();

        _renderer.ClearBuffer();

        // Rotating by minus the yaw turns the world opposite to the camera, so yawing right moves
        // the picture left.
        Matrix4x4 view = Matrix4x4.RotationY(-_cameraYaw);

        foreach (Vector3 position in _cubePositions)
        {
            // Subtracting the camera position puts the camera at the origin, as DrawLine3D
            // expects.
            Matrix4x4 translation = Matrix4x4.Translation(position.X - _cameraPosition.X, position.Y - _cameraPosition.Y, position.Z - _cameraPosition.Z);
            Matrix4x4 mat = translation * view;

            // Pairs holds edge ends two by two, so i and i + 1 form one edge.
            for (int i = 0; i < _cube.Pairs.Length; i += 2)
            {
                Vector4 p1 = mat * _cube.Pairs[i];
                Vector4 p2 = mat * _cube.Pairs[i + 1];

                _renderer.DrawLine3D((Vector3)p1, (Vector3)p2, '*', 255);
            }
        }

        _renderer.PostProcess('*', 0, 20, "@O*o+-: ");
        _renderer.Draw();
    }

    void HandleMovement()
    {
        // Yaw is stored in degrees. Forward is (sin, cos), so yaw 0 walks along +Z and yaw 90
        // walks along +X.
        float yaw = _cameraYaw * MathF.PI / 180f;

        switch (Input.Key)
        {
            case ConsoleKey.UpArrow:
                _cameraPosition.X += MathF.Sin(yaw) * StepSize;
                _cameraPosition.Z += MathF.Cos(yaw) * StepSize;
                break;
            case ConsoleKey.DownArrow:
                _cameraPosition.X -= MathF.Sin(yaw) * StepSize;
                _cameraPosition.Z -= MathF.Cos(yaw) * StepSize;
                break;
            case ConsoleKey.LeftArrow:
                _cameraYaw -= TurnDegrees;
                break;
            case ConsoleKey.RightArrow:
                _cameraYaw += TurnDegrees;
                break;
        }
    }
}
