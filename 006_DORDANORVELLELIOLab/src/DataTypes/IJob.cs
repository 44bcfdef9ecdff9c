using DORDANOR.VELLELIO.Lab.DataTypes;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// The interface to mark job objects.
    /// </summary>
    public interface IJob
    {
        /// <summary>
        /// Registers a job subscriber.
        /// </summary>
        /// <param name="subscriber">The job subscriber to register.</param>
        void Register(IJobSubscriber subscriber);

        /// <summary>
        /// Unregisters the given job subscriber.
        /// </summary>
        /// <param name="subscriber">The job subscriber to unregister.</param>
        void Unregister(IJobSubscriber subscriber);

        /// <summary>
        /// Starts the job specific task.
        /// </summary>
        void Start();

        /// <summary>
        /// Stops any job specific task.
        /// </summary>
        /// <param name="wait">Indicates wether this call should block (<cref>true</cref>) or not (<cref>false</cref>).</param>
        void Stop(bool wait);

        /// <summary>
        /// Waits for the job to finish.
        /// </summary>
        /// <param name="timeout">Millisecs to wait for job complete.</param>
        bool Wait(int timeout);

        /// <summary>
        /// Event before job-start.
        /// </summary>
        event JobEventHandler OnStart;
        /// <summary>
        /// Progress event for job state notification.
        /// </summary>
        event JobEventHandler OnProgress;
        /// <summary>
        /// Job specific query event (e.g. in case of vis authentication).
        /// </summary>
        event JobEventHandler OnQuery;
        /// <summary>
        /// Event after successfull job-completion.
        /// </summary>
        event JobEventHandler OnComplete;
        /// <summary>
        /// Event in case of job-failure.
        /// </summary>
        event JobEventHandler OnFailure;
        /// <summary>
        /// Event in case of disconnection from data sources.
        /// </summary>
        event JobEventHandler OnDisconnect;
        /// <summary>
        /// Event for updates in the file list.
        /// </summary>
        event JobEventHandler OnUpdateFileList;
        /// <summary>
        /// Events in case of fatal errors triggering a shutdown etc.
        /// </summary>
        event JobEventHandler OnFatalError;
        /// <summary>
        /// <cref>OnStarts</cref> event trigger. Should not be called outside the job object.
        /// </summary>
        /// <param name="args">The event arguments.</param>
        void FireOnStart(JobEventHandlerArgs_Base args);
        /// <summary>
        /// <cref>OnProgress</cref> event trigger. Should not be called outside the job object.
        /// </summary>
        /// <param name="args">The event arguments.</param>
        void FireOnProgress(JobEventHandlerArgs_Base args);
        /// <summary>
        /// OnQuery event trigger. Should not be called outside the job object.
        /// </summary>
        /// <param name="args">The event args.</param>
        void FireOnQuery(JobEventHandlerArgs_QueryBase args);
        /// <summary>
        /// <cref>OnComplete</cref> event trigger. Should not be called outside the job object.
        /// </summary>
        /// <param name="args">The event args.</param>
        void FireOnComplete(JobEventHandlerArgs_Base args);
        /// <summary>
        /// <cref>OnFailure</cref> event trigger. Should not be called outside the job object.
        /// </summary>
        /// <param name="args">The event args.</param>
        void FireOnFailure(JobEventHandlerArgs_Base args);
        /// <summary>
        /// <cref>OnDisconnect</cref> event trigger. Should not be called outside the job object.
        /// </summary>
        /// <param name="args">The event args.</param>
        void FireOnDisconnect(JobEventHandlerArgs_Base args);
        /// <summary>
        /// <cref>OnUpdateFileList</cref> event trigger. Should not be called outside the job object.
        /// </summary>
        /// <param name="args">The event args.</param>
        void FireOnUpdateFileList(JobEventHandlerArgs_Base args);

    }
}
