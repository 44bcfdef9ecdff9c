namespace DORDANOR.Common.Core
{
    /// <summary>
    /// decides weather there is a thermal path possible between to components.
    /// For the modeling context, a distinction is made between solid, surface node, or atmospheric node connectors.
    /// The general idea is: Inside components have priority for connections.
    /// </summary>
    public enum ModelingContext
    {
        /// <summary>
        /// Inside connectors take priority when several connections are possible.
        /// </summary>
        Inside,
        Outside,
        Unknown,

        /// <summary>
        /// Signal-path connectors; their captions are shown in the Default 2D view model.
        /// </summary>
        Signal,
        Default
    }
}
