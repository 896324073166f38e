// Namespaces that the usings of the game files name and that hold nothing the files use.
global using HuHaiRaft;
global using SybeVan.Client;
global using Rect = UnityEngine.Rect;

namespace TorroRio.Data { internal static class NamespaceMarker { } }
namespace ixletix { internal static class NamespaceMarker { } }
namespace Script { internal static class NamespaceMarker { } }
namespace GamePlay.NPC { internal static class NamespaceMarker { } }
namespace Entitas { internal static class NamespaceMarker { } }

namespace JALROZO_DataModule
{
    /// <summary>
    /// The music settings under their old name; the game keeps them in YJCS_MusicData.
    /// </summary>
    public class JALROZO_MusicData
    {
    }
}

namespace DATA { internal static class NamespaceMarker { } }
namespace EvriDor.Net { internal static class NamespaceMarker { } }
namespace EvriDor.DB { internal static class NamespaceMarker { } }
namespace EvriDor.Utils { internal static class NamespaceMarker { } }
namespace EvriDor.Sources { internal static class NamespaceMarker { } }
namespace Tweens { internal static class NamespaceMarker { } }
