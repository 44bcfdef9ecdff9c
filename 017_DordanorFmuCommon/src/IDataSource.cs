/*
 * Contract for a data source identified by a settable file name.
 */
namespace Dordanor.Fmu.Common
{
   public interface IDataSource
   {
      string FileName
      {
         get;
         set;
      }
   }
}
