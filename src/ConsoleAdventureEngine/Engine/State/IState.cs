/// <summary>
/// One game screen, advanced by one call per frame with the elapsed time.
/// </summary>
public interface IState
{
    void Update(float deltaTime);
}
