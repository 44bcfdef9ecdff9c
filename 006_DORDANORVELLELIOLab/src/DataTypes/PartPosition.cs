/*
 * Holds immutable grid coordinates. The base row and column can only be built through a derived
 * type, such as the physical position, which adds a layer.
 */
namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class PartPosition
    {
        public readonly int Row;
        public readonly int Colomn;

        protected PartPosition(int row, int colomn)
        {
            this.Row = row;
            this.Colomn = colomn;
        }
    }
    
    public class PartPositionPhysical : PartPosition
    {
        public readonly int Layer;
        public PartPositionPhysical(int row, int colomn, int layer) : base(row, colomn)
        {
            this.Layer = layer;
        } 
    }
}
