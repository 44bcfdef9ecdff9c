/*
 * Immutable record of comparing two document objects: the reference side, the comparison side,
 * whether they matched, and an error class. Either side may be null to mark an object found on
 * only one side, but not both. When both are given they must share the exact runtime type.
 */
using System;

namespace Dordanor.Io.NeutralFile
{
	public sealed class ComparisonResult
	{
	    private readonly IDocumentObject _referenceObject;
		private readonly IDocumentObject _comparisonObject;
		private readonly bool _isEqual;
	    private readonly ComparisonErrorClass _errorClass;

	    public ComparisonResult(IDocumentObject referenceObject, IDocumentObject comparisonObject, bool isEqual, ComparisonErrorClass errorClass)
		{
		    if (referenceObject == null && comparisonObject == null)
		        throw new ArgumentNullException();

		    // GetType is compared exactly, so an instance of a subclass is rejected when compared
		    // against its base type.
		    if (referenceObject != null &&
		        comparisonObject != null &&
		        referenceObject.GetType() != comparisonObject.GetType())
		        throw new InvalidOperationException(
		            "The referenceObject and the comparisonObject comparison objects are not from same type.");

		    _referenceObject = referenceObject;
			_comparisonObject = comparisonObject;
			_isEqual = isEqual;
		    _errorClass = errorClass;
		}


		public bool IsEqual => _isEqual;

	    public bool IsValueType => _referenceObject.GetType() == typeof(Value);

	    public IDocumentObject GetReferenceObject()
		{
			return _referenceObject;
		}

	    public IDocumentObject GetComparisonObject()
	    {
	        return _comparisonObject;
	    }

	    public ComparisonErrorClass ComparisonError => _errorClass;
	}
}
