using System.Windows.Forms;
using System.Diagnostics;

internal static partial class StateMachines {
    internal sealed partial class ThreadIterator : ThreadStateBase<int>, IDecodeState, ICursor<int>, IPhaseTracker, IAdvanceable {
        private int state;
        private int current;
        private int initialThreadId;
        private int workingPosition;
        public int position;

        [System.Diagnostics.DebuggerHidden]
        public ThreadIterator(int initialState) {
            this.state = initialState;
            this.initialThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
        }
    }
}
