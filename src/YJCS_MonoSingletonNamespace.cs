// The namespace that `using YJCS_MonoSingleton;` names; the class YJCS_MonoSingleton<T> is global.
namespace YJCS_MonoSingleton
{
}
