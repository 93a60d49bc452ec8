/// <summary>
/// Does nothing on each update; Program holds it until Main sets a real state.
/// </summary>
public sealed class DummyState : IState
{
    public void Update(float deltaTime)
    {
    }
}
