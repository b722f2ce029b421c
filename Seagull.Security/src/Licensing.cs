using Seagull.Licensing;

namespace Seagull.Security
{
    /// <summary>
    /// Asks the licence server whether a feature of access control is licensed.
    /// </summary>
    internal static class Licensing
    {
        public enum SecurityFeature
        {
            ConfigAndEnforcement,
            Logging
        }

        public static bool IsFeatureLicensed(SecurityFeature feature)
        {
            return LicenseServerClient.IsFeatureLicensed(feature.ToString());
        }

        /// <summary>
        /// True when the licence is a trial whose time is over.
        /// </summary>
        public static bool ExpiredTrial
        {
            get { return LicenseServerClient.IsTrialExpired(); }
        }
    }
}
