/*
 * Initialize only runs the private LoadAllBanks, whose body is empty.
 */
namespace SybeVan.Client
{
    /// <summary>
    /// 音频数据
    /// </summary>
    public class AudioData
    {
        private void LoadAllBanks()
        {
        }

        public void Initialize()
        {
            LoadAllBanks();
        }
    }
}
