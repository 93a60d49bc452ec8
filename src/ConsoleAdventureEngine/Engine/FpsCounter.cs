public class FpsCounter
{
    int _frames;
    float _elapsed;

    // frames counted over the last whole second
    public int Value { get; private set; }

    public void Update(float deltaTime)
    {
        _frames++;
        _elapsed += deltaTime;

        if (_elapsed < 1f) return;

        Value = _frames;
        _frames = 0;
        // Subtracting rather than zeroing carries the overshoot into the next second.
        _elapsed -= 1f;
    }
}
