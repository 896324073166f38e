/// <summary>
/// Marker of every act interface (initialize, execute, fixed, late, trigger, uninitialize).
/// </summary>
public interface IAct
{
}
