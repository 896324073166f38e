/*
 * Holds the scene table read from tabtoy binary data and finds scene records by their 64-bit ID.
 * Table deserialization first collects every record into SceneConfig, then builds the ID index in
 * a second pass. Lookups use only that index, and a miss falls back to a caller-supplied default
 * or to null with a logged error.
 */
namespace DataBase
{

    using System.Collections.Generic;
    using tabtoy;
    public class DataConfig_SceneConfig
    {

        public Logger TableLogger = new Logger();

        // All records of the table

        public List<SceneConfigDefine> SceneConfig = new List<SceneConfigDefine>();
        /// <summary>
        /// Keyed by long, so callers holding an int ID are widened implicitly.
        /// </summary>
        private Dictionary < long , SceneConfigDefine > _SceneConfigByID = new Dictionary<long , SceneConfigDefine>();

        /// <summary>
        /// 获取SceneConfigDefine表ID字段为key指向的内容，读取失败将返回null
        /// </summary>
        public SceneConfigDefine GetSceneConfigByID(long ID , SceneConfigDefine def = null)
        {
            SceneConfigDefine ret;
            // Example: looking up ID 3 with no such record and no default logs "GetSceneConfigByID
            // failed, ID: 3" and returns null. With a default, the default is returned without
            // logging.
            if (_SceneConfigByID.TryGetValue(ID, out ret))
                return ret;

            if(def == null)
                TableLogger.ErrorLine("GetSceneConfigByID failed, ID: {0}", ID);
            return def;
        }
        private static DeserializeHandler<DataConfig_SceneConfig> _DataConfig_SceneConfigDeserializeHandler;
        static DeserializeHandler<DataConfig_SceneConfig> DataConfig_SceneConfigDeserializeHandler
        {
            get
            {
                if (_DataConfig_SceneConfigDeserializeHandler == null)
                {
                    _DataConfig_SceneConfigDeserializeHandler = Deserialize;
                }
                return _DataConfig_SceneConfigDeserializeHandler;
            }
        }
        public static void Deserialize(DataConfig_SceneConfig ins, DataReader reader)
        {
            int tag = -1;
            // Only the 0xa0000 tag produces a record, and ReadTag returning -1 ends the loop.
            while (-1 != (tag = reader.ReadTag()))
            {
                switch (tag)
                {
                    case 0xa0000:
                        {
                        ins.SceneConfig.Add(reader.ReadStruct(SceneConfigDefineDeserializeHandler));
                        }
                        break;
                }
            }

            // Begin init _SceneConfigByID 
            // Generate indexs
        for(int i = 0; i < ins.SceneConfig.Count; i++)
            {
                var record = ins.SceneConfig[i];
                // Duplicate IDs make Add throw ArgumentException. Scenes missing their ID tag are
                // all keyed 0, so two of them collide.
                ins._SceneConfigByID.Add(record.ID,record);

            }

        }
        private static DeserializeHandler<SceneConfigDefine> _SceneConfigDefineDeserializeHandler;
        static DeserializeHandler<SceneConfigDefine> SceneConfigDefineDeserializeHandler
        {
            get
            {
                if (_SceneConfigDefineDeserializeHandler == null)
                {
                    // Built once on first use, binding the SceneConfigDefine overload of
                    // Deserialize.
                    _SceneConfigDefineDeserializeHandler = Deserialize;
                }
                return _SceneConfigDefineDeserializeHandler;
            }
        }
        public static void Deserialize(SceneConfigDefine ins, DataReader reader)
        {
            int tag = -1;
            while (-1 != (tag = reader.ReadTag()))
            {
                switch (tag)
                {
                    // The ID is read as a 64-bit integer to match the long field and index key.
                    case 0x20000:
                        //  [ID](int64 optional)
                        {
                            ins.ID = reader.ReadInt64();
                        }
                        break;
                    case 0x60001:
                        //  [SceneName](string optional)
                        {
                            ins.SceneName = reader.ReadString();
                        }
                        break;
                }
            }
        }
    }

    // Record defines


    [System.Serializable]
    public class SceneConfigDefine
    {
        /// <summary>
        /// An absent ID stays 0, and an absent SceneName stays empty.
        /// </summary>
        public long ID;
        public string SceneName = "";



    }




}
