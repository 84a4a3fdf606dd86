/*
 * Plays the app's sounds through one persistent object: a background track, button clicks and
 * effects for the racing, shooting and flag games, each on its own AudioSource. Instance finds the
 * object in the scene or creates it from a prefab, and each public method picks a clip by fixed
 * array index from the serialized arrays. The background track changes only when a different type
 * is asked for, so repeated requests for the same type leave the current playback alone.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BraviRel
{
    public class SoundManager : MonoBehaviour
    {
        /// <summary>
        /// Resources.Load path of the prefab used when no SoundManager exists in the scene.
        /// </summary>
        private static readonly string m_soundManagerPath = "Prefab/Public/SoundManager";
        private static SoundManager _instance;
        [SerializeField]
        private AudioClip[] m_backgroundAudio;
        [SerializeField]
        private AudioClip[] m_buttonAudio;
        [SerializeField]
        private AudioClip[] m_racingGameEffectAudio;
        [SerializeField]
        private AudioClip[] m_shootingAudio;
        [SerializeField]
        private AudioClip[] m_nationalFlagGameAudio;


        [SerializeField]
        private AudioSource m_buttonAudioSource;
        [SerializeField]
        private AudioSource m_backgroundAudioSource;
        [SerializeField]
        private AudioSource m_racingGameEffectAudioSource;
        [SerializeField]
        private AudioSource m_shootingGameAudioSource;
        [SerializeField]
        private AudioSource m_nationalFlagGameAudioSource;
        /// <summary>
        /// Played as is by SetShootingGameExplosion, so its clip must be assigned in the Inspector.
        /// </summary>
        [SerializeField]
        private AudioSource m_shootingGameExplosionAudioSource;


        /// <summary>
        /// Sorted copies of the two arrays, built in Awake; the play methods index the arrays, not
        /// these lists.
        /// </summary>
        private List<AudioClip> m_backgroundAudioList = new List<AudioClip>();
        private List<AudioClip> m_buttonAudioList = new List<AudioClip>();

        /// <summary>
        /// Starts at None so the first request for Main or Game is not skipped by the same-type
        /// check.
        /// </summary>
        private BackgroundType m_nowBackgroundType = BackgroundType.None;

        public enum BackgroundType
        {
            Main,
            Game,
            None
        }

        public enum Buttontype
        {
            Click,
            BackClick,
            Toggle,
            Other
        }

        public enum RacingGameEffect
        {
            Count,
            GO,
            GameOver
        }

        public enum ShootingGame
        {
            ScoreUp,
            ScoreDown
        }

        public enum NationalFlagGame
        {
            Click,
            Success,
            Fail
        }

        public static SoundManager Instance //instance getter
        {
            get
            {
                // Unity's null check also treats a destroyed instance as missing, so the lookup
                // runs again.
                if (!_instance)
                {
                    _instance = FindObjectOfType<SoundManager>();
                    if (!_instance)
                    {
                        // Only a SoundManager created here is marked DontDestroyOnLoad; one found
                        // by FindObjectOfType is left as it is.
                        var obj = Instantiate(Resources.Load(m_soundManagerPath, typeof(GameObject)) as GameObject);
                        obj.name = "SoundManager";
                        _instance = obj.GetComponent<SoundManager>();
                        DontDestroyOnLoad(obj);
                    }
                }
                return _instance;

            }
        }
        /// <summary>
        /// Awake already starts the Main track, so a later SoundBackgroundChange(Main), such as the
        /// one in MobileSettings, returns at the same-type check.
        /// </summary>
        private void Awake()
        {
            for (int i = 0; i < m_backgroundAudio.Length; i++)
            {
                m_backgroundAudioList.Add(m_backgroundAudio[i]);
            }
            for (int i = 0; i < m_buttonAudio.Length; i++)
            {
                m_buttonAudioList.Add(m_buttonAudio[i]);
            }
            // Name order uses string.CompareTo, which is culture-sensitive.
            m_backgroundAudioList.Sort((clipA, clipB) => {
                return clipA.name.CompareTo(clipB.name);
            });
            m_buttonAudioList.Sort((clipA, clipB) => {
                return clipA.name.CompareTo(clipB.name);
            });
            SoundBackgroundChange(BackgroundType.Main);
        }

        #region 버튼 사운드
        /// <summary>
        /// Buttontype values map to m_buttonAudio[0..3]; the default branch is reached only by a
        /// cast value outside the enum.
        /// </summary>
        public void ButtonClick(Buttontype buttontype)
        {
            switch (buttontype)
            {
                case Buttontype.Click:
                    m_buttonAudioSource.clip = m_buttonAudio[0];
                    m_buttonAudioSource.Play();
                    break;
                case Buttontype.BackClick:
                    m_buttonAudioSource.clip = m_buttonAudio[1];
                    m_buttonAudioSource.Play();
                    break;
                case Buttontype.Toggle:
                    m_buttonAudioSource.clip = m_buttonAudio[2];
                    m_buttonAudioSource.Play();
                    break;
                case Buttontype.Other:
                    m_buttonAudioSource.clip = m_buttonAudio[3];
                    m_buttonAudioSource.Play();
                    break;
                default: Debug.LogError("SoundManager::SoundButtonClick - buttontype Can not know");
                    break;
            }
        }

        #endregion

        #region 배경 사운드

        /// <summary>
        /// Example: Main then Game switches to clip 1 and restarts playback; Game again returns at
        /// once; None stops the source and clears its clip, and a later Main starts clip 0 from the
        /// beginning.
        /// </summary>
        public void SoundBackgroundChange(BackgroundType backgroundType)
        {
            if(m_nowBackgroundType.Equals(backgroundType))
            {
                return;
            }
            m_nowBackgroundType = backgroundType;
            switch (backgroundType)
            {
                case BackgroundType.Game:
                    m_backgroundAudioSource.clip = m_backgroundAudio[1];
                    m_backgroundAudioSource.Play();
                    break;
                case BackgroundType.Main:
                    m_backgroundAudioSource.clip = m_backgroundAudio[0];
                    m_backgroundAudioSource.Play();
                    break;
                case BackgroundType.None:
                    m_backgroundAudioSource.Stop();
                    m_backgroundAudioSource.clip = null;
                    break;
                default: Debug.LogError("SoundManager::SoundBackgroundChange - backgroundType Can not know");
                    break;
            }
        }
        #endregion

        #region 게임 시작 전 소리
        /// <summary>
        /// Count, GO and GameOver play clips 0, 1 and 2; there is no default, so any other value is
        /// ignored silently.
        /// </summary>
        public void SetRacingGameEffect(RacingGameEffect racingGameEffect)
        {
            switch (racingGameEffect)
            {
                case RacingGameEffect.Count:
                    m_racingGameEffectAudioSource.clip = m_racingGameEffectAudio[0];
                    m_racingGameEffectAudioSource.Play();
                    break;
                case RacingGameEffect.GO:
                    m_racingGameEffectAudioSource.clip = m_racingGameEffectAudio[1];
                    m_racingGameEffectAudioSource.Play();
                    break;
                case RacingGameEffect.GameOver:
                    m_racingGameEffectAudioSource.clip = m_racingGameEffectAudio[2];
                    m_racingGameEffectAudioSource.Play();
                    break;
            }
        }
        #endregion

        #region 총쏘기 게임
        public void SetShootingGameExplosion()
        {
            m_shootingGameExplosionAudioSource.Play();
        }

        /// <summary>
        /// Each call replaces the clip and restarts the source, so a new score sound cuts off one
        /// still playing.
        /// </summary>
        public void SetShootingGame(ShootingGame shootingGame)
        {
            switch (shootingGame)
            {
                case ShootingGame.ScoreUp:
                    m_shootingGameAudioSource.clip = m_shootingAudio[0];
                    m_shootingGameAudioSource.Play();
                    break;
                case ShootingGame.ScoreDown:
                    m_shootingGameAudioSource.clip = m_shootingAudio[1];
                    m_shootingGameAudioSource.Play();
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region 국기 맞추기
        /// <summary>
        /// Click, Success and Fail use clips 0, 1 and 2 on one source, so each cuts off the
        /// previous.
        /// </summary>
        public void SetNationalFlagGame(NationalFlagGame nationalFlagGame)
        {
            switch (nationalFlagGame)
            {
                case NationalFlagGame.Click:
                    m_nationalFlagGameAudioSource.clip = m_nationalFlagGameAudio[0];
                    m_nationalFlagGameAudioSource.Play();
                    break;
                case NationalFlagGame.Success:
                    m_nationalFlagGameAudioSource.clip = m_nationalFlagGameAudio[1];
                    m_nationalFlagGameAudioSource.Play();
                    break;
                case NationalFlagGame.Fail:
                    m_nationalFlagGameAudioSource.clip = m_nationalFlagGameAudio[2];
                    m_nationalFlagGameAudioSource.Play();
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
