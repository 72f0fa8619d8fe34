/*
 * Declares ThreadIterator, an int enumerator whose constructor records an initial state and the
 * creating thread's id; StringDecryptor sets position to its seed and folds every yielded value
 * into its key.
 */
using System.Windows.Forms;
using System.Diagnostics;

internal static partial class StateMachines {
    internal sealed partial class ThreadIterator : System.Collections.Generic.IEnumerable<int>, System.IDisposable, System.Collections.Generic.IEnumerator<int>, System.Collections.IEnumerable, System.Collections.IEnumerator {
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
