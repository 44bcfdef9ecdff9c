/*
 * Carries extra data for one log message: free text, classification flags, an occurrence string
 * and a time. Callers put it among the log arguments, and targets and formatters find it there
 * through the inherited FetchFrom.
 */
namespace Dordanor.Diagnostics
{
    public class AdditionalMessageData : LogEventPayload<AdditionalMessageData>
    {
        public string AdditionalInformation { get; set; }
        public MessageClassifications MessageClassifications { get; set; }
        public string Occurence { get; set; }
        public System.DateTime SystemTime { get; set; }

        /// <summary>
        /// The integer is cast straight to the flags enum, so any bit pattern passes, e.g. 34 means
        /// Notification plus System.
        /// </summary>
        public static AdditionalMessageData Create(string additionalInformation, int classifications, string occurence, System.DateTime systemTime)
        {
            return Create(additionalInformation, (MessageClassifications)classifications, occurence, systemTime);
        }

        public static AdditionalMessageData Create(string additionalInformation, MessageClassifications classifications, string occurence, System.DateTime systemTime)
        {
            return new AdditionalMessageData {AdditionalInformation = additionalInformation, MessageClassifications = classifications, Occurence = occurence, SystemTime = systemTime};
        }
    }
}
