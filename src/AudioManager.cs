/*
 * Plays sound effects and background music through one lazily created shared instance. Each sound
 * id gets its own AudioSource component on a persistent "AudioManager" GameObject the first time
 * it is played or added, and that source is kept in either the SE or the BGM dictionary. Both
 * volumes are stored, so sources added later start at the current level, and setting a volume also
 * updates every existing source. One BGM id is tracked as current, and starting a different one
 * stops it first.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager
{
    //! インスタンス取得
    public static AudioManager Instance
    {
        get
        {
            if( null == mInstance )
            {
                mInstance = new AudioManager();
            }
            return mInstance;
        }
    }

    // SE設定
    public void AddSe( SoundId.ID id )
    {
        // 存在しない時だけ追加する
        if( !mSeDictionary.ContainsKey( id ) )
        {
            // Each new id adds a separate AudioSource to the holder object, with its clip loaded
            // from the Resources path that SoundId gives.
            AudioSource aSource = mAudioManager.AddComponent<AudioSource>();
            AudioClip clip = Resources.Load( SoundId.GetResourcePath( id ) ) as AudioClip;
            aSource.clip = clip;
            // New sources start at the stored volume, so an earlier SetSeVolume call still applies
            // to them.
            aSource.volume = mSeVolume;
            mSeDictionary.Add( id, aSource );
        }
    }

    // BGM設定
    public void AddBgm( SoundId.ID id )
    {
        // 存在しない時だけ追加する
        if( !mBgmDictionary.ContainsKey( id ) )
        {
            AudioSource aSource = mAudioManager.AddComponent<AudioSource>();
            AudioClip clip = Resources.Load( SoundId.GetResourcePath( id ) ) as AudioClip;
            aSource.clip = clip;
            aSource.volume = mBgmVolume;
            mBgmDictionary.Add( id, aSource );
        }
    }

    // 再生
    public void PlayOneShotSe( SoundId.ID id )
    {
        // 不正な値は弾く
        if( id == SoundId.ID.SE_ZERO ) { return; }

        // 音量が0の場合スルーする
        if( mSeVolume <= 0f ) { return; }
        
        if( mSeDictionary.ContainsKey( id ) )
        {
            AudioSource aSource = mSeDictionary[id];
            // PlayOneShot lets the same effect overlap itself instead of restarting it.
            aSource.PlayOneShot( aSource.clip );
        }
        else
        {
            // The source is created on first play, so AddSe does not need to be called in advance.
            AddSe(id);
            AudioSource aSource = mSeDictionary[id];
            aSource.PlayOneShot( aSource.clip );
        }
    }

    // 再生
    public void PlayBgm()
    {
        // Replays the last id passed to PlayBgm(id); before any such call the id is NUM and
        // nothing happens.
        if( mPrevBGM != SoundId.ID.NUM )
        {
            PlayBgm( mPrevBGM );
        }
    }
    public void PlayBgm( SoundId.ID id, bool loopFlg = true )
    {
        // 同じだったら戻る
        if( mCurrentBGM == id ) { return; }

        // 前の曲を控える
        mPrevBGM = id; 
        
        // 前の曲を停止させる
        StopBgm( mCurrentBGM );

        if( mBgmDictionary.ContainsKey( id ) )
        {
            AudioSource bgmSource = mBgmDictionary[id];
            // Looping is set on every play, so a track played once does not keep an earlier loop
            // setting.
            bgmSource.loop = loopFlg;
            bgmSource.Play();
        }
        else
        {
            AddBgm( id );
            AudioSource bgmSource = mBgmDictionary[id];
            bgmSource.loop = loopFlg;
            bgmSource.Play();
        }

        mCurrentBGM = id;
    }

    // 停止
    public void StopSe( SoundId.ID id )
    {
        if( mSeDictionary.ContainsKey( id ) )
        {
            AudioSource aSource = mSeDictionary[id];
            aSource.Stop();
        }
    }
    public void StopBgm()
    {
        StopBgm( mCurrentBGM );
        // Clearing the current id lets a later PlayBgm with the same id play again.
        mCurrentBGM = SoundId.ID.NUM;
    }
    public void StopBgm( SoundId.ID id )
    {
        // An id that has no source yet is ignored.
        if( mBgmDictionary.ContainsKey( id ) )
        {
            AudioSource aSource = mBgmDictionary[id];
            aSource.Stop();
        }
    }

    // ボリューム調整
    public void SetSeVolume( float volume )
    {
        // Stored here for sources added later.
        mSeVolume = volume;

        // 全てのSEのボリュームを上書きしていく
        foreach( KeyValuePair<SoundId.ID, AudioSource> pair in mSeDictionary )
        {
            pair.Value.volume= volume;
        }
    }
    public void SetBgmVolume( float volume )
    {
        mBgmVolume = volume;

        // 全てのBGMのボリュームを上書きしていく
        foreach( KeyValuePair<SoundId.ID, AudioSource> pair in mBgmDictionary )
        {
            pair.Value.volume = volume;
        }
    }

    public AudioManager()
    {
        if(!GameObject.Find("AudioManager"))
        {
            // AudioManager用のオブジェクト作成
            mAudioManager = new GameObject();
            mAudioManager.name = "AudioManager";

            // AudioManagerオブジェクトはシーン遷移時に破棄しないようにする
            Object.DontDestroyOnLoad(mAudioManager);
        }
    }

    // インスタンス
    private static AudioManager mInstance;
    // SE辞書
    private Dictionary<SoundId.ID, AudioSource> mSeDictionary = new Dictionary<SoundId.ID, AudioSource>();
    // BGM辞書
    private Dictionary<SoundId.ID, AudioSource> mBgmDictionary = new Dictionary<SoundId.ID, AudioSource>();
    // AudioManager用のオブジェクト
    private GameObject mAudioManager;

    private float mSeVolume = 0.5f;
    private float mBgmVolume = 0.5f;
    private SoundId.ID mCurrentBGM = SoundId.ID.NUM;
    private SoundId.ID mPrevBGM = SoundId.ID.NUM;
}
