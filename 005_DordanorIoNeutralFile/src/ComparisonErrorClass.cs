/*
 * Labels the outcome of a single object comparison, numbered from 1.
 */
namespace Dordanor.Io.NeutralFile {
    public enum ComparisonErrorClass {
        ValuesAreEqual = 1,
        ValuesAreNotEqual = 2,
        ObjectIsMissingInReference = 3,
        ObjectIsMissingInComparisonObject = 4
    }
}
