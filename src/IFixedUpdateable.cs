/// <summary>
/// Marks a type that exposes a parameterless FixedUpdate method.
/// </summary>
public interface IFixedUpdateable
{
    void FixedUpdate();
}
