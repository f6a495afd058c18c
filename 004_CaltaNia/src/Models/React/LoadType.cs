namespace CaltaNia.Models.React
{
    /// <summary>
    /// Represents different load type designations in foundation reactions
    /// </summary>
    public enum LoadType
    {
        /// <summary>
        /// Type A load
        /// </summary>
        A,
        /// <summary>
        /// Type B load
        /// </summary>
        B,
        /// <summary>
        /// Type C load
        /// </summary>
        C,
        /// <summary>
        /// Type D load
        /// </summary>
        D,
        /// <summary>
        /// Type E load
        /// </summary>
        E,
        /// <summary>
        /// Type F load
        /// </summary>
        F
    }
}
