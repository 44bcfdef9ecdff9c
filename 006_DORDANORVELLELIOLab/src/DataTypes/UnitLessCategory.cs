namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// The unit less category Name. Unit less may contain unit names like {s}
    /// </summary>
    public static class UnitLessCategory
    {
        /// <summary>
        /// All three use the en dash. The fields are static and not readonly.
        /// </summary>
        public static string Name = "–";

        public static string BracketName = "[–]";

        public static string SiName = "–";
    }
}
