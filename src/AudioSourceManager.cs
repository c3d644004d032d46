/*
 * Plays background music on this GameObject's AudioSource and plays short victory or defeat clips
 * on a second AudioSource that Start adds. Other code asks for a music change by setting the
 * static type and isChange. The next Update applies that choice once and clears the flag. PlayOne
 * pauses the music for the length of a clip, and CheckOne, which runs every Update, counts that
 * time down, resumes the music and invokes any queued callback.
 */
using UnityEngine;


public class AudioSourceManager : MonoBehaviour
{
    public AudioSource musicPlayer;
    public AudioSource oneMusicPlayer;
    private AudioClip music;
    /// <summary>
    /// Selects the track that Update loads when isChange is set; 0 and any value without its own
    /// case fall through to the default, BackMusic2.
    /// </summary>
    public static int type = 0;
    /// <summary>
    /// Update reads and clears this once per frame, so if type is set several times before one
    /// Update, only the last value takes effect.
    /// </summary>
    public static bool isChange = false;
    public static AudioSourceManager Instance = null;
    public enum DefaultType { GameStart = 0 } // values of type: GameStart plays the lobby music
    System.Action action;
    private bool isPlayingOne = false;
    /// <summary>
    /// Seconds left before the paused music resumes, set from the clip length in PlayOne.
    /// </summary>
    private float clipTime = 0;
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        musicPlayer = this.gameObject.GetComponent<AudioSource>();
        UpdateMusicSetting("BackMusic2", true, 0.8f);
        oneMusicPlayer = this.gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// 更改背景音乐
    /// </summary>
    public void UpdateMusicSetting(string whantMusic,bool isloop,float value)
    {
        music = Resources.Load(whantMusic) as AudioClip;
        musicPlayer.clip = music;
        musicPlayer.loop = isloop;
        musicPlayer.volume=value;
        musicPlayer.Play();
    }

    // Update is called once per frame
    void Update()
    {
        if (isChange)
        {
            switch (type)
            {
                case 1:
                    UpdateMusicSetting("BackMusic1", true, 1f);
                    break;
                case 2:
                    UpdateMusicSetting(string.Empty, false ,0f);
                    break;
                case 3:
                    UpdateMusicSetting("successMusci4", false, 0.8f);
                    break;
                case 4:
                    UpdateMusicSetting("FailMusic2", false, 0.8f);
                    break;
                case 5://收获音效
                    UpdateMusicSetting("HarvestMusic", false, 1f);
                    break;
                case 6:
                    UpdateMusicSetting("BackMusic3", true, 0.7f);
                    break;
                // Case 7 mutes the source instead of changing the clip; removeHapplyMusic, handed
                // to DelayDo.DelayDoWithTime with 15.0f, sets musicPlayer back to 0.7.
                case 7:
                    this.gameObject.GetComponent<AudioSource>().volume = 0;
                    if (Window<GiftBagWnd>.Exist)
                        Window<GiftBagWnd>.Instance.mHapplyTimeing.SetActive(true);
                    DelayDo.DelayDoWithTime("等待隐藏音乐", removeHapplyMusic, 15.0f);
                    break;
                default:
                    UpdateMusicSetting("BackMusic2", true, 0.8f);
                    break;
            }
            isChange = false;
        }
        CheckOne();
    }

    private void removeHapplyMusic()
    {
        musicPlayer.volume = 0.7f;
    }

    public void OnlyPlay(bool isVictory)
    {
        string music = null;
        if (isVictory)
        {
            music = "胜利";
        }
        else
        {
            music = "失败";
        }
        PlayOne(music, true);
    }


    /// <summary>
    /// 播放胜利或者失败音效
    /// </summary>
    /// <param name="clipName"></param>
    /// <param name="isPause"></param>
    void PlayOne(string clipName, bool isPause, System.Action action = null)
    {
        AudioClip audioClip = Resources.Load<AudioClip>(clipName);
        if (audioClip == null)
            return;
        if (isPause)
            musicPlayer.Pause();
        // A second PlayOne before the first clip ends overwrites this value, so the countdown
        // restarts with the newer clip's length.
        clipTime = audioClip.length;
        oneMusicPlayer.PlayOneShot(audioClip);
        isPlayingOne = true;
        if (action != null)
            this.action += action;
    }

    void CheckOne()
    {
        if (!isPlayingOne)
            return;
        // Example: a 2.5 s clip at 60 frames per second drops below zero after about 150 frames.
        clipTime -= Time.deltaTime;
        if (clipTime < 0)
        {
            musicPlayer.UnPause();
            isPlayingOne = false;
            clipTime = 0;
            if (action != null)
                action();
        }  
    }
}
