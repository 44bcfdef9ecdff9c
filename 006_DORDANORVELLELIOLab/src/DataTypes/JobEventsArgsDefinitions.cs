/*
 * Defines the event-argument payloads that jobs pass to their subscribers, all derived from a base
 * that carries a message string. Most are plain data carriers that a handler reads or fills in.
 * The progress payload is created with fixed list and progress values but has two flags a handler
 * may change. The can-execute payload collects a veto from several handlers, and the query payload
 * reports through its Handled flag whether anyone answered. The data-job payload holds a document
 * list, a renaming map, title texts and a tree-clear flag, which the template and refresh payloads
 * extend.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
	public class JobEventHandlerArgs_Base : EventArgs
	{
		public String Msg { get; set; }

		/// <summary>
		/// Msg starts as an empty string rather than null, so every derived payload has a usable
		/// message even if none is set.
		/// </summary>
		public JobEventHandlerArgs_Base() { Msg = String.Empty; }
	}

	public class JobEventHandlerArgs_AddVizTypeProgress : JobEventHandlerArgs_Base
	{
		public readonly List<VizTypeBase> VizTypeList;
		public readonly int Progress;
		public readonly int ProgressMax;
		public readonly int PersistancyFlags;

		public JobEventHandlerArgs_AddVizTypeProgress(List<VizTypeBase> vizTypeList, int progress, int progressMax, int persistancyFlags)
		{
			this.VizTypeList = vizTypeList;
			this.Progress = progress;
			this.ProgressMax = progressMax;
			this.PersistancyFlags = persistancyFlags;
			// The list and progress values are readonly after construction; Aborted and
			// ShowProgress are the only members a handler can change, and both start false.
			this.Aborted = false;
			this.ShowProgress = false;
		}

		public bool Aborted { get; set; }

		public bool ShowProgress { get; set; }
	}

	public class JobEventHandlerArgs_Edit : JobEventHandlerArgs_Base
	{
		public enum FunctionType { Null, Undo, Redo };

		FunctionType _function;
		/// <summary>
		/// Static, so one value is shared by every instance of this class rather than stored per
		/// event.
		/// </summary>
		private static readonly WriteOnce<Type> _typeofUndo = new WriteOnce<Type>();
		private static readonly WriteOnce<Type> _typeofRedo = new WriteOnce<Type>();

		public static WriteOnce<Type> JobTypeOfUndo { get { return _typeofUndo; } }
		public static WriteOnce<Type> JobTypeOfRedo { get { return _typeofRedo; } }

		public JobEventHandlerArgs_Edit(FunctionType eFunction) { this.Function = eFunction; }

		public FunctionType Function { get { return _function; } set { _function = value; } }
	}

	public class JobEventHandlerArgs_CanExecute : JobEventHandlerArgs_Base
	{
		Type _jobType;
		bool _canExecute = true;

		public JobEventHandlerArgs_CanExecute(Type jobType) { this._jobType = jobType; }

		/// <summary>
		/// The setter ANDs the new value into the stored one, so one false vetoes for good:
		/// starting true, setting false gives false, and a later set to true gives false &amp; true
		/// = false.
		/// </summary>
		public bool CanExecute { get { return _canExecute; } set { _canExecute &= value; } }

		public Type JobType { get { return _jobType; } }
	}

	public class JobEventHandlerArgs_Report : JobEventHandlerArgs_Base
	{
		/// <summary>
		/// Report starts as an empty list, but the setter can replace it with any list, including
		/// null.
		/// </summary>
		public List<String> Report { get { return _report; } set { _report = value; } }
		List<String> _report = new List<string>();
	}

	public class JobEventHandlerArgs_Selection : JobEventHandlerArgs_Base
	{
		/// <summary>
		/// SelectedList has no initializer and is null until someone assigns it.
		/// </summary>
		public List<VizTypeBase> SelectedList { get; set; }
	}

	public class JobEventHandlerArgs_QueryBase : JobEventHandlerArgs_Base
	{
		bool _handled = false;
		/// <summary>
		/// Handled starts false; VizJobBase.FireOnQuery also forces it to false when nobody
		/// subscribes to OnQuery.
		/// </summary>
		public bool Handled { get { return _handled; } set { _handled = value; } }
	}

	public class JobEventHandlerArgs_QuerySimple : JobEventHandlerArgs_QueryBase
	{
		public String Query { get; set; }
		public String Response { get; set; }
	}

	/// <summary>
	/// Inherits the document list, renaming map, messages and ClearTree from
	/// JobEventHandlerArgs_DataJobs, and adds TemplateConfig, which stays null until set.
	/// </summary>
	public class JobEventHandlerArgs_TemplateJobs : JobEventHandlerArgs_DataJobs
	{
		XElement templateConfig;

		public XElement TemplateConfig { get { return templateConfig; } set { templateConfig = value; } }
	}

	public class JobEventHandlerArgs_DataJobs : JobEventHandlerArgs_Base
	{
		private List<VizDocument> _docs;
		private bool clearTree = false;
		/// <summary>
		/// _renaming has no initializer and is null until Renaming is assigned, whereas Documents
		/// starts as an empty list.
		/// </summary>
		Dictionary<string, string> _renaming;

		public JobEventHandlerArgs_DataJobs()
		{
			this._docs = new List<VizDocument>();
		}

		public Dictionary<string, string> Renaming
		{
			get { return _renaming; }
			set { _renaming = value; }
		}

		public List<VizDocument> Documents
		{
			get { return _docs; }
			set { _docs = value; }
		}

		private string _title = string.Empty;
		public string TitleMessage
		{
			get { return _title; }
			set { _title = value; }
		}

		private string _extendedMessage = string.Empty;
		public string ExtendedMessage
		{
			get { return _extendedMessage; }
			set { _extendedMessage = value; }
		}

		public bool ClearTree
		{
			get { return clearTree; }
			set { clearTree = value; }
		}
	}

	public class JobEventHandlerArgs_RefreshDocuments : JobEventHandlerArgs_DataJobs
	{
		public JobEventHandlerArgs_RefreshDocuments(List<VizDocument> docs)
			: base()
		{
			// The caller's list reference itself is stored, replacing the empty list created by
			// the base constructor.
			this.Documents = docs;
		}
		public JobEventHandlerArgs_RefreshDocuments(List<VizDocument> docs, String message)
			: base()
		{
			this.Documents = docs;
			Msg = message;
		}
	}

	public class JobEventHandlerArgs_UpdateFile : JobEventHandlerArgs_Base
	{
		public String FileName { get; set; }
	}
}
