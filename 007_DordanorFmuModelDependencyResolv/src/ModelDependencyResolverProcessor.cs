using Dordanor.Fmu.Common;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Unity;

namespace Dordanor.Fmu.ModelDependencyResolver
{
  /// <summary>
  /// Provides methods for resolving dependencies of an FMU.
  /// The processor has different model dependency resolvers to determine all dependencies of an FMU.
  /// </summary>
  public class ModelDependencyResolverProcessor : IModelDependencyResolverAsync
  {
    private readonly CancellationTokenSource _cancellationTokenSource;
    private readonly IEnumerable<IModelDependencyResolver> _modelDependencyResolvers;

    public ModelDependencyResolverProcessor(IEnumerable<IModelDependencyResolver> modelDependencyResolvers)
    {
      _cancellationTokenSource = new CancellationTokenSource();

      _modelDependencyResolvers = modelDependencyResolvers;
    }

    /// <summary>
    /// Used by Unity.
    /// </summary>
    /// <param name="unityContainer"></param>
    [Unity.InjectionConstructor]
    public ModelDependencyResolverProcessor(Unity.IUnityContainer unityContainer) :
      this(unityContainer?.ResolveAll<IModelDependencyResolver>())
    {
    }

    #region Private Member

    /// <summary>
    /// Task.Run moves the synchronous Read off the caller's thread so that several resolvers run in
    /// parallel.
    /// </summary>
    private static async Task<Dictionary<string, DependencyType>> RunSpecializedResolver(
      IModelDependencyResolver specializedResolver, IDataSource dataSource)
    {
      return await Task.Run(() => specializedResolver.Read(dataSource));
    }
    #endregion Private Member


    #region IModelDependencyResolver
    public void Cancel()
    {
      // A repeated Cancel returns early, so AsyncCompleted with the cancelled flag is raised at
      // most once.
      if (_cancellationTokenSource.IsCancellationRequested)
      {
        return;
      }

      _cancellationTokenSource.Cancel();
      
      AsyncCompleted?.Invoke(this, new System.ComponentModel.AsyncCompletedEventArgs(null, true, null));
    }

    public event System.ComponentModel.ProgressChangedEventHandler ProgressChanged;

    public event System.ComponentModel.AsyncCompletedEventHandler AsyncCompleted;

    /// <summary>
    /// Reads the function model dependency files.
    /// </summary>
    /// <param name="dataSource">Contains the information of a FMU.</param>
    /// <returns>A <see cref="Dictionary{T_KEY,T_VALUE}"/> of all dependencies. The key is a path to the dependency and the value is the type of the dependency.</returns>
    public async Task<Dictionary<string,DependencyType>> ReadAsync(IDataSource dataSource)
    {
      var accumulatedResult = new Dictionary<string, DependencyType>();

      var resolveTasks = _modelDependencyResolvers
        .Select(resolver => RunSpecializedResolver(resolver, dataSource))
        .ToList();

      // Fixed before the loop starts so the percentage has a stable denominator; with three
      // resolvers, finishing the first reports 100 * 1 / 3 = 33.
      var nTasksOnBegin = resolveTasks.Count;

      // With no resolvers registered, the loop is skipped and an empty dictionary is returned
      // after AsyncCompleted.
      while(resolveTasks.Any())
      {
        // Results are merged in completion order, not registration order, so each resolver must
        // produce distinct keys.
        var finishedTask = await Task.WhenAny(resolveTasks);

        _cancellationTokenSource.Token.ThrowIfCancellationRequested();

        // Accessing Result on a faulted task rethrows, so one failing resolver ends the whole read
        // and the remaining results are discarded.
        if(finishedTask.Result != null && finishedTask.Result.Count > 0)
        {
          foreach(var kvp in finishedTask.Result)
          {
            // Add throws on a duplicate path, so two resolvers that report the same file make the
            // whole read fail.
            accumulatedResult.Add(kvp.Key, kvp.Value);
          }
        }

        resolveTasks.Remove(finishedTask);

        // Progress is not reported for the last task; AsyncCompleted signals the end instead of a
        // 100 percent progress event.
        if(resolveTasks.Count > 0)
        {
          ProgressChanged?.Invoke(this,
            new System.ComponentModel.ProgressChangedEventArgs((100 * (nTasksOnBegin - resolveTasks.Count)) / nTasksOnBegin, null));
        }
      }

      _cancellationTokenSource.Token.ThrowIfCancellationRequested();

      AsyncCompleted?.Invoke(this,
        new System.ComponentModel.AsyncCompletedEventArgs(null, false, null));

      return accumulatedResult;
    }

    #endregion IModelDependencyResolver
  }
}
