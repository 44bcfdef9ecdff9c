namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Delegate for comaring function on VizTypeBase level.
    /// </summary>
    /// <param name="item1">First operand.</param>
    /// <param name="item2">Second operand.</param>
    /// <returns><c>0</c> if item1 is equal to item2, <c> less than 0</c> if item2 is greater than item1, <c>greater than 0 </c> if item1 is greater than item2.</returns>
    public delegate int VizTypeComparer(VizTypeBase item1, VizTypeBase item2);
}
