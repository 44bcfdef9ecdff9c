namespace Dordanor.Fmu.ModelDependencyResolver.Media
{
    /// <summary>
    /// Interface IMediaPathProvider
    /// </summary>
    public interface IMediaPathProvider
    {
        /// <summary>
        /// Returns the full path to medium.
        /// </summary>
        /// <param name="vellelioVersion">The vellelio version.</param>
        /// <param name="mediaName">Name of the media.</param>
        /// <returns></returns>
        string GetFullPathToMedium(string vellelioVersion, string mediaName);
    }
}
