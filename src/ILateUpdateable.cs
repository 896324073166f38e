/// <summary>
/// Marks a type that exposes a parameterless LateUpdate method.
/// </summary>
public interface ILateUpdateable
{
    void LateUpdate();
}
