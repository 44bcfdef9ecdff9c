/*
 * Holds one component and one logger, and answers queries about the component's signal-path
 * connectors by string id. Each id string is wrapped in an IdentifierBase and resolved through
 * ComponentModel.FindConnector. The value getters mark the connector as a sensor and fall back to
 * a default when the connector is absent, has an unfitting bound type, or throws
 * InvalidOperationException on read. Disposing clears the held references, after which the getters
 * return defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using Dordanor.Diagnostics;
using Dordanor.Net.Physics.Units;
using DORDANOR.Common.Core;
using DORDANOR.VELLELIO.Components;
using DORDANOR.VELLELIO.Components.View;
using DORDANOR.VELLELIO.Components.Connectors;

/*
This class is a simple wrapper to hide a Managed object reference and it's members from unmanaged code.
*/
public class MA_Ref_GenericComponentWrapper : IDisposable
{
	private IVellelioComponent pMaComponent_;
	private ILogger logger_;

	/// <summary>
	/// Clears only the component; used on the non-disposing path of Dispose.
	/// </summary>
	private void ReleaseComponent()
	{
		pMaComponent_ = null;
	}

	public MA_Ref_GenericComponentWrapper(IVellelioComponent pMaComponent, ILogger logger)
	{
		pMaComponent_ = pMaComponent;
		logger_ = logger;
	}

	private void ReleaseReferences()
	{
		pMaComponent_ = null;
		logger_ = null;
	}

	public IVellelioComponent GetGenericComponent()
	{
		return pMaComponent_;
	}

	public SignalPathConnector GetSignalPathConnectorOfComponent(string ma_connectorIdAsString)
	{
		// After Dispose the component is null, so this returns null instead of throwing.
		if (pMaComponent_ == null)
			return null;
		IIdentifier connectorId = new IdentifierBase(ma_connectorIdAsString);
		// FindConnector's result is cast directly, so a connector of another kind throws
		// InvalidCastException.
		return (SignalPathConnector)pMaComponent_.ComponentModel.FindConnector(connectorId);
	}

	public IEnumerable<SignalPathConnector> GetSignalPathConnectorsOfComponent()
	{
		IVellelioComponent component = pMaComponent_;
		if (component != null)
			return component.ComponentModel.Connectors.OfType<SignalPathConnector>();
		return new List<SignalPathConnector>();
	}

	public static string GetCaptionOfSignalPathConnector(IVellelioComponent pMaComponent, string ma_connectorIdAsString)
	{
		if (pMaComponent != null)
		{
			IIdentifier connectorId = new IdentifierBase(ma_connectorIdAsString);
			SignalPathConnector connector = (SignalPathConnector)pMaComponent.ComponentModel.FindConnector(connectorId);
			ModelingContext context = connector.Context;
			// Signal-context connectors are looked up in the Default view model.
			if (context == ModelingContext.Signal)
				context = ModelingContext.Default;
			IVellelioComponentPart2DViewModel viewModel = pMaComponent.ViewModels2D[context];
			if (viewModel != null)
			{
				foreach (ISignalPathConnectorViewModel connectorViewModel in viewModel.SignalPathConnectors)
				{
					// Matches by comparing the view model id's string form with the given string;
					// the first match wins.
					if (connectorViewModel.Id.ToString() == ma_connectorIdAsString)
						return connectorViewModel.ConnectorName;
				}
			}
		}
		// Empty string when the component is null, no view model exists, or no connector view
		// model matches.
		return "";
	}

	public string GetCaptionOfSignalPathConnector(string ma_connectorIdAsString)
	{
		return GetCaptionOfSignalPathConnector(pMaComponent_, ma_connectorIdAsString);
	}

	public double GetDoubleValue(string ma_connectorIdAsString)
	{
		// NaN is returned when no numeric value could be read.
		double value = double.NaN;
		SignalPathConnector connector = GetSignalPathConnectorOfComponent(ma_connectorIdAsString);
		if (connector != null)
		{
			// Set before any type check, so the flag is raised even when no value is returned.
			connector.IsUsedAsSensor = true;
			if (connector.BoundPropertyType != typeof(string))
			{
				try
				{
					// An InvalidOperationException from the read is swallowed, leaving NaN.
					value = connector.GetValue<IQuantity>().Value;
				}
				catch (InvalidOperationException)
				{
				}
			}
		}
		return value;
	}

	public bool GetBooleanValue(string ma_connectorIdAsString)
	{
		bool value = false;
		SignalPathConnector connector = GetSignalPathConnectorOfComponent(ma_connectorIdAsString);
		if (connector != null)
		{
			connector.IsUsedAsSensor = true;
			// Only bool-bound connectors are read; any other bound type returns false.
			if (connector.BoundPropertyType == typeof(bool))
			{
				try
				{
					value = connector.GetValue<bool>();
				}
				catch (InvalidOperationException)
				{
				}
			}
		}
		return value;
	}

	/// <summary>
	/// Example: caption "Inlet" on component id "C1" yields "Inlet(C1)". Requires a set component,
	/// since reading Id on null throws.
	/// </summary>
	private string CreateCaption(string ma_connectorIdAsString)
	{
		string caption = GetCaptionOfSignalPathConnector(pMaComponent_, ma_connectorIdAsString);
		string componentId = pMaComponent_.Id.ToString();
		return caption + "(" + componentId + ")";
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose(bool disposing)
	{
		// disposing clears the component and the logger; the finalizer path clears only the
		// component.
		if (disposing)
			ReleaseReferences();
		else
			ReleaseComponent();
	}

	public void Dispose()
	{
		Dispose(true);
		// Prevents a derived finalizer from calling Dispose(false) after explicit disposal.
		GC.SuppressFinalize(this);
	}
}
