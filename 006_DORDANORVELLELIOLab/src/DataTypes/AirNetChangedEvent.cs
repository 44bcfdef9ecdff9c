using System;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// A delegate to notify listeners that aur net has changed.
    /// </summary>
    /// <param name="sender">The event source.</param>
    /// <param name="args">The event args.</param>
    public delegate void AirNetChangedEvent(object sender, EventArgs args);
}
