/*
 * Holds the automatic player name table read from tabtoy binary data and maps 64-bit IDs to the
 * names given to AI players. Table deserialization gathers every record through the cached record
 * handler, then builds the ID index once the tag stream ends. GetPlayerAutoNameByID reads only that
 * index and reports misses through TableLogger unless a default was passed.
 */
namespace DataBase
{

    using System.Collections.Generic;
    using tabtoy;
    public class DataConfig_PlayerAutoName
    {

        public Logger TableLogger = new Logger();

        // All records of the table

        public List<PlayerAutoNameDefine> PlayerAutoName = new List<PlayerAutoNameDefine>();
        /// <summary>
        /// Indexes the same record objects that PlayerAutoName holds, and is filled only after the
        /// whole table is read.
        /// </summary>
        private Dictionary < long , PlayerAutoNameDefine > _PlayerAutoNameByID = new Dictionary<long , PlayerAutoNameDefine>();

        /// <summary>
        /// 获取PlayerAutoNameDefine表ID字段为key指向的内容，读取失败将返回null
        /// </summary>
        public PlayerAutoNameDefine GetPlayerAutoNameByID(long ID , PlayerAutoNameDefine def = null)
        {
            PlayerAutoNameDefine ret;
            // Example: asking for ID 5 with no such name and no default logs
            // "GetPlayerAutoNameByID failed, ID: 5" and returns null. With a default, the default
            // comes back silently.
            if (_PlayerAutoNameByID.TryGetValue(ID, out ret))
                return ret;

            if(def == null)
                TableLogger.ErrorLine("GetPlayerAutoNameByID failed, ID: {0}", ID);
            return def;
        }
        private static DeserializeHandler<DataConfig_PlayerAutoName> _DataConfig_PlayerAutoNameDeserializeHandler;
        static DeserializeHandler<DataConfig_PlayerAutoName> DataConfig_PlayerAutoNameDeserializeHandler
        {
            get
            {
                if (_DataConfig_PlayerAutoNameDeserializeHandler == null)
                {
                    _DataConfig_PlayerAutoNameDeserializeHandler = Deserialize;
                }
                return _DataConfig_PlayerAutoNameDeserializeHandler;
            }
        }
        public static void Deserialize(DataConfig_PlayerAutoName ins, DataReader reader)
        {
            int tag = -1;
            // Loops until ReadTag returns -1, and only the 0xa0000 tag yields a record.
            while (-1 != (tag = reader.ReadTag()))
            {
                switch (tag)
                {
                    case 0xa0000:
                        {
                        ins.PlayerAutoName.Add(reader.ReadStruct(PlayerAutoNameDefineDeserializeHandler));
                        }
                        break;
                }
            }

            // Begin init _PlayerAutoNameByID 
            // Generate indexs
        for(int i = 0; i < ins.PlayerAutoName.Count; i++)
            {
                var record = ins.PlayerAutoName[i];
                // Two names with the same ID make Add throw ArgumentException, as do two names
                // that both lack an ID and so default to 0.
                ins._PlayerAutoNameByID.Add(record.ID,record);

            }

        }
        private static DeserializeHandler<PlayerAutoNameDefine> _PlayerAutoNameDefineDeserializeHandler;
        static DeserializeHandler<PlayerAutoNameDefine> PlayerAutoNameDefineDeserializeHandler
        {
            get
            {
                if (_PlayerAutoNameDefineDeserializeHandler == null)
                {
                    // Resolves to the PlayerAutoNameDefine overload through the delegate's
                    // parameter type, and is cached after the first use.
                    _PlayerAutoNameDefineDeserializeHandler = Deserialize;
                }
                return _PlayerAutoNameDefineDeserializeHandler;
            }
        }
        public static void Deserialize(PlayerAutoNameDefine ins, DataReader reader)
        {
            int tag = -1;
            while (-1 != (tag = reader.ReadTag()))
            {
                switch (tag)
                {
                    case 0x20000:
                        //  [ID](int64 optional)
                        {
                            ins.ID = reader.ReadInt64();
                        }
                        break;
                    case 0x60001:
                        //  [Name](string optional)
                        {
                            ins.Name = reader.ReadString();
                        }
                        break;
                }
            }
        }
    }

    // Record defines


    [System.Serializable]
    public class PlayerAutoNameDefine
    {
        public long ID;
        /// <summary>
        /// An absent Name tag leaves this empty string.
        /// </summary>
        public string Name = "";



    }




}
