/*
 * Holds the resource table read from tabtoy binary data and maps 64-bit IDs to resource paths.
 * Table deserialization gathers every record through the cached record handler, then builds the ID
 * index once the tag stream ends. GetResConfigByID reads only that index and reports misses
 * through TableLogger unless a default was passed.
 */
namespace DataBase
{

    using System.Collections.Generic;
    using tabtoy;
    public class DataConfig_YJCS_ResConfig
    {

        public Logger TableLogger = new Logger();

        // All records of the table

        public List<YJCS_ResConfigDefine> ResConfig = new List<YJCS_ResConfigDefine>();
        /// <summary>
        /// Indexes the same record objects that ResConfig holds, so a change to a record is seen
        /// through both.
        /// </summary>
        private Dictionary < long , YJCS_ResConfigDefine > _ResConfigByID = new Dictionary<long , YJCS_ResConfigDefine>();

        /// <summary>
        /// 获取ResConfigDefine表ID字段为key指向的内容，读取失败将返回null
        /// </summary>
        public YJCS_ResConfigDefine GetResConfigByID(long ID , YJCS_ResConfigDefine def = null)
        {
            YJCS_ResConfigDefine ret;
            // Example: asking for ID 10 with no such resource and no default logs
            // "GetResConfigByID failed, ID: 10" and returns null. With a default, the default
            // comes back silently.
            if (_ResConfigByID.TryGetValue(ID, out ret))
                return ret;

            if(def == null)
                TableLogger.ErrorLine("GetResConfigByID failed, ID: {0}", ID);
            return def;
        }
        private static DeserializeHandler<DataConfig_YJCS_ResConfig> _DataConfig_YJCS_ResConfigDeserializeHandler;
        static DeserializeHandler<DataConfig_YJCS_ResConfig> DataConfig_YJCS_ResConfigDeserializeHandler
        {
            get
            {
                if (_DataConfig_YJCS_ResConfigDeserializeHandler == null)
                {
                    _DataConfig_YJCS_ResConfigDeserializeHandler = Deserialize;
                }
                return _DataConfig_YJCS_ResConfigDeserializeHandler;
            }
        }
        public static void Deserialize(DataConfig_YJCS_ResConfig ins, DataReader reader)
        {
            int tag = -1;
            // Loops until ReadTag returns -1, and only the 0xa0000 tag yields a record.
            while (-1 != (tag = reader.ReadTag()))
            {
                switch (tag)
                {
                    case 0xa0000:
                        {
                        ins.ResConfig.Add(reader.ReadStruct(ResConfigDefineDeserializeHandler));
                        }
                        break;
                }
            }

            // Begin init _ResConfigByID 
            // Generate indexs
        for(int i = 0; i < ins.ResConfig.Count; i++)
            {
                var record = ins.ResConfig[i];
                // Two resources with the same ID make Add throw ArgumentException, as do two
                // resources that both lack an ID and so default to 0.
                ins._ResConfigByID.Add(record.ID,record);

            }

        }
        private static DeserializeHandler<YJCS_ResConfigDefine> _ResConfigDefineDeserializeHandler;
        static DeserializeHandler<YJCS_ResConfigDefine> ResConfigDefineDeserializeHandler
        {
            get
            {
                if (_ResConfigDefineDeserializeHandler == null)
                {
                    // Resolves to the YJCS_ResConfigDefine overload through the delegate's
                    // parameter type, and is cached after the first use.
                    _ResConfigDefineDeserializeHandler = Deserialize;
                }
                return _ResConfigDefineDeserializeHandler;
            }
        }
        public static void Deserialize(YJCS_ResConfigDefine ins, DataReader reader)
        {
            int tag = -1;
            while (-1 != (tag = reader.ReadTag()))
            {
                switch (tag)
                {
                    case 0x20000:
                        //  [ID](int64 optional)
                        {
                            // The ID is read as a 64-bit integer to match the long index key.
                            ins.ID = reader.ReadInt64();
                        }
                        break;
                    case 0x60001:
                        //  [Path](string optional)
                        {
                            ins.Path = reader.ReadString();
                        }
                        break;
                }
            }
        }
    }

    // Record defines


    [System.Serializable]
    public class YJCS_ResConfigDefine
    {
        public long ID;
        /// <summary>
        /// An absent Path tag leaves this empty string.
        /// </summary>
        public string Path = "";



    }




}
