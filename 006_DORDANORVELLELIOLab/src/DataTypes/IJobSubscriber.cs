using DORDANOR.VELLELIO.Lab.DataTypes;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// A subscriber to job related events.
    /// </summary>
    public interface IJobSubscriber
    {
        /// <summary>
        /// Called when there is a new job to register to.
        /// </summary>
        /// <param name="job">The job to register.</param>
        void ProposeSubscription(IJob job);
    }
}
