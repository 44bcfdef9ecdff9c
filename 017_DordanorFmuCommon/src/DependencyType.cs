/*
 * Lists the four kinds of dependency the module distinguishes between.
 */
namespace Dordanor.Fmu.Common
{
   public enum DependencyType
   {
      Component,
      Medium,
      RuntimeDependency,
      PluginDll
   }
}
