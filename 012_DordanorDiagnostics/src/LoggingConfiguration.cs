/*
 * Static helpers that change NLog's global configuration at run time: look up a target, add one,
 * add a rule routing a level range and logger name pattern to it, or remove a target with its
 * rules. Targets come in as object and must be NLog Targets; changes are serialized on Locker,
 * lookups are not.
 */
using System;
using System.Linq;
using NLog;
using NLog.Config;
using NLog.Targets;
using NLogLoggingConfiguration = NLog.Config.LoggingConfiguration;

namespace Dordanor.Diagnostics
{
    public class LoggingConfiguration
    {
        private static readonly object Locker = new object();

        /// <summary>
        /// False when there is no configuration, no target of that name, or one of another type.
        /// </summary>
        public static bool TryFindTargetByName<TTargetType>(string targetName, out TTargetType target) where TTargetType : class
        {
            var loggingTarget = NLog.LogManager.Configuration?.FindTargetByName(targetName);
            target = loggingTarget as TTargetType;
            return target != null;
        }

        public static void AddTarget(object target)
        {
            lock (Locker)
            {
                if (!(target is Target nLogTarget))
                    throw new ArgumentException("target");

                // Adding a target alone routes nothing to it; a rule from AddRule does that.
                LogManager.Configuration.AddTarget(nLogTarget);
            }
        }

        public static void RemoveTarget(string targetName)
        {
            lock (Locker)
            {
                if (!string.IsNullOrEmpty(targetName) && LogManager.Configuration != null)
                {
                    var target = LogManager.Configuration.AllTargets.FirstOrDefault(el => el.Name == targetName);

                    if (target != null)
                    {
                        // Whole rules that reference the target are removed, even ones that also
                        // feed other targets.
                        var rules = LogManager.Configuration.LoggingRules.Where(el => el.Targets.Contains(target)).ToList();
                        foreach (var rule in rules)
                        {
                            LogManager.Configuration.LoggingRules.Remove(rule);
                        }

                        LogManager.Configuration.RemoveTarget(targetName);
                        // Loggers created earlier keep their old target lists until this runs.
                        LogManager.ReconfigExistingLoggers();
                    }
                }
            }

        }

        public static void AddRule(Dordanor.Diagnostics.LogLevel minLevel, Dordanor.Diagnostics.LogLevel maxLevel, object target, string loggerNamePattern)
        {
            lock (Locker)
            {
                if (!(target is Target nLogTarget))
                    throw new ArgumentException("target");

                LogManager.Configuration.AddRule(NLog.LogLevel.FromOrdinal((int)minLevel), NLog.LogLevel.FromOrdinal((int) maxLevel), nLogTarget, loggerNamePattern);
                LogManager.ReconfigExistingLoggers();
            }
        }
    }
}
