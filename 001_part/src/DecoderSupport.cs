// The support members of StringDecryptor and StateMachines.ThreadIterator that the source names and
// does not hold. They have the shape the build needs only: the decoder's key sequence and its
// encrypted string resource are not in the source, so nothing here decodes a string.

internal static class q {
    internal static long bu() {
        return 0L;
    }
}

internal static partial class StringDecryptor {
    [System.Flags]
    private enum DecoderFlags {
        Reflected = 1,
        Unverified = 2,
        Verified = 16
    }
}

internal static partial class StateMachines {
    internal sealed partial class ThreadIterator {
        // The key sequence is not in the source: the iterator yields nothing.
        System.Collections.Generic.IEnumerator<int> System.Collections.Generic.IEnumerable<int>.GetEnumerator() {
            return this;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return this;
        }

        bool System.Collections.IEnumerator.MoveNext() {
            return false;
        }

        int System.Collections.Generic.IEnumerator<int>.Current {
            get { return this.current; }
        }

        object System.Collections.IEnumerator.Current {
            get { return this.current; }
        }

        void System.Collections.IEnumerator.Reset() {
            throw new System.NotSupportedException();
        }

        void System.IDisposable.Dispose() {
        }
    }
}
