namespace DORDANOR.VELLELIO.Lab.DataTypes
{
	///<summary>Holds the printer selected for printing.</summary> 
	public class VizPrintDataModel
	{
		/// <summary>
		/// Null until a printer is chosen.
		/// </summary>
		private string _SelectedPrinter;
		public string SelectedPrinter { get => _SelectedPrinter; set => _SelectedPrinter = value; }
	}
}
