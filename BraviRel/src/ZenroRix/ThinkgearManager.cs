/*
 * Holds the ThinkgearAndroid built with the caller's MindDataType. GetCommand returns the concrete
 * type, so members outside ThinkgearContent stay reachable.
 */
namespace ZenroRix
{
    public class ThinkgearManager
    {
        private ThinkgearAndroid m_androidThinkgear;

        public ThinkgearManager(MindData.MindDataType mindDataType)
        {
            m_androidThinkgear = new ThinkgearAndroid(mindDataType);
        }

        public ThinkgearAndroid GetCommand
        {
            get
            {
                return m_androidThinkgear;
            }
        }
    }
}
