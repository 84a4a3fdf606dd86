/*
 * Numeric request codes: the 1000s cover account actions and uploads, the 2000s downloads.
 */
namespace CyreNex
{
    public class Mflag_DB
    {
        /// <summary>
        /// Values are set explicitly, so reordering members does not change any code.
        /// </summary>
        public enum mFlag
        {
            CheckID = 1001,
            EmailAuthentication = 1002,
            UploadSignupData = 1003,
            Login = 1004,
            FindID = 1005,
            FindPW = 1006,
            UploadPlaylist = 1007,
            UploadGameData = 1008,
            Logout = 1009,
            DownloadGroupData = 2001,
            DownloadPlaylist = 2002,
            DownloadMental_RoundData = 2003,
            DownloadMental_GameData = 2004,
        } 
    }
}
