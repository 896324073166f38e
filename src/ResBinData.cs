/*
 * Loads game configuration tables from binary files on demand. Each getter deserializes its table
 * on first use, caches it, and then answers lookups by id. The bytes come from the resource
 * manager under YJCS/TabtoyDataBaseBin with the bytes extension. They are wrapped in a DataReader
 * and must pass its header check before deserializing. Initialize loads only the audio data right
 * away; the other tables wait for their first query.
 */
using System;
using System.IO;
using UnityEngine;
using DataBase;
using tabtoy;

public class ResBinData
{

    private AudioData _audioData;
    private DataConfig_YJCS_UIPath _uiPath;
    private DataConfig_YJCS_ResConfig _resConfig;
    private DataConfig_YJCS_PlayerCharacter _playerCharacter;
    private DataConfig_PlayerAutoName _playerAutoName;
    /// <summary>
    /// 资源相关文件数据初始化
    /// </summary>
    public void Initialize()
    {
        GetAudioData();
    }

    public void UnInitialize()
    {

    }

    /// <summary>
    /// 音效相关
    /// </summary>
    public AudioData GetAudioData()
    {
        if (_audioData == null)
        {
            var data = new AudioData();
            data.Initialize();
            _audioData = data;
        }

        return _audioData;
    }


    public YJCS_UIPathDefine GetUiPathById(int id)
    {
        if (_uiPath == null)
        {
            _uiPath = new DataConfig_YJCS_UIPath();
            // The cache field is set before Deserialize runs, so later calls skip loading even if
            // this first deserialize stopped partway.
            DataConfig_YJCS_UIPath.Deserialize(_uiPath, GetDataReader("DataConfig_YJCS_UIPath"));
        }


        return _uiPath.GetUIPathByID(id);
    }
    public YJCS_ResConfigDefine GetResConfigById(int id)
    {
        if (_resConfig == null)
        {
            _resConfig = new DataConfig_YJCS_ResConfig();
            DataConfig_YJCS_ResConfig.Deserialize(_resConfig, GetDataReader("DataConfig_YJCS_ResConfig"));
        }


        return _resConfig.GetResConfigByID(id);
    }

    public YJCS_PlayerCharacterDefine GetPlayerCharacterDefineById(int id)
    {
        if (_playerCharacter == null)
        {
            _playerCharacter = new DataConfig_YJCS_PlayerCharacter();
            DataConfig_YJCS_PlayerCharacter.Deserialize(_playerCharacter, GetDataReader("DataConfig_YJCS_PlayerCharacter"));
        }

        return _playerCharacter.GetPlayerCharacterByID(id);
    }

    public PlayerAutoNameDefine GetPlayerAutoNameById(int id)
    {
        if (_playerAutoName == null)
        {
            _playerAutoName = new DataConfig_PlayerAutoName();
            DataConfig_PlayerAutoName.Deserialize(_playerAutoName, GetDataReader("DataConfig_PlayerAutoName"));
        }

        return _playerAutoName.GetPlayerAutoNameByID(id);
    }

    #region Private Methods

    /// <summary>
    /// Builds a reader over an in-memory stream of the file's bytes. When the header check fails it
    /// logs and returns null, and the getters pass that value to Deserialize unchanged.
    /// </summary>
    DataReader GetDataReader(string dataConfigName)
    {
        var stream = new MemoryStream(GetDataStream(dataConfigName));
        stream.Position = 0;
        var reader = new DataReader(stream);
        if (reader.ReadHeader())
        {
            return reader;
        }
        Console.WriteLine("combine file crack!");
        return null;
    }

    byte[] GetDataStream(string fileName)
    {
        // Every table name is resolved through ReadFromResources. For example,
        // "DataConfig_YJCS_UIPath" becomes the path YJCS/TabtoyDataBaseBin/DataConfig_YJCS_UIPath.
        return ReadFromResources(fileName);
    }

    byte[] ReadFromResources(string fileName)
    {
        return GameKernel.GetResourceMgr().LoadConfigFile("YJCS/TabtoyDataBaseBin/" + fileName, "bytes");
    }

    #endregion

}
