/*
 * Tests the options presenter against the refresh timers, the connected server service and the
 * event aggregator. The constructor points the config directory at the test folder and reads the
 * current options into _saved before any test changes them. Dispose writes those values back
 * through a fresh presenter, then restores the environment variable, so the save still lands in
 * the test folder. Options builds a presenter over a minimal view and checks that the presenter
 * set itself as the view's model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.IntegrationServers.Events;
using FendeVel.Unity.IntegrationServers.Services;
using FendeVel.Unity.IntegrationServers.Views.DMSOptions;
using Xunit;

namespace FendeVel.Unity.IntegrationServers.Tests
{
    /// <summary>The options page, and the refresh timer and server settings it drives.</summary>
    public class OptionsTests : IDisposable
    {
        /// <summary>
        /// Only Model is needed, and the presenter is expected to set it to itself.
        /// </summary>
        private class OptionsView : IDMSOptionsView
        {
            public object Model { get; set; }
        }

        private readonly Env _env = new Env();
        private readonly DMSOptionsPresenter _saved;
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the variable's value
        /// from before the test changed it.
        /// </summary>
        private readonly string _configDir = Environment.GetEnvironmentVariable("FENDEVEL_CONFIG_DIR");

        public OptionsTests()
        {
            Environment.SetEnvironmentVariable("FENDEVEL_CONFIG_DIR", Path.Combine(_env.Folder, "config"));
            // The baseline is read after the variable change, from the test's own config folder.
            _saved = Options();
        }

        public void Dispose()
        {
            // Puts back the user's settings as they were before the test.
            DMSOptionsPresenter restore = Options();
            restore.IsAutoRefresh = _saved.IsAutoRefresh;
            restore.IntervalAutoRefresh = _saved.IntervalAutoRefresh;
            restore.IsOperationTimeout = _saved.IsOperationTimeout;
            restore.IntervalOperationTimeout = _saved.IntervalOperationTimeout;
            restore.IsRTTimeout = _saved.IsRTTimeout;
            restore.IntervalRTTimeout = _saved.IntervalRTTimeout;
            restore.IsUseGARRETRALicense = _saved.IsUseGARRETRALicense;
            restore.Save();
            Environment.SetEnvironmentVariable("FENDEVEL_CONFIG_DIR", _configDir);
        }

        private DMSOptionsPresenter Options()
        {
            var view = new OptionsView();
            var presenter = new DMSOptionsPresenter(_env.Events, view);
            // Same checks identity, so the view must hold this exact presenter.
            Assert.Same(presenter, view.Model);
            return presenter;
        }

        [Fact]
        public void SavedOptions_ReachTheTimerAndTheConnectedServers_AndAreReadBack()
        {
            DataMgmtServerService dms = _env.Connected();
            ITimerService timer = _env.Container.Resolve<ITimerService>();
            // The timer comes from the container and is marked signed in before the options
            // change.
            timer.IsLoggedIn = true;
            var changed = new List<string>();
            // Each OptionChangedEvent carries a list of option names, which are collected here to
            // see what Save reported.
            _env.Events.GetEvent<OptionChangedEvent>().Subscribe(o => changed.AddRange(o));

            DMSOptionsPresenter options = Options();
            // Negating the baseline guarantees a change whatever it was. The auto-refresh interval
            // is left alone, so its name must not be reported.
            options.IsAutoRefresh = !_saved.IsAutoRefresh;
            options.IsOperationTimeout = true;
            options.IntervalOperationTimeout = _saved.IntervalOperationTimeout + 5;
            options.IsUseGARRETRALicense = true;
            options.Save();

            Assert.Contains(DMSOptionsPresenter.IS_AUTO_REFRESH, changed);
            Assert.DoesNotContain(DMSOptionsPresenter.INTERVAL_AUTO_REFRESH, changed);
            // After Save, the timer's activity follows the new flag, and the connected service has
            // the new timeout and the license flag.
            Assert.Equal(!_saved.IsAutoRefresh, timer.IsActive);
            Assert.Equal(_saved.IntervalOperationTimeout + 5, dms.Timeout);
            Assert.True(dms.IsGarretraEnv);

            // A fresh presenter reads the saved values back from the config folder.
            DMSOptionsPresenter reread = Options();
            Assert.Equal(!_saved.IsAutoRefresh, reread.IsAutoRefresh);
            Assert.True(reread.IsUseGARRETRALicense);

            changed.Clear();
            // Saving values equal to those already stored reports no changed options.
            reread.Save();
            Assert.Empty(changed);
        }

        [Fact]
        public void RefreshTimer_TicksOnlyWhenActiveAndSignedIn_AndOnlyTheMainTimerAsksForARefresh()
        {
            DMSOptionsPresenter options = Options();
            options.IsAutoRefresh = true;
            // A small interval keeps the expected tick inside the waits below.
            options.IntervalAutoRefresh = 1;
            options.Save();
            int refreshes = 0;
            // The handler runs on the publishing thread, which is the timer's thread, and the last
            // argument keeps a strong reference to it. Interlocked keeps increments from different
            // threads from being lost.
            _env.Events.GetEvent<RefreshDMSEvent>().Subscribe(o => Interlocked.Increment(ref refreshes), Microsoft.Practices.Composite.Presentation.Events.ThreadOption.PublisherThread, true);

            var timer = new TimerService(_env.Events);
            var ticked = new ManualResetEvent(false);
            timer.TimerTick += s => ticked.Set();
            timer.Start();
            // While not signed in, the started timer must not tick within 1.5 seconds.
            Assert.False(ticked.WaitOne(1500));

            timer.IsLoggedIn = true;
            timer.Start();
            // After signing in and restarting, a tick is expected within 3 seconds, and the main
            // timer's ticks publish RefreshDMSEvent.
            Assert.True(ticked.WaitOne(3000));
            timer.Stop();
            Assert.True(refreshes > 0);

            var historyTimer = new RunHistoryTimerService(_env.Events);
            var historyTicked = new ManualResetEvent(false);
            historyTimer.TimerTick += s => historyTicked.Set();
            // Even with IsPublishingRefreshEvent set, the run history timer's ticks are expected
            // not to publish RefreshDMSEvent. The count is compared after both timers are
            // disposed.
            historyTimer.IsPublishingRefreshEvent = true;
            int before = refreshes;
            historyTimer.Start();
            Assert.True(historyTicked.WaitOne(3000));
            historyTimer.Dispose();
            timer.Dispose();
            Assert.Equal(before, refreshes);
        }

        [Fact]
        public void RefreshExpandAndFind_AreAskedOfTheNavigationTreeByEvents()
        {
            // ExpandAll, FindInLeftPane and Refresh are expected to act by publishing events,
            // which the three subscriptions below record.
            var behaviors = new FendeVel.Unity.IntegrationServers.Commands.ManagementServerCommandBehaviors(_env.Container, _env.Events, null);
            DataMgmtServerService dms = _env.Connected();
            var folders = dms.GetRequiredFolders();
            var expanded = new List<FendeVel.Unity.Common.Objects.IDMSEntity>();
            var found = new List<FendeVel.Unity.Common.Objects.IDMSEntity>();
            int refreshes = 0;
            // The true argument keeps strong references, so the lambdas stay subscribed for the
            // whole test.
            _env.Events.GetEvent<ExpandDMSEntityInDMSTreeEvent>().Subscribe(e => expanded.Add(e), true);
            _env.Events.GetEvent<FendeVel.Unity.Common.Events.FindDMSEntityInDMSTreeEvent>().Subscribe(e => found.Add(e), true);
            _env.Events.GetEvent<RefreshDMSEvent>().Subscribe(o => refreshes++, true);

            behaviors.ExpandAll(folders);
            behaviors.FindInLeftPane(folders[1]);
            // A null entity is expected to publish no find event, so only folders[1] is found.
            behaviors.FindInLeftPane(null);
            behaviors.Refresh();

            // Equal compares the sequences, so one expand event per folder is expected, in the
            // folders' order.
            Assert.Equal(folders, expanded);
            Assert.Same(folders[1], found.Single());
            Assert.Equal(1, refreshes);
        }
    }
}
