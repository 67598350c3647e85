namespace Wellezo.Core.Util
{
    /// <summary>
    /// Why a job was dropped from the queue.
    /// </summary>
    public enum JobDroppedCause
    {
        /// <summary>
        /// An explicit cancel; the event's CancelReason tells why.
        /// </summary>
        Canceled
    }
}
