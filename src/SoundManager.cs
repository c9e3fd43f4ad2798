/*
 * Manages all game audio through one lazily created shared instance. OnLoad first finds nine
 * AudioSources in the scene by GameObject name, then loads every clip from Resources. After that,
 * each Play method puts one clip on a fixed source and starts it. Sources are split by channel so
 * that sounds on different channels can overlap, while a new sound on a channel replaces the one
 * before it. OnLoad must run before any play, mute or stop call other than GameSoundStop, because
 * until then the source and clip fields are null.
 */
using UnityEngine;

public class SoundManager
{
    private clipType _clipType;

    // Audio Source
    public AudioSource Game_BackGround_AudioSource;
    /// <summary>
    /// Carries the looping background and dance music and the one-shot win and lose sounds, so
    /// starting any of them cuts off the one playing.
    /// </summary>
    public AudioSource Game_Scene_AudioSource;
    /// <summary>
    /// Shared by the maze enter, respawn and the player's own block crash sounds, and volume set
    /// here by BlockCrashSoundPlay carries over to the other two.
    /// </summary>
    public AudioSource Game_Effect_AudioSource;
    public AudioSource Game_Magic_AudioSource;
    public AudioSource Game_PickObjecct_AudioSource;

    // 그 외 대기팀
    public AudioSource Game_Effect_Other_AudioSource;
    /// <summary>
    /// The Other sources take the same sounds when isMine is false, so the other side's pickups,
    /// crashes and magic never cut off the player's own.
    /// </summary>
    public AudioSource Game_Magic_Other_AudioSource;
    public AudioSource Game_PickObject_Other_AudioSource;

    // ================= UI =====================
    public AudioSource UI_AudioSource;


    // =========== spin 전용 ui audio ===========
    public AudioSource UI_Spin_AudioSource;


    // Audio Clip
    AudioClip dance;
    AudioClip main;
    AudioClip click;
    AudioClip gameBackSound;
    AudioClip mazeEnter;
    AudioClip pickedCoin;
    AudioClip pickedGem;
    AudioClip blockCrash;
    AudioClip magicUse;
    AudioClip spin;
    AudioClip spinEnd;
    AudioClip spinEndEffect;
    AudioClip achievementAlert;
    AudioClip matchSpin;
    AudioClip matchGold;
    AudioClip gameClearGoldnGem;
    AudioClip readySound;
    AudioClip goSound;
    AudioClip winSound;
    AudioClip loseSound;
    AudioClip respawnSound;

    /// <summary>
    /// Null until the instance property is first read.
    /// </summary>
    private static SoundManager s_instance = null;

    // 생성자
    public static SoundManager instance
    {
        get
        {
            // The first read creates the instance and runs init; every later read returns that
            // same object.
            if ( s_instance == null )
            {
                s_instance = new SoundManager();
                s_instance.init();
            }
            return s_instance;
        }
    }

    private void init()
    {        
    }

    public void OnLoad()
    {
        // 게임 사운드
        {
            // GameObject.Find returns null when no active object has that exact name, and
            // GetComponent on null throws, so every one of these objects must exist and be active
            // in the scene when OnLoad runs.
            Game_Effect_AudioSource = GameObject.Find("Game_Effect_AudioSource").GetComponent<AudioSource>();
            Game_Scene_AudioSource = GameObject.Find("Game_Scene_AudioSource").GetComponent<AudioSource>();
            Game_Magic_AudioSource = GameObject.Find("Game_Magic_AudioSource").GetComponent<AudioSource>();
            Game_PickObjecct_AudioSource = GameObject.Find("Game_PickObjecct_AudioSource").GetComponent<AudioSource>();

            Game_Effect_Other_AudioSource = GameObject.Find("Game_Effect_Other_AudioSource").GetComponent<AudioSource>();
            Game_Magic_Other_AudioSource = GameObject.Find("Game_Magic_Other_AudioSource").GetComponent<AudioSource>();
            Game_PickObject_Other_AudioSource = GameObject.Find("Game_PickObject_Other_AudioSource").GetComponent<AudioSource>();
        }

        {
            // The UI sources are looked up as "UI_Audio" and "UI_Spin_Audio", names that differ
            // from the fields they fill.
            UI_AudioSource = GameObject.Find("UI_Audio").GetComponent<AudioSource>();
            UI_Spin_AudioSource = GameObject.Find("UI_Spin_Audio").GetComponent<AudioSource>();
        }

        // Clips load only after the sources are found, and OnLoadSoundClip is private, so this
        // call is the only way the clip fields get set.
        OnLoadSoundClip();
    }

