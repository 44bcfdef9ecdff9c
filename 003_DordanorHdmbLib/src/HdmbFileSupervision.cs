using Dordanor.HdmbLib.Interfaces;
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;

namespace Dordanor.HdmbLib
{
#pragma warning disable 618
#pragma warning disable CS0618 // Type or member is obsolete

    // ####################################################################################
    // # Interprocess Communication
    // ####################################################################################

    /// <summary>
    /// Managing the remote file supervision. Inheritence of MarshalByRef object is necessary in order
    /// to let the translation service db make a remote call to this file supervision.
    /// </summary>
    public class HdmbFileSupervision : MarshalByRefObject
    {

        /// <summary>
        /// Event driven interprocess communcation call: gets informed when a file has been updated.
        /// </summary>
        public static event HdmbFileUpdateEventHandler UpdateFileEvent;

        /// <summary>
        /// Identifies the file supervision endpoint for the remoting channel; the calling process
        /// must use the same name and port, so changing either breaks the callback.
        /// </summary>
        public const string ProcessName = "VELLELIO_lab_FileSupervision";
        public const int Port = 8086;

        /// <summary>
        /// IPC function called from the translation service db
        /// </summary>
        /// <param name="filename">the updated file name</param>
        [OneWay]
        public void UpdateFile(string filename)
        {

            // forward update message to event
            if (UpdateFileEvent != null)
            {
                // Runs on the remoting thread, not the caller's thread. Because the method is
                // OneWay, an exception thrown by a handler never reaches the remote caller.
                UpdateFileEvent(filename);
            }
        }
    }

#pragma warning restore 618
}
#pragma warning restore CS0618 // Type or member is obsolete
