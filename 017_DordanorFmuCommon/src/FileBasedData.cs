/*
 * Holds a settable file name and serves as both data source and data target.
 */
namespace Dordanor.Fmu.Common
{
   public class FileBasedData : IDataSource, IDataTarget
   {
      public string FileName
      {
         get;
         set;
      }
   }
}
