/*
 * Worksheet component that only passes its type and component IDs to VizTypeComponent.
 */
namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class VizTypeComponentExcelWorksheet : VizTypeComponent
    {
        public VizTypeComponentExcelWorksheet(string typeId, string componentId) : base(typeId, componentId)
        {
        }
    }
}
