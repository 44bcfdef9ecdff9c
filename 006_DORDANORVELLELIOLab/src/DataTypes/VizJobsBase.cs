/*
 * Provides abstract job bases that raise lifecycle events to subscribers. VizJobBase declares
 * eight events with a Fire method for each, and each Fire method invokes its event only when a
 * handler is attached. By default Wait returns true and Register and Unregister do nothing.
 * VizJobComplexBase keeps registered subscribers in a list for derived jobs. VizJobMiniBase runs
 * its work synchronously inside Start: it fires start and progress, runs Worker, fires complete
 * with Worker's result, and then fires disconnect.
 */
using System.Collections.Generic;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
	public abstract class VizJobBase : IJob
	{
		public abstract void Start();

		public abstract void Stop(bool wait);

		/// <summary>
		/// Returns true immediately, whatever msec is; jobs that really run in the background must
		/// override it.
		/// </summary>
		public virtual bool Wait(int msec) { return true; }

		public virtual void Register(IJobSubscriber subscriber) { }

		public virtual void Unregister(IJobSubscriber subscriber) { }

		public event JobEventHandler OnStart;
		public event JobEventHandler OnProgress;
		public event JobEventHandler OnQuery;
		public event JobEventHandler OnComplete;
		public event JobEventHandler OnFailure;
		public event JobEventHandler OnDisconnect;
		public event JobEventHandler OnUpdateFileList;
		public event JobEventHandler OnFatalError;

		public virtual void FireOnStart(JobEventHandlerArgs_Base args)
		{
			if (OnStart != null) OnStart(this, args);
		}

		public virtual void FireOnProgress(JobEventHandlerArgs_Base args)
		{
			if (OnProgress != null) OnProgress(this, args);
		}

		public virtual void FireOnQuery(JobEventHandlerArgs_QueryBase args)
		{
			// When no handler is attached, Handled is forced to false, so the caller can tell the
			// query went unanswered.
			if (OnQuery != null) OnQuery(this, args);
			else args.Handled = false;
		}

		public virtual void FireOnComplete(JobEventHandlerArgs_Base args)
		{
			if (OnComplete != null) OnComplete(this, args);
		}

		public virtual void FireOnFailure(JobEventHandlerArgs_Base args)
		{
			if (OnFailure != null) OnFailure(this, args);
		}

		public virtual void FireOnFatalError(JobEventHandlerArgs_Base args)
		{
			if (OnFatalError != null) OnFatalError(this, args);
		}

		public virtual void FireOnDisconnect(JobEventHandlerArgs_Base args)
		{
			if (OnDisconnect != null) OnDisconnect(this, args);
		}

		/// <summary>
		/// Unlike the other Fire methods this one is not virtual, so derived jobs cannot override
		/// it.
		/// </summary>
		public void FireOnUpdateFileList(JobEventHandlerArgs_Base args)
		{
			if (OnUpdateFileList != null) OnUpdateFileList(this, args);
		}
	}

	public abstract class VizJobComplexBase : VizJobBase
	{
		protected List<IJobSubscriber> Subscribers = new List<IJobSubscriber>();

		public override void Register(IJobSubscriber subscriber)
		{
			// List.Add accepts duplicates; Unregister removes only the first matching entry per
			// call.
			Subscribers.Add(subscriber);
		}

		public override void Unregister(IJobSubscriber subscriber)
		{
			Subscribers.Remove(subscriber);
		}
	}

	public abstract class VizJobMiniBase : VizJobBase
	{
		protected JobEventHandlerArgs_Base _args;

		protected abstract JobEventHandlerArgs_Base Worker();

		/// <summary>
		/// Everything runs on the caller's thread, in a fixed order: OnComplete receives the Worker
		/// result, and OnDisconnect always comes last.
		/// </summary>
		public override void Start()
		{
			FireOnStart(new JobEventHandlerArgs_Base());
			FireOnProgress(new JobEventHandlerArgs_Base());
			// The result is kept in _args, so derived jobs can still reach it after Start returns.
			_args = Worker();
			FireOnComplete(_args);
			FireOnDisconnect(new JobEventHandlerArgs_Base());
		}

		/// <summary>
		/// Has nothing to do, because Start has already finished all of its work before returning.
		/// </summary>
		public override void Stop(bool wait)
		{
		}
	}
}
