/*
 * Maps a scene name to the builder that creates its objects, so building a scene by name means
 * calling Build with it.
 */
namespace BraviRelHost
{
    /// <summary>
    /// What the scene files would hold: each scene is built here by name.
    /// </summary>
    public static class Scenes
    {
        public static void Build(string name)
        {
            switch (name)
            {
                case "0.Title":
                    TitleScene.Build();
                    break;
                case "1.Main":
                    MainScene.Build();
                    break;
                case "Demo":
                    DemoScenes.BuildDemo();
                    break;
                case "MemberDemo":
                    DemoScenes.BuildMemberDemo();
                    break;
                case "NetworkDemo":
                    DemoScenes.BuildNetworkDemo();
                    break;
                // Names must match exactly, case included; any other name, null too, throws.
                default:
                    throw new System.ArgumentException("no scene named " + name);
            }
        }
    }
}
