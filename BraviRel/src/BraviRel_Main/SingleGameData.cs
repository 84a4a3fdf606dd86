/*
 * Holds one single game's game, mental and difficulty codes as plain ints, written through the Set
 * properties and read through the Get properties. The enums name the mental and difficulty values,
 * but nothing checks that a stored int is one of them.
 */
namespace BraviRel_Main
{
    /// <summary>
    ///  싱글게임의 게임 정보
    /// </summary>
    public class SingleGameData
    {
        /// <summary>
        /// All three codes start at 0, which the enums name focus and easy.
        /// </summary>
        private int m_gameCode = 0;
        private int m_mentalCode = 0;
        private int m_difficultyCode = 0;

        public enum MentalCode
        {
            focus = 0,
            meditation = 1,
            zen = 2
        }

        public enum DifficultyCode
        {
            easy = 0,
            normal = 1,
            hard = 2
        }

        public int GetGameCode
        {
            get
            {
                return m_gameCode;
            }
        }

        public int SetGameCode
        {
            set
            {
                m_gameCode = value;
            }
        }

        public int GetMentalCode
        {
            get
            {
                return m_mentalCode;
            }
        }

        public int SetMentalCode
        {
            set
            {
                m_mentalCode = value;
            }
        }

        public int GetDifficultyCode
        {
            get
            {
                return m_difficultyCode;
            }
        }

        public int SetDifficultyCode
        {
            set
            {
                m_difficultyCode = value;
            }
        }
    }
}
