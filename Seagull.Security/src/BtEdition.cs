namespace Seagull.Security
{
    /// <summary>
    /// The installed product edition. Only EnterprisePrintServer offers the system database as
    /// storage.
    /// </summary>
    public enum BtEdition
    {
        NoneOrUnknown,
        EnterprisePrintServer
    }
}
