using System;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Delegate for a refresh event.
    /// </summary>
    /// <param name="sender">The sending object.</param>
    /// <param name="e">An empty event args object.</param>
    public delegate void RefreshedEventHandler(object sender, EventArgs e);
}