    void OnLoadSoundClip()
    {
		// Paths are relative to a Resources folder, and "as AudioClip" leaves the field null
		// instead of throwing when the asset is missing or is not an AudioClip.
		dance = Resources.Load("Sound/maze_dance") as AudioClip;
        click = Resources.Load("Sound/click") as AudioClip;
        mazeEnter = Resources.Load("Sound/mazeEnter") as AudioClip;
        pickedCoin = Resources.Load("Sound/pickedCoin") as AudioClip;
        pickedGem = Resources.Load("Sound/pickedGem") as AudioClip;
        gameBackSound = Resources.Load("Sound/maze_background") as AudioClip;
        blockCrash = Resources.Load("Sound/block_crash") as AudioClip;
        magicUse = Resources.Load("Sound/magic") as AudioClip;
        spin = Resources.Load("Sound/spin") as AudioClip;
        spinEnd = Resources.Load("Sound/spin_end") as AudioClip;
		spinEndEffect = Resources.Load ("Sound/spin_end_effect") as AudioClip;
        achievementAlert = Resources.Load("Sound/achievement") as AudioClip;
        matchSpin = Resources.Load("Sound/matching") as AudioClip;
        matchGold = Resources.Load("Sound/coinsdrop") as AudioClip;
        gameClearGoldnGem = Resources.Load("Sound/coins") as AudioClip;

        readySound = Resources.Load("Sound/ready") as AudioClip;
        goSound = Resources.Load("Sound/goNew") as AudioClip;

        winSound = Resources.Load("Sound/win_sound") as AudioClip;
        loseSound = Resources.Load("Sound/lose_sound") as AudioClip;
        respawnSound = Resources.Load("Sound/respawn") as AudioClip;

    }

    /// <summary>
    /// Loops the maze background on the scene source, with the same clip and settings as
    /// InGameBackSound.
    /// </summary>
    public void MainSoundPlay()
    {
        Game_Scene_AudioSource.clip = gameBackSound;
        Game_Scene_AudioSource.loop = true;
        Game_Scene_AudioSource.Play();
    }

    public void DanceSoundPlay()
    {
        Game_Scene_AudioSource.clip = dance;
        Game_Scene_AudioSource.loop = true;
        Game_Scene_AudioSource.Play();
    }

    /// <summary>
    /// Sets neither loop nor volume, so it keeps whatever the Effect source last had; for example,
    /// after BlockCrashSoundPlay(0.3f, true) this plays at 0.3.
    /// </summary>
    public void MazeEnterSoundPlay()
    {
        Game_Effect_AudioSource.clip = mazeEnter;
        Game_Effect_AudioSource.Play();
    }

    public void ReSpwanSoundPlay()
    {
        Game_Effect_AudioSource.clip = respawnSound;
        Game_Effect_AudioSource.Play();
    }

    /// <summary>
    /// isMine picks the channel and vol goes straight to that source's volume, where it stays for
    /// later sounds. For example, (0.5f, false) plays the coin at 0.5 on the other side's pickup
    /// source and leaves the player's source untouched. Coins and gems share each pickup source, so
    /// a gem right after a coin on the same side cuts the coin off.
    /// </summary>
    public void PickedCoinSoundPlay(float vol, bool isMine )
    {
        if( isMine )
        {
            Game_PickObjecct_AudioSource.clip = pickedCoin;
            Game_PickObjecct_AudioSource.volume = vol;
            Game_PickObjecct_AudioSource.Play();
        }
        else
        {
            Game_PickObject_Other_AudioSource.clip = pickedCoin;
            Game_PickObject_Other_AudioSource.volume = vol;
            Game_PickObject_Other_AudioSource.Play(); 
        }
    }

    public void PickedGemSoundPlay( float vol, bool isMine )
    {
        if( isMine )
        {
            Game_PickObjecct_AudioSource.clip = pickedGem;
            Game_PickObjecct_AudioSource.volume = vol;
            Game_PickObjecct_AudioSource.Play();
        }
        else
        {
            Game_PickObject_Other_AudioSource.clip = pickedGem;
            Game_PickObject_Other_AudioSource.volume = vol;
            Game_PickObject_Other_AudioSource.Play();
            
        }
    }

    /// <summary>
    /// The player's crash uses the general Effect source rather than a dedicated one, so it
    /// interrupts a maze enter or respawn sound still playing there.
    /// </summary>
    public void BlockCrashSoundPlay(float vol, bool isMine)
    {
        if( isMine )
        {
            Game_Effect_AudioSource.clip = blockCrash;
            Game_Effect_AudioSource.volume = vol;
            Game_Effect_AudioSource.Play();
        }
        else
        {
            Game_Effect_Other_AudioSource.clip = blockCrash;
            Game_Effect_Other_AudioSource.volume = vol;
            Game_Effect_Other_AudioSource.Play(); 
        }
        
    }

    /// <summary>
    /// The UI source is shared by ready, go, click, spin end effect, reward alert, match and game
    /// clear sounds. Each sets loop explicitly, because MatchSpinSoundPlay and
    /// GameClearGoldnGemSoundPlay leave it true.
    /// </summary>
    public void ReadySound()
    {
        UI_AudioSource.clip = readySound;
        UI_AudioSource.loop = false;
        UI_AudioSource.Play();
    }

