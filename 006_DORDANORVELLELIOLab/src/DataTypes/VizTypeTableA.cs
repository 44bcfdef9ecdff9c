/*
 * Table node type adding nothing beyond VizTypeNode.
 */
namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class VizTypeTableA : VizTypeNode
    {
        
    }
}
