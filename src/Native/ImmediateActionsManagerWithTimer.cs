/*
 * Queues actions in an ImmediateActionsManager and runs them all once 153 ms pass with no new
 * action. Each call restarts the timer, so a burst runs together.
 */
using System;
using System.Windows.Threading;
using DevExpress.Xpf.Editors;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class ImmediateActionsManagerWithTimer {
        private readonly ImmediateActionsManager manager = new ImmediateActionsManager(null);
        private readonly DispatcherTimer timer;

        public ImmediateActionsManagerWithTimer() {
            timer = new DispatcherTimer() {Interval = TimeSpan.FromMilliseconds(153)};
            timer.Tick+=OnTimerTick;
        }
       
        public void ExecuteAction(Action action) {
            if(timer.IsEnabled)
                timer.Stop();
            manager.EnqueueAction(action);
            timer.Start();
        }

        private void OnTimerTick(object sender, EventArgs e) {
            // Stopping first makes the tick one-shot until the next ExecuteAction.
            timer.Stop();
            manager.ExecuteActions();
        }
    }
}
