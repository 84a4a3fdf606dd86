/*
 * Holds the fixed word lists for the three difficulties and gives access by index and by count.
 * Easy words have two characters, normal three and hard four, matching the letter counts
 * WordGameManager sets. An index outside 0 to count-1 throws IndexOutOfRangeException.
 */
namespace BraviRel_Game
{
    public class WordGameProblem
    {
        /// <summary>
        /// The order here is only the source order; WordGameManager shuffles the indices before
        /// use.
        /// </summary>
        readonly string[] m_easy = {
                    "축구","농구"
                    ,"인도","육상","양궁","복싱"
                    ,"탁구","권투"
                };

        readonly string[] m_normal = {
                    "올림픽","골키퍼","벨기에","핸드볼"
                    ,"덴마크","러시아","태권도"
                };

        readonly string[] m_hard = {
                    "대한민국","콜롬비아","도미니카","배드민턴"
                };

        public string GetEasyProblemWord(int num)
        {
            return m_easy[num];
        }
        public int GetEasyProblemCount
        {
            get { return m_easy.Length; }
        }

        public string GetNormalProblemWord(int num)
        {
            return m_normal[num];
        }
        public int GetNormalProblemCount
        {
            get { return m_normal.Length; }
        }

        public string GetHardProblemWord(int num)
        {
            return m_hard[num];
        }
        public int GetHardProblemCount
        {
            get { return m_hard.Length; }
        }
    }
}
