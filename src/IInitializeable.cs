/// <summary>
/// Pairs Initialize with UnInitialize for types with set-up and tear-down steps.
/// </summary>
public interface IInitializeable
{
    void Initialize();

    void UnInitialize();
}
