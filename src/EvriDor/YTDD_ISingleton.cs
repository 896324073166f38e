/*
 * Declares one hook, OnSingletonInit, for singleton types to implement.
 */
namespace EvriDor
{
    public interface YTDD_ISingleton
    {
        void OnSingletonInit();
    }
}
