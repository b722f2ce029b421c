namespace Seagull.Security
{
    /// <summary>
    /// The kind of account a rights entry names. The values are the image indices of
    /// UserRightsPage's list: group 0, user 1, computer 2.
    /// </summary>
    public enum SecurityAccountType
    {
        Group = 0,
        User = 1,
        Computer = 2
    }
}
