/*
 * Contract for a data target identified by a settable file name.
 */
namespace Dordanor.Fmu.Common
{
   public interface IDataTarget
   {
      string FileName
      {
         get;
         set;
      }
   }
}
