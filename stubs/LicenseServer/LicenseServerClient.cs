// Stand-in for the licence server's client. The licence server can't be had here: this
// stand-in always refuses, so every licensed feature stays locked.
namespace Seagull.Licensing
{
    public static class LicenseServerClient
    {
        /// <summary>
        /// Asks whether the feature is licensed. The stand-in refuses every feature.
        /// </summary>
        public static bool IsFeatureLicensed(string feature)
        {
            return false;
        }

        /// <summary>
        /// Asks whether a trial licence has run out. The stand-in holds no trial.
        /// </summary>
        public static bool IsTrialExpired()
        {
            return false;
        }
    }
}
