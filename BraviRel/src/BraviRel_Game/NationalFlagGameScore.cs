using UnityEngine;

namespace BraviRel_Game
{
    /// <summary>
    /// 국기 게임에 저장할 때 쓰는 리스트 변수
    /// </summary>
    public class NationalFlagGameScore
    {
        /// <summary>
        /// Zero-based round index taken from m_playCount; the result screen shows the list position
        /// plus one.
        /// </summary>
        public int playCount;     //몇 번째 게임인지
        /// <summary>
        /// Kept between 0 and 100.
        /// </summary>
        public int score;         //총 점수
        public int successCount;  //매치 성공 횟수
        public int failCount;     //매치 실패 횟수
    }
}
