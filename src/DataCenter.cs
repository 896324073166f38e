/*
 * Holds the player's saved settings: music and effect volumes, the selected skin and its level,
 * and player data that includes the name. Initialize fetches user info first. StartLoadConfigData
 * then reads each object from PlayerPrefsExtend under its type name, creating and saving defaults
 * when nothing is stored. Every Save method changes one field in memory and writes the whole
 * object back under the same key, so these methods need the loading step to have run.
 * Configuration tables are reached through a single, lazily created ResBinData.
 */
using YJCS_MonoSingleton;
using UnityEngine;
using ixletix;
using welvabex;

public class DataCenter : IInitializeable
{
    #region 数据相关

    private ResBinData _resBinData;

    ///自定义配置数据
    private YJCS_MusicData _musicData;
    
    /// <summary>
    /// 角色皮肤
    /// </summary>
    private YJCS_SkinData _skinData;
    
    private UserInfo _userInfo;

    private YJCS_PlayerData _playerData;

    public YJCS_PlayerData PlayerData
    {
        get { return _playerData; }
    }
    
    public void SavePlayerIsPingLunData(bool isPingLun)
    {
        _playerData.isPingLunEnd = isPingLun;
        // The key is the type name, here "YJCS_PlayerData", which matches the key
        // StartLoadConfigData reads back.
        PlayerPrefsExtend.Save(nameof(YJCS_PlayerData), _playerData);
    }
   
    public void SavePlayerNameData(string name)
    {
        _playerData.userName = name;
        PlayerPrefsExtend.Save(nameof(YJCS_PlayerData), _playerData);
    }

    public YJCS_MusicData MusicData
    {
        get { return _musicData; }
    }

    public YJCS_SkinData SkinData
    {
        get { return _skinData; }
    }

    public void SaveCurSelectSkin(int id)
    {
        _skinData.CurSkinId = id;
        PlayerPrefsExtend.Save(nameof(YJCS_SkinData), _skinData);
        
    }

    public void SaveSkinLevel(int value)
    {
        _skinData.Skin_Level = value;
        PlayerPrefsExtend.Save(nameof(YJCS_SkinData), _skinData);
    }

    public void SaveMusic(float value)
    {
        _musicData.BG_Volume = value;
        PlayerPrefsExtend.Save(nameof(YJCS_MusicData), _musicData);
    }

    public void SaveSfx(float value)
    {
        _musicData.Sfx_Volume = value;
        PlayerPrefsExtend.Save(nameof(YJCS_MusicData), _musicData);
    }
    #endregion
    
    public void Initialize()
    {
        // User info must be fetched before loading, because a player record that was never saved
        // takes its default name from it.
        _userInfo = GameRank.getSelfInfo("yjcc");
        StartLoadConfigData();
    }
    
    public void StartLoadConfigData()
    {
        _musicData = PlayerPrefsExtend.GetValue<YJCS_MusicData>(nameof(YJCS_MusicData));
        if (_musicData == null)
        {
            _musicData = new YJCS_MusicData();
            // Both volumes default to 1 on a first run, or after the saved data has been cleared.
            _musicData.BG_Volume = 1;
            _musicData.Sfx_Volume = 1;
            
            PlayerPrefsExtend.Save(nameof(YJCS_MusicData), _musicData);
        }
        _skinData = PlayerPrefsExtend.GetValue<YJCS_SkinData>(nameof(YJCS_SkinData));
        if (_skinData == null)
        {
            _skinData = new YJCS_SkinData();
            _skinData.CurSkinId = 2001;
            PlayerPrefsExtend.Save(nameof(YJCS_SkinData), _skinData);
        }
        
        _playerData = PlayerPrefsExtend.GetValue<YJCS_PlayerData>(nameof(YJCS_PlayerData));
        if (_playerData == null)
        {
            // With no user name available, the fallback is the prefix 玩家 plus Random.Range(1000,
            // 9999). That integer overload excludes the upper bound, so the number runs from 1000
            // to 9998, giving a name such as 玩家4821.
            var name =  _userInfo.userName != null
                ? _userInfo.userName
                : "玩家" + UnityEngine.Random.Range(1000, 9999);
            
            _playerData = new YJCS_PlayerData();
            _playerData.userName = name;
            PlayerPrefsExtend.Save(nameof(YJCS_PlayerData), _playerData);
        }
    }

    public void UnInitialize()
    {

    }

    #region 读取配表
    /// <summary>
    /// Created once and reused afterwards; its Initialize loads the audio data straight away.
    /// </summary>
    public ResBinData GetResBinData()
    {
        if (_resBinData != null)
        {
            return _resBinData;
        }

        var resBinData = new ResBinData();
        resBinData.Initialize();

        _resBinData = resBinData;

        return _resBinData;
    }
    #endregion
}
