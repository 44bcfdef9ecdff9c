using System;
using System.Collections.Generic;
using Dordanor.Diagnostics;
using Dordanor.Diagnostics.ExtensionMethods;
using Xunit;

namespace Basics.Tests
{
    public class DiagnosticsTests
    {
        // L10: callback target added and ruled at run time, logger facade over NLog, target removed.
        [Fact]
        public void L10_LoggerFacadeCallbackTargetAndConfiguration()
        {
            NLog.LogManager.Configuration = new NLog.Config.LoggingConfiguration();
            var received = new List<string>();
            var target = LoggingTargets.CreateCallbackFunctionLoggingTarget(LoggingTargets.OnMessageCallbackTarget);
            target.OnMessage = (member, message, data, level) => received.Add($"{level}|{member}|{message}");
            LoggingConfiguration.AddTarget(target);
            LoggingConfiguration.AddRule(LogLevel.Info, LogLevel.Fatal, target, "*");
            Assert.True(LoggingConfiguration.TryFindTargetByName<ICallbackFunctionLoggingTarget>(LoggingTargets.OnMessageCallbackTarget, out _));

            ILogger logger = Logger.GetLogger("L10");
            logger.Info("started");
            logger.Debug(CallerMemberInfo.Create(), "below the rule");
            logger.Error(new InvalidOperationException("boom"), "failed");
            logger.Warn(CallerMemberInfo.Create(), "hidden", AdditionalMessageData.Create("", MessageClassifications.System, "", DateTime.Now));
            LoggingConfiguration.RemoveTarget(LoggingTargets.OnMessageCallbackTarget);
            logger.Info("after removal");

            var member = nameof(L10_LoggerFacadeCallbackTargetAndConfiguration);
            Assert.Equal(new[] { $"Info|{member}|started", $"Error|{member}|failed" }, received);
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
