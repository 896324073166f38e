/// <summary>
/// Marks a type that exposes a parameterless Update method.
/// </summary>
public interface IUpdateable
{
    void Update();
}