    public void GoSound()
    {
        UI_AudioSource.clip = goSound;
        UI_AudioSource.loop = false;
        UI_AudioSource.Play();
    }

    public void ClickSoundPlay()
    {
        UI_AudioSource.clip = click;
        UI_AudioSource.loop = false;
        UI_AudioSource.Play();
    }

    /// <summary>
    /// Spin loops on its own source so UI sounds on UI_AudioSource do not stop it; SpinEndSoundPlay
    /// on the same source replaces the loop with a single end sound.
    /// </summary>
    public void SpinSoundPlay()
    {
        UI_Spin_AudioSource.clip = spin;
        UI_Spin_AudioSource.loop = true;
        UI_Spin_AudioSource.Play();
    }

    public void SpinEndSoundPlay()
    {
        UI_Spin_AudioSource.clip = spinEnd;
        UI_Spin_AudioSource.loop = false;
        UI_Spin_AudioSource.Play();
    }

    public void SpinEndEffectSoundPlay()
    {
        UI_AudioSource.clip = spinEndEffect;
        UI_AudioSource.loop = false;
        UI_AudioSource.Play();
    }

    public void RewardAlertSoundPlay ()
    {
        UI_AudioSource.clip = achievementAlert;
        UI_AudioSource.loop = false;
        UI_AudioSource.Play();
    }

    /// <summary>
    /// Keeps looping until UISoundStop or another UI sound replaces the clip.
    /// </summary>
    public void MatchSpinSoundPlay ()
    {
        UI_AudioSource.clip = matchSpin;
        UI_AudioSource.loop = true;
        UI_AudioSource.Play();        
    }

    public void MatchGoldSoundPlay()
    {
        UI_AudioSource.clip = matchGold;
        UI_AudioSource.loop = false;
        UI_AudioSource.Play();
    }

    /// <summary>
    /// Also loops, so it needs UISoundStop or another UI clip to end.
    /// </summary>
    public void GameClearGoldnGemSoundPlay()
    {
        UI_AudioSource.clip = gameClearGoldnGem;
        UI_AudioSource.loop = true;
        UI_AudioSource.Play();        
    }
    
    /// <summary>
    /// Clears loop before stopping, and stops only the general UI source; a spin loop on
    /// UI_Spin_AudioSource keeps playing.
    /// </summary>
    public void UISoundStop()
    {
        UI_AudioSource.loop = false;
        UI_AudioSource.Stop();
    }

    public void SheildDestroySoundPlay ()
    {
    }

    /// <summary>
    /// Magic gets its own pair of sources, so it never interrupts effects or pickups.
    /// </summary>
    public void MagicUseSoundPlay(float vol, bool isMine)
    {
        if( isMine )
        {
            Game_Magic_AudioSource.clip = magicUse;
            Game_Magic_AudioSource.volume = vol;
            Game_Magic_AudioSource.Play();
        }
        else
        {
            Game_Magic_Other_AudioSource.clip = magicUse;
            Game_Magic_Other_AudioSource.volume = vol;
            Game_Magic_Other_AudioSource.Play();
        }
    }

    public void InGameBackSound()
    {
        Game_Scene_AudioSource.clip = gameBackSound;
        Game_Scene_AudioSource.loop = true;
        Game_Scene_AudioSource.Play();
    }

    /// <summary>
    /// The null check lets this run before OnLoad without throwing.
    /// </summary>
    public void GameSoundStop()
    {
        if( Game_Scene_AudioSource != null )
            Game_Scene_AudioSource.Stop();       
    }

    /// <summary>
    /// true unmutes and false mutes all nine sources. Mute only silences output, so clips keep
    /// playing and resume audibly once unmuted.
    /// </summary>
    public void SetWholeSound( bool tf )
    {
        Game_Scene_AudioSource.mute = !tf;
        Game_Effect_AudioSource.mute = !tf;
        Game_Magic_AudioSource.mute = !tf;
        Game_PickObjecct_AudioSource.mute = !tf;

        Game_Effect_Other_AudioSource.mute = !tf;
        Game_Magic_Other_AudioSource.mute = !tf;
        Game_PickObject_Other_AudioSource.mute = !tf;

        UI_AudioSource.mute = !tf;
        UI_Spin_AudioSource.mute = !tf;
    }

    /// <summary>
    /// Win and lose take the scene source with loop off, so they stop the background music and play
    /// once.
    /// </summary>
    public void GameWinSoundPlay()
    {
        Game_Scene_AudioSource.clip = winSound;
        Game_Scene_AudioSource.loop = false;
        Game_Scene_AudioSource.Play();
    }

    public void GameLoseSoundPlay()
    {
        Game_Scene_AudioSource.clip = loseSound;
        Game_Scene_AudioSource.loop = false;
        Game_Scene_AudioSource.Play();
    }


}
