/*
 * Tests of the logging facade over NLog. Capture replaces the process-wide NLog configuration,
 * adds the named callback target with a rule from the given level up to Fatal, and returns the
 * list that target fills with level|member|message strings. Each test then logs, removes the
 * target by name and compares the list. Because the configuration is global, each capture discards
 * what earlier tests set up, while the console logger test listens to that logger's own event
 * instead.
 */
using System;
using System.Collections.Generic;
using Dordanor.Diagnostics;
using Dordanor.Diagnostics.ExtensionMethods;
using Xunit;

namespace Basics.Tests
{
    public class DiagnosticsTests
    {
        // A callback target ruled from minLevel on a fresh configuration, collecting "level|member|message".
        private static List<string> Capture(LogLevel minLevel)
        {
            // Starting from an empty configuration keeps targets and rules of earlier tests from
            // adding entries to the list.
            NLog.LogManager.Configuration = new NLog.Config.LoggingConfiguration();
            var received = new List<string>();
            var target = LoggingTargets.CreateCallbackFunctionLoggingTarget(LoggingTargets.OnMessageCallbackTarget);
            target.OnMessage = (member, message, data, level) => received.Add($"{level}|{member}|{message}");
            LoggingConfiguration.AddTarget(target);
            LoggingConfiguration.AddRule(minLevel, LogLevel.Fatal, target, "*");
            return received;
        }

        // L10: callback target added and ruled at run time, logger facade over NLog, target removed.
        [Fact]
        public void L10_LoggerFacadeCallbackTargetAndConfiguration()
        {
            var received = Capture(LogLevel.Info);
            Assert.True(LoggingConfiguration.TryFindTargetByName<ICallbackFunctionLoggingTarget>(LoggingTargets.OnMessageCallbackTarget, out _));

            ILogger logger = Logger.GetLogger("L10");
            logger.Info("started");
            // Debug is below the Info rule, so nothing is collected.
            logger.Debug(CallerMemberInfo.Create(), "below the rule");
            logger.Error(new InvalidOperationException("boom"), "failed");
            // Warn passes the Info rule, yet the expected list leaves it out, so a message
            // carrying this System-classified data is not handed to the callback.
            logger.Warn(CallerMemberInfo.Create(), "hidden", AdditionalMessageData.Create("", MessageClassifications.System, "", DateTime.Now));
            LoggingConfiguration.RemoveTarget(LoggingTargets.OnMessageCallbackTarget);
            logger.Info("after removal");

            var member = nameof(L10_LoggerFacadeCallbackTargetAndConfiguration);
            // The member part is the test method name even for calls made without a
            // CallerMemberInfo, and the Error entry holds only the message text, not the
            // exception.
            Assert.Equal(new[] { $"Info|{member}|started", $"Error|{member}|failed" }, received);
        }

        // Trace asks NLog like every other level: a rule from Trace lets it through.
        [Fact]
        public void L10_TraceLogsUnderTraceRule()
        {
            var received = Capture(LogLevel.Trace);
            Logger.GetLogger("L10Trace").Trace(CallerMemberInfo.Create(), "step");
            LoggingConfiguration.RemoveTarget(LoggingTargets.OnMessageCallbackTarget);
            Assert.Equal(new[] { $"Trace|{nameof(L10_TraceLogsUnderTraceRule)}|step" }, received);
        }

        // The console logger prints and hands each event on, named after itself.
        [Fact]
        public void L10_ConsoleLoggerRaisesLogEvents()
        {
            var logger = new ConsoleLogger();
            NLog.LogEventInfo received = null;
            logger.LogEventReceived += info => received = info;
            logger.Warn("careful");
            Assert.Equal("careful", received.Message);
            Assert.Equal("ConsoleLogger", received.LoggerName);
            Assert.Equal(NLog.LogLevel.Warn, received.Level);
        }
    }
}
