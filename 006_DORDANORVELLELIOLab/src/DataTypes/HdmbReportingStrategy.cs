/*
 * Collects comparison findings as (reason, reference, target, condition) tuples and turns them
 * into HDMB report lines and a text summary. AddReportEntry only stores; GetReport builds
 * ReportEntry objects section by section, copying the shared timeline and transient flag into
 * them. GetSummary groups findings by their Component-tagged node and, for value differences,
 * ranks root-mean-square deviations. Dispose disposes every stored value and empties the list, so
 * reports must be built before disposal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DORDANOR.VELLELIO.Lab.DataTypes.Tools;
using Unity;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
	/// <summary>
	/// Reportinstrategy for HdmbReports.
	/// </summary>
	public class HdmbReportingStrategy : IDisposable, IHdmbReportingStrategy
	{
		/// <summary>
		/// Error-flag, -type and -value sources.
		/// </summary>
		private readonly List<Tuple<ReportingReason, VizTypeSingle, VizTypeSingle, ComparisonCondition>> _errorEntries;

		/// <summary>
		/// Passed by reference into every ValuesDifferent entry; null when the parameterless
		/// constructor is used.
		/// </summary>
		private readonly IList<float>  _timeLine;
		private readonly bool          _isTransient;


		/// <summary>
		/// HdmbReportingStrategy constructor.
		/// </summary>
		public HdmbReportingStrategy(IList<float> timeLine, bool isTransient)
		{
			_errorEntries    = new List<Tuple<ReportingReason, VizTypeSingle, VizTypeSingle, ComparisonCondition>>();
			_timeLine        = timeLine;
			_isTransient     = isTransient;
		}

		/// <summary>
		/// Unity picks this constructor, giving a strategy with no timeline that is not transient.
		/// </summary>
		[InjectionConstructor]
		public HdmbReportingStrategy() : this(null, false)
		{
		}

		/// <summary>
		/// Add another report entry.
		/// </summary>
		/// <param name="reason">The reporting reason.</param>
		/// <param name="reference">The reference value.</param>
		/// <param name="target">The target value.</param>
		/// <param name="comparisonCondition">The comparison condition.</param>
		public void AddReportEntry(ReportingReason reason, VizTypeSingle reference, VizTypeSingle target, ComparisonCondition comparisonCondition)
		{
			// The reason decides which slot is read later: MissingInTarget reads the reference
			// (Item2), MissingInReference reads the target (Item3), ValuesDifferent reads both.
			_errorEntries.Add(new Tuple<ReportingReason, VizTypeSingle, VizTypeSingle, ComparisonCondition>(reason, reference, target, comparisonCondition));
		}

		/// <summary>
		/// Returns report content.
		/// </summary>
		/// <returns>One list entry represents one line in the HDMB report.</returns>
		public IList<ReportEntry> GetReport()
		{
			List<ReportEntry> errorEntries=new List<ReportEntry>();

			// Sections always come in this order; within a section entries keep insertion order,
			// as no sort is applied here.
			errorEntries.AddRange(GenerateMissingInTargetEntries());
			errorEntries.AddRange(GenerateMissingInReferenceEntries());
			errorEntries.AddRange(GenerateValuesDifferentEntries());

			return errorEntries;
		}

		/// <summary>
		/// Returns a generated report summary.
		/// </summary>
		/// <returns>One list entry represents one line in the HDMB report.</returns>
		public IList<string> GetSummary()
		{
			List<string> errorEntries = new List<string>();

			// A reason with no findings contributes no lines at all, not even its header.
			errorEntries.AddRange(GetSummary(ReportingReason.MissingInTarget));
			errorEntries.AddRange(GetSummary(ReportingReason.MissingInReference));
			errorEntries.AddRange(GetSummary(ReportingReason.ValuesDifferent));

			return errorEntries;
		}

		private IList<string> GetSummary(ReportingReason forReason)
		{
			// DescendingComparer puts the largest deviation first; Capacity = 3 only preallocates
			// and does not cap the count, so any limit comes from AddOrUpdateDeviations.
			var topDeviations = new SortedList<double, string>(new DescendingComparer())
			{
				Capacity = 3
			};

			var list = _errorEntries.Where(entry => entry.Item1 == forReason).ToList();
			// GroupBy keeps the order in which keys first appear, so sorting first makes
			// components and their values follow ReportEntryComparer order.
			list.Sort(new ReportEntryComparer());

			Dictionary<string, IGrouping<string, Tuple<ReportingReason, VizTypeSingle, VizTypeSingle, ComparisonCondition>>> sensorsByComponent = 
				list.GroupBy(e => GetFirstVizType(e).TryGetTaggedNode("Component").Name)
				.ToDictionary(e => e.Key, e => e);

			if (list.Count > 0)
			{
				Dictionary<string, List<string>> sensorsByComponentRefined = new Dictionary<string, List<string>>();

				foreach (KeyValuePair<string, IGrouping<string,Tuple<ReportingReason,VizTypeSingle,VizTypeSingle,ComparisonCondition>>> kvp in sensorsByComponent)
				{
					sensorsByComponentRefined.Add(
						kvp.Key, 
						kvp.Value.Select(e => GetValueName(GetFirstVizType(e))).ToList());

					if (forReason == ReportingReason.ValuesDifferent)
					{
						foreach (Tuple<ReportingReason, VizTypeSingle, VizTypeSingle, ComparisonCondition> sensor in kvp.Value)
						{
							// Reference and target must both be set for ValuesDifferent entries,
							// as the deviation is measured between them.
							var quantifiedDiff = GetNumericDiffQuantification(sensor.Item2, sensor.Item3);
							// Each deviation is labelled "component: value name", e.g. "Pump:
							// Flow".
							ReportingTools.AddOrUpdateDeviations(topDeviations,quantifiedDiff, kvp.Key+": "+GetValueName(sensor.Item2));
						}
					}
				}

				return FormatSummary(forReason, sensorsByComponentRefined, topDeviations);
			}

			return new List<string>();
		}

		private IList<string> FormatSummary(ReportingReason forReason, Dictionary<string, List<string>> sensorsByComponent, SortedList<double, string> topDeviations)
		{
			// Group 2 strips an optional bracketed index prefix and its trailing space: "[1, 2]
			// Cell" gives "Cell", while "Cell" stays "Cell".
			Regex regex = new Regex(@"(\[[\d, ]*\] )?(.+)");
			// The first line names the reason, e.g. "ValuesDifferent:", followed by the
			// top-deviation lines.
			var summaryEntries = new List<string>() { forReason + ":" };

			summaryEntries.AddRange(ReportingTools.FormatTopDeviations(topDeviations));

			// For each top level component
			foreach (KeyValuePair<string, List<string>> topLevelComponent in sensorsByComponent)
			{
				List<string> sensorsPerComponent = new List<string>();

				// Group the lower level components by name
				//   possibly we have for example: "Cell 1", "Cell 2", "Cell 3",...
				//   we want something like "Cell 2 (+ 11 other cells)"
				foreach (var component in topLevelComponent.Value.GroupBy(s =>
				{
					Match matchRes = regex.Match(s);
					return matchRes.Groups[2].Value;
				}))
				{
					string name = component.Key;

					// Counts items that are more than the bare name, i.e. those that had a bracket
					// prefix: "Cell", "[1] Cell", "[2] Cell" give 2 and the text "Cell (+ 2
					// parts)".
					int childCnt = component.Count(item => !String.IsNullOrEmpty(item.Replace(name, "").Trim()));
					string nrChilds = childCnt > 0 ? " (+ " + childCnt + " parts)" : "";
					
					sensorsPerComponent.Add(component.Key+nrChilds);
				}

				// One line per component, e.g. "Pump: Flow, Cell (+ 2 parts)".
				summaryEntries.Add((topLevelComponent.Key + ": " + string.Join(", ", sensorsPerComponent)));
			}

			return summaryEntries;
		}

		private VizTypeSingle GetFirstVizType(Tuple<ReportingReason, VizTypeSingle, VizTypeSingle, ComparisonCondition> entry)
		{
			// The reference is preferred, with the target as fallback for entries whose reference
			// is null, such as missing-in-reference findings.
			return entry.Item2 ?? entry.Item3;
		}

		/// <summary>
		/// Returns whether or not there was at least one ReportEntry during comparison.
		/// </summary>
		public bool HasEntries()
		{
			return _errorEntries.Count > 0;
		}

		private double GetNumericDiffQuantification(VizTypeBase vizType1, VizTypeBase vizType2)
		{
			// Exact runtime types must match, so subclasses or mixed pairs such as float against
			// double fall through to 0 and rank as no deviation.
			if (vizType1.GetType()==typeof(VizTypeFloat) && vizType2.GetType() == typeof(VizTypeFloat))
			{
				return ReportingTools.RootMeanSquareDeviation(((VizTypeFloat)vizType1).OrigValue.ToArray(), ((VizTypeFloat)vizType2).OrigValue.ToArray());
			}

			if (vizType1.GetType() == typeof(VizTypeDouble) && vizType2.GetType() == typeof(VizTypeDouble))
			{
				return ReportingTools.RootMeanSquareDeviation(((VizTypeDouble)vizType1).OrigValue.ToArray(), ((VizTypeDouble)vizType2).OrigValue.ToArray());
			}
			
			if (vizType1.GetType() == typeof(VizTypeLong) && vizType2.GetType() == typeof(VizTypeLong))
			{
				return ReportingTools.RootMeanSquareDeviation(((VizTypeLong)vizType1).OrigValue.ToArray(), ((VizTypeLong)vizType2).OrigValue.ToArray());
			}

			return 0;
		}

		/// <summary>
		/// Generate report entries for value-difference error.
		/// </summary>
		private IEnumerable<ReportEntry> GenerateValuesDifferentEntries()
		{
			// The anonymous projection only renames tuple items; both value lists are boxed via
			// GetValueList and share the strategy's timeline and flag.
			return _errorEntries.Where(el => el.Item1 == ReportingReason.ValuesDifferent)
										 .Select(el => new
										 {
											 reason = el.Item1,
											 obj = el.Item2,
											 target = el.Item3,
											 condition = el.Item4
										 })
										 .Select(el => new ReportEntry
										 (
											 reportingReason: ReportingReason.ValuesDifferent,
											 objectDescription: GetObjectDescription(el.obj),
											 isTransient: _isTransient,
											 condition: el.condition,
											 timeLine: _timeLine,
											 referenceValueList:
											 GetValueList(el.obj),
											 targetValueList:
											 GetValueList(el.target)
										 )).ToList();
		}


		/// <summary>
		/// Generate report-entries for missing-in-reference error.
		/// </summary>
		private IEnumerable<ReportEntry> GenerateMissingInReferenceEntries()
		{
			// Only the target is described, since the reference does not exist for this reason.
			return _errorEntries.Where(el => el.Item1 == ReportingReason.MissingInReference)
								.Select(el => new {reason = el.Item1, obj = el.Item3})
								.Select(el => new ReportEntry
									(
										reportingReason: ReportingReason.MissingInReference,
										objectDescription: GetObjectDescription(el.obj),
										isTransient: _isTransient
									)).ToList();
		}

		/// <summary>
		/// Generate report-entries for missing-in-target error.
		/// </summary>
		private IEnumerable<ReportEntry> GenerateMissingInTargetEntries()
		{
			// Only the reference is described, since the target does not exist for this reason.
			return _errorEntries.Where(el => el.Item1 == ReportingReason.MissingInTarget)
								.Select((el) => new {reason = el.Item1, obj = el.Item2})
								.Select((el) => new ReportEntry
									(
										reportingReason: ReportingReason.MissingInTarget,
										objectDescription: GetObjectDescription(el.obj),
										isTransient: _isTransient
									)).ToList();

		}

		private ComparisonObjectDescription GetObjectDescription(VizTypeSingle vizType)
		{
			// GetType yields the runtime type, e.g. VizTypeFloat, not the declared VizTypeSingle.
			var type = vizType.GetType();
			var identifier = GetValueName(vizType);
			var quantity = GetCategory(vizType);
			// The component comes from the Component-tagged parent of the value.
			var component = vizType.TryGetTaggedParent("Component").Name;
			var unitSymbol = GetUnitSymbol(vizType);

			return new ComparisonObjectDescription(
				identifier: identifier,
				component: component,
				quantity: quantity,
				unitSymbol: unitSymbol,
				type: type
			);
		}

		private static string GetUnitSymbol(VizTypeSingle vizType)
		{
			// Workaround for limitations in encoding scheme in HDMB CEL file format
			// no subscript characters, please.
			return vizType.OrigUnit?
				.Replace("^2", "²")
				.Replace("^3", "³");
		}

		private static string GetCategory(VizTypeSingle vizType)
		{
			if (vizType != null)
			{
				// check specific cases (since GetUnit does not work on mixed units)
				if (vizType is VizTypeString)
				{
					return "Text";
				}

				if (vizType is VizTypeBool)
				{
					return "Boolean";
				}

				// Flattens every unit group into (group, unit) pairs and takes the first group
				// offering a unit whose Name equals the converted symbol.
				var unitCategory = UnitManager.Manager.Groups
					.SelectMany(kvp => kvp.Value.SuitableUnits, (kvp, unit) => new { kvp, unit })
					.Where(b => GetUnitSymbol(vizType) == b.unit.Name)
					.Select(b => b.kvp)
					.FirstOrDefault().Key;

				// An empty or null category falls through to String.Empty.
				if (!string.IsNullOrEmpty(unitCategory))
				{
					return unitCategory;
				}
			}

			return String.Empty;
		}

		private static List<object> GetValueList(VizTypeSingle vizType)
		{
			// Each value is boxed so every value kind fits the same List<object>; any unlisted
			// type returns null.
			if (vizType is VizTypeFloat)
			{
				return ((vizType as VizTypeFloat).OrigValue.ToArray()).Select(v => (object) v).ToList();
			}

			if (vizType is VizTypeString)
			{
				return ((vizType as VizTypeString).OrigValue.ToArray()).Select(v => (object) v).ToList();
			}

			if (vizType is VizTypeBool)
			{
				return ((vizType as VizTypeBool).OrigValue.ToArray()).Select(v => (object) v).ToList();
			}

			if (vizType is VizTypeLong)
			{
				return ((vizType as VizTypeLong).OrigValue.ToArray()).Select(v => (object) v).ToList();
			}

			if (vizType is VizTypeDouble)
			{
				return ((vizType as VizTypeDouble).OrigValue.ToArray()).Select(v => (object)v).ToList();
			}

			return null;
		}

		public void Dispose()
		{
			Dispose(true);
			// The Dispose(bool) pattern; no finalizer work is left, so finalization is suppressed.
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_errorEntries != null)
				{
					foreach (Tuple<ReportingReason, VizTypeSingle, VizTypeSingle, ComparisonCondition> reportEntry in _errorEntries)
					{
						// The strategy disposes the value objects handed to AddReportEntry, so
						// callers must not use them afterwards.
						reportEntry.Item2?.Dispose();
						reportEntry.Item3?.Dispose();
					}

					// After clearing, HasEntries is false and GetReport and GetSummary return
					// empty results.
					_errorEntries.Clear();
				}
			}
		}

		private string GetValueName(VizTypeSingle vizTypeSingle)
		{
			// Index-style names get the parent name appended: "[2]" under "Cell" becomes "[2]
			// Cell", which the summary regex later splits back to "Cell". With no parent the bare
			// name stays.
			if (vizTypeSingle.Name.StartsWith("[") && vizTypeSingle.Name.EndsWith("]") && vizTypeSingle.Parent!=null)
			{
				return vizTypeSingle.Name + " " + vizTypeSingle.Parent.Name;
			}

			return vizTypeSingle.Name;
		}
	}

	/// <summary>
	/// Read-only description of a compared value, set once through the constructor.
	/// </summary>
	public class ComparisonObjectDescription
	{
		public ComparisonObjectDescription(string identifier, string component, string quantity, string unitSymbol,
			Type type)
		{
			_identifier = identifier;
			_component = component;
			_quantity = quantity;
			_unitSymbol = unitSymbol;
			_type = type;
		}

		private readonly string _component;    
		private readonly string _identifier;  
		private readonly string _quantity;  
		private readonly Type _type;  
		private readonly string _unitSymbol;  

		public string Identifier
		{
			get { return _identifier; }
		}

		public string Component
		{
			get { return _component; }
		}

		public string Quantity
		{
			get { return _quantity; }
		}

		public string UnitSymbol
		{
			get { return _unitSymbol; }
		}

		public Type Type
		{
			get { return _type; }
		}
	}

	public class ReportEntry
	{
		/// <summary>
		/// Missing-entry form: condition, timeline and both value lists stay null.
		/// </summary>
		public ReportEntry(
			ReportingReason reportingReason, 
			ComparisonObjectDescription objectDescription,
			bool isTransient)
			:this(reportingReason, objectDescription, isTransient, null, null, null, null)
		{
		}

		/// <summary>
		/// Values-different form; the lists are stored as given, not copied.
		/// </summary>
		public ReportEntry(
			ReportingReason reportingReason, 
			ComparisonObjectDescription objectDescription, 
			bool isTransient, 
			ComparisonCondition condition, 
			IList<float> timeLine, 
			IList<object> referenceValueList, 
			IList<object> targetValueList)
		{
			_reportingReason    = reportingReason;
			_objectDescription  = objectDescription;
			_isTransient        = isTransient;
			_comparisonCondition= condition;
			_timeLine           = timeLine;
			_referenceValueList = referenceValueList;
			_targetValueList    = targetValueList;
		}

		private readonly ReportingReason              _reportingReason;
		private readonly IList<object>                _referenceValueList;
		private readonly IList<object>                _targetValueList;
		private readonly ComparisonObjectDescription  _objectDescription;
		private readonly bool                         _isTransient;
		private readonly ComparisonCondition          _comparisonCondition;
		private readonly IList<float>                 _timeLine;

		public ReportingReason ErrorReason
		{
			get { return _reportingReason; }
		}

		public IList<object> ReferenceValueList
		{
			get { return _referenceValueList; }
		}

		public IList<object> TargetValueList
		{
			get { return _targetValueList; }
		}

		public ComparisonObjectDescription ObjectDescription
		{
			get { return _objectDescription; }
		}

		public IList<float> TimeLine
		{
			get
			{
				return _timeLine;
			}
		}

		public bool IsTransient
		{
			get
			{
				return _isTransient;
			}
		}

		public ComparisonCondition Condition
		{
			get { return _comparisonCondition; }
		}
	}

	/// <summary>
	/// ReportEntryComparer for sorting purposes.
	/// </summary>
	public class ReportEntryComparer : IComparer<Tuple<ReportingReason, VizTypeSingle, VizTypeSingle, ComparisonCondition>>
	{
		public int Compare(Tuple<ReportingReason, VizTypeSingle, VizTypeSingle, ComparisonCondition> x, Tuple<ReportingReason, VizTypeSingle, VizTypeSingle, ComparisonCondition> y)
		{
			// Reference is preferred over target, as in GetFirstVizType, so entries of any reason
			// sort together.
			var xTopLevelNode = (x.Item2 ?? x.Item3).TryGetTaggedNode("Component");
			var yTopLevelNode = (y.Item2 ?? y.Item3).TryGetTaggedNode("Component");

			var cmp = VizTypeBase.CompareVizTypesForSorting(xTopLevelNode, yTopLevelNode);

			// Entries under different Component nodes order by those nodes; only ties fall through
			// to comparing the values themselves.
			if (cmp != 0)
			{
				return cmp;
			}

			// deep compare
			return VizTypeBase.CompareVizTypesForSorting(x.Item2 ?? x.Item3, y.Item2 ?? y.Item3);
		}
	}
}
