using System;

namespace Seagull.Security
{
    /// <summary>
    /// Raised by a page after each change to the settings it edits.
    /// </summary>
    public delegate void ModifiedEventHandler(object sender, EventArgs e);
}
