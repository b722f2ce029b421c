namespace Seagull.Security
{
    /// <summary>
    /// The local account that owns the settings files. Only it and the administrators may write
    /// them; GUID is its password.
    /// </summary>
    internal static class ProtectedUserAccount
    {
        public const string Name = "SeagullSecurityUser";
        public const string GUID = "{6A1F3C52-8E4B-4D07-9C2A-5B7E1D90F348}";
    }
}
