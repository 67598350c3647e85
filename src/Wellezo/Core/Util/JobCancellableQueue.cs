/*
 * Event-argument and wrapper types for a job queue. CancelableJob pairs a job with a mutable
 * cancel flag and reason, a batch event passes a set of these wrappers, and a drop event reports
 * one job with its cause and an optional reason.
 */
using System;
using System.Collections.Generic;

namespace Wellezo.Core.Util
{
    public class JobDroppedEventArgs<TJob> : EventArgs
    {
        public TJob Job { get; private set; }
        public JobDroppedCause Cause { get; private set; }
        public String CancelReason { get; private set; }

        public JobDroppedEventArgs(TJob job, JobDroppedCause cause, string cancelReason = null)
        {
            Job          = job;
            Cause        = cause;
            CancelReason = cancelReason;
        }
    }

    public class CancelableJob<TJob>
    {
        public TJob Job { get; private set; }
        /// <summary>
        /// Publicly settable, so any holder of the wrapper, such as a batch event handler, can mark
        /// the job canceled.
        /// </summary>
        public bool IsCanceled { get; set; }
        public String CancelReason { get; set; }

        public CancelableJob(TJob job)
        {
            Job          = job;
            IsCanceled   = false;
            CancelReason = null;
        }
    }

    public class JobBatchEventArgs<TJob> : EventArgs
    {
        public IEnumerable<CancelableJob<TJob>> Jobs { get; private set; }

        public JobBatchEventArgs(IEnumerable<CancelableJob<TJob>> jobs)
        {
            Jobs = jobs;
        }
    }
}
