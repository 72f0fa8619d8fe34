// The support types of StringDecryptor and StateMachines.ThreadIterator that the source names and
// does not hold. They have the shape the build needs only: the decoder's key sequence and its
// encrypted string resource are not in the source, so nothing here decodes a string.

internal interface ThreadStateBase<T> {
    ICursor<T> au();
}

internal interface IDecodeState {
    void __ndd43d1e9c46130478d077dcc();
}

internal interface ICursor<T> : IDecodeState {
    T ag();
}

internal interface IAdvanceable {
    bool ag();
}

internal interface IPhaseTracker {
}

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
        ICursor<int> ThreadStateBase<int>.au() {
            return this;
        }

        bool IAdvanceable.ag() {
            return false;
        }

        int ICursor<int>.ag() {
            return this.current;
        }

        void IDecodeState.__ndd43d1e9c46130478d077dcc() {
        }
    }
}
