/*
 * Turns numeric ids into strings read from an embedded resource stream. The static constructor
 * inspects the stack to set flags and callerSeed. The first DecodeString call opens the resource,
 * reads key material and derives streamKey from callerSeed, a q.bu value and a ThreadIterator
 * pass. Each id is mapped to a stream offset, and the record there is unmasked with a rolling key
 * stream and optionally the public key token. It is then decompressed if flagged and converted to
 * text. Results are cached, and once 33 are cached the reader and keys are dropped. The public
 * overload holds a lock on cache throughout.
 */
using System;
using System.Threading;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Runtime.Versioning;
using System.Text;
using System.IO;

internal static partial class StringDecryptor {
    /// <summary>
    /// Used only when the resource header's shared key length is 0; a value of -1 means every
    /// record stores its own key length.
    /// </summary>
    private static short perStringKeyLength;
    /// <summary>
    /// Set by the static constructor and consumed once by the next initialization, which resets it
    /// to 0, so later reinitializations start from 0.
    /// </summary>
    private static int callerSeed;
    /// <summary>
    /// Null both before the first decode and after the cache reaches 33 entries; a null reader is
    /// what triggers initialization.
    /// </summary>
    private static StringDecryptor.BinaryStreamReader reader;
    private static byte[] publicKeyToken;
    /// <summary>
    /// Bits accumulated from the stack checks. Its final value decides whether token mixing
    /// applies, whether ANSI decoding is allowed, whether the text is replaced by a formatted
    /// number, and whether the fixed three-character fallback is returned.
    /// </summary>
    private static int integrityState;
    /// <summary>
    /// Key derived at initialization and reused by later calls; its four bytes also unmask
    /// per-record key bytes.
    /// </summary>
    private static int streamKey;
    /// <summary>
    /// When non-null, every record uses this key and no per-record key is read.
    /// </summary>
    private static byte[] sharedKey;
    private static StringDecryptor.DecoderFlags flags;
    /// <summary>
    /// Capacity 33 doubles to 66 and rounds up to a 128-slot table. The table grows only past 64
    /// entries, so the 33-entry limit below never triggers a resize.
    /// </summary>
    private static StringDecryptor.StringCache cache;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static StringDecryptor() {
        int key, skipFrames;
        int seedA = -1602553444; int seedB = (-1543425255 + seedA); cache = new StringDecryptor.StringCache (33); skipFrames = 2;
        // StackTrace(2) skips two frames, and skipFrames drops to 0 so GetFrame(0) returns the
        // first frame after them. If that frame is null, the full trace's frame 1 is used instead.
        System.Diagnostics.StackFrame frame; System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace(skipFrames, false); skipFrames -= 2;
        frame = trace.GetFrame(skipFrames);
        int frameIndex = skipFrames;
        if (frame == null)
        {
            trace = new System.Diagnostics.StackTrace();
            frameIndex = 1;
            frame = trace.GetFrame(frameIndex);
        }
        // Each -~x equals x+1 and each ~-x equals x-1 in two's complement. For example, -~5 is 6
        // and ~-5 is 4, so these chains only shift the constants by small amounts.
        key = (~-~-(-~~-~(2146953111 - seedA - seedB)) ^ -~-~-~~-~(146707724 + seedA ^ seedB));
        System.Reflection.MethodBase method = (frame != null ? frame.GetMethod() : null);
        if (frame != null)
        {
            key ^= ~-~-(-~~-~(-767744434 - seedA - seedB));
        }
        System.Type declaringType = ((object) method != null ? method.DeclaringType : null);
        // A method declared on RuntimeMethodHandle sets Reflected. A frame with no declaring type
        // is settled by IsTrustedCaller, choosing Verified or Unverified. Any other type sets
        // Verified. Each branch XORs a different constant into key.
        if ((object) declaringType == (object) typeof (System.RuntimeMethodHandle))
        {
            key ^= ((seedA ^ 469315566) + seedB + skipFrames);
            flags |= StringDecryptor.DecoderFlags.Reflected;
        }
        else if ((object) declaringType == null)
        {
            if (IsTrustedCaller(trace, frameIndex))
            {
                flags = StringDecryptor.DecoderFlags.Verified | flags; key ^= (-~-~-~-~~-~(-1543449289 + seedA - seedB) - skipFrames);
            }
            else
            {
                key ^= (-~-~~-(-~-~~((469351179 ^ seedA) + seedB)));
                flags = StringDecryptor.DecoderFlags.Unverified | flags;
            }
        }
        else
        {
            flags = StringDecryptor.DecoderFlags.Verified | flags; key ^= (-~-~~-(-~~(-453588882 - seedA - seedB)) - skipFrames);
        }
        callerSeed = key + callerSeed;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static string DecodeString(int id) {
        // The cache object is read into a local once, so Exit releases the same object that Enter
        // locked.
        StringDecryptor.StringCache lockTarget = cache;
        System.Threading.Monitor.Enter(lockTarget);
        try
        {
            string cached = cache.Lookup(id);
            // Cache hits return without touching the stream; misses decode with caching enabled,
            // still inside the lock.
            if (cached != null) return cached; return DecodeString(id, true);
        }
        finally
        {
            System.Threading.Monitor.Exit(lockTarget);
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static string DecodeString(int id, bool cacheResult) {
        int seedA = 1110099849; int seedB = (seedA ^ -510946856); int keySeed, charCode; string result = null;
        while (true)
        {
            int header; System.Text.StringBuilder nameBuilder; byte[] decoded; int skipFrames, index, tokenIndex, checkState, keyIndex, offset; byte[] keyBytes; System.Diagnostics.StackFrame frame; int mix; System.Diagnostics.StackTrace trace; byte[] plain; bool suspicious; int charIndex; ushort keyStream; byte[] data;
            int plainLength; byte tokenByte; byte[] redirect; System.Collections.Generic.IEnumerator<int> cursor; char[] fallbackChars; byte[] keyCopy; int frameIndex; uint state; byte previous; short keyLength; int accumulator; System.Reflection.Assembly executingAssembly; System.Reflection.MethodBase method;
            System.Reflection.Assembly assembly; short sharedKeyLength; byte cipherByte; char[] chars; byte keyByte; System.Type declaringType; int dataLength; int derivedKey; bool compressed; int modded; bool isAnsi; int iteratorSeed; int initialMix; System.Reflection.AssemblyName assemblyName;
            int step; long timestamp; byte streamByte; bool noCache;
            if (reader == null)
            {
                executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                assembly = System.Reflection.Assembly.GetCallingAssembly();
                integrityState |= (-438006692 - seedA ^ seedB);
                // The manifest resource name is assembled from computed character codes, two per
                // 32-bit value except the last.
                nameBuilder = new System.Text.StringBuilder();
                charCode = (seedA + -2122928439 - seedB);
                nameBuilder.Append((char) (charCode >> 16)).Append((char) charCode);
                charCode = ((1045368379 ^ seedA) + seedB);
                nameBuilder.Append((char) (charCode >> 16)).Append((char) charCode);
                charCode = (-975946277 - seedA ^ seedB);
                nameBuilder.Append((char) (charCode >> 16)).Append((char) charCode);
                charCode = (seedA + -2122600749 - seedB);
                nameBuilder.Append((char) (charCode)).Append((char) (charCode >> 16));
                charCode = ((510922303 ^ seedA) + seedB);
                nameBuilder.Append((char) (charCode));
                int finalMix;
                System.IO.Stream resourceStream = executingAssembly.GetManifestResourceStream (nameBuilder.ToString());
                // Repeats the static constructor's stack inspection, but here the results are
                // folded into integrityState instead of callerSeed.
                skipFrames = 2; trace = new System.Diagnostics.StackTrace(skipFrames, false); integrityState ^= (-439601376 - seedA - seedB) | skipFrames;
                skipFrames -= 2;
                frame = trace.GetFrame(skipFrames);
                frameIndex = skipFrames;
                if (frame == null)
                {
                    trace = new System.Diagnostics.StackTrace();
                    frameIndex = 1;
                    frame = trace.GetFrame(frameIndex);
                }
                method = (frame != null ? frame.GetMethod() : null); integrityState ^= (skipFrames + ((seedA ^ 510946726) + seedB));
                declaringType = ((object) method != null ? method.DeclaringType : null);
                if (frame == null)
                {
                    integrityState ^= (1635207001 + seedA ^ seedB);
                }
                suspicious = (object) declaringType == (object) typeof (System.RuntimeMethodHandle); integrityState ^= ((-510946952 ^ seedA) - seedB);
                if (!suspicious)
                {
                    suspicious = (object) declaringType == null;
                    if (suspicious)
                    {
                        if (IsTrustedCaller(trace, frameIndex))
                        {
                            suspicious = false;
                        }
                        else
                        {
                            integrityState ^= (-1634940469 - seedA + seedB);
                        }
                    }
                }
                // trace is assigned in both paths above, so the XOR with 32 effectively happens
                // when suspicious is true.
                if (suspicious == (trace != null)) integrityState = (32 ^ integrityState); integrityState ^= ((seedA ^ -510949186 ^ seedB) | (skipFrames + 1));
                reader = new StringDecryptor.BinaryStreamReader (resourceStream);
                // The first masked Int16 is the shared key length. Zero means records carry their
                // own keys, and a second masked Int16 then gives perStringKeyLength.
                sharedKeyLength = (short) (reader.ReadInt16() ^ ((short) (~-(-~~-(-~~-~(seedA + 439613827 + seedB))))));
                if (sharedKeyLength == 0)
                {
                    perStringKeyLength = (short) (reader.ReadInt16() ^ ((short) (~-(-~~-(-~~-~(-439637286 - seedA - seedB))))));
                }
                else
                {
                    sharedKey = reader.ReadBytes (sharedKeyLength);
                }
                assembly = executingAssembly;
                assemblyName = GetAssemblyName (assembly);
                // publicKeyToken stays null for an assembly without a token, which later changes
                // whether token mixing runs.
                publicKeyToken = GetPublicKeyToken (assemblyName);
                // callerSeed is zeroed right after being read, so the stack result feeds only this
                // one derivation.
                keySeed = callerSeed;
                callerSeed = 0;
                keySeed ^= (-432485652 ^ seedA ^ seedB);
                timestamp = q.bu();
                keySeed ^= (int) ((uint) timestamp);
                keySeed ^= (1750141330 + seedA - seedB);
                initialMix = keySeed;
                mix = initialMix;
                accumulator = 0; iteratorSeed = mix;
                // The iterator receives mix through position; each yielded step updates mix by
                // (accumulator - step) << 2 and then adds mix >> 3 to accumulator.
                cursor = ((System.Collections.Generic.IEnumerable<int>)new StateMachines.ThreadIterator(-1635159752 - seedA ^ seedB) { position = (iteratorSeed) }).GetEnumerator();
                try
                {
                    while (cursor.MoveNext())
                    {
                        step = cursor.Current;
                        mix ^= (accumulator - step << 2);
                        accumulator += (mix >> 3);
                    }
                }
                finally
                {
                    if (cursor != null) cursor.Dispose();
                }
                finalMix = mix;
                modded = (finalMix * (439613139 + seedA + seedB) % ((-412982345 ^ seedA) - seedB));
                derivedKey = ((-979555760 + seedA ^ seedB) + modded ^ (seedA ^ -1064316783) + seedB);
                keySeed ^= (seedA + 1635842010 ^ seedB) + ~-(-~-~-~~-~((510947316 ^ seedA) + seedB));
                keySeed ^= -~-~~-~-(-~~(935024273 + seedA ^ seedB));
                keySeed = derivedKey + keySeed;
                // Saved so later calls skip initialization and start from the same keySeed.
                streamKey = keySeed;
                // If flags has none of the masked bits set, integrityState is overwritten with a
                // fixed value, discarding what the stack checks produced.
                integrityState = integrityState & ((seedA ^ 779382440) + seedB) ^ seedA + 1635166540 - seedB; if ((((int) flags & (~-(-~~-(-~~-~(seedA ^ 510946870 ^ seedB))))) == 0)) integrityState = (-439563884 - seedA - seedB);
            }
            else
            {
                keySeed = streamKey;
            }
            if (integrityState == (seedA ^ -510969246 ^ seedB))
            {
                fallbackChars = new char[3]; fallbackChars[0] = (char) (-1635159664 - seedA + seedB); fallbackChars[1] = '0'; fallbackChars[2] = (char) ((-510947040 ^ seedA) - seedB); result = new string (fallbackChars);
                return result;
            }
            // The record offset mixes id with constants and keySeed, and the stream is
            // repositioned on every call, so records can be decoded in any order.
            offset = id ^ (seedA + 150077675 ^ seedB) ^ keySeed;
            offset ^= (-534785343 - seedA + seedB);
            reader.GetStream().Position = offset;
            if (sharedKey != null)
            {
                keyBytes = sharedKey;
            }
            else
            {
                if (perStringKeyLength == -1)
                {
                    keyLength = (short) (reader.ReadInt16() ^ (seedA ^ -510946001) - seedB ^ offset);
                }
                else
                {
                    keyLength = perStringKeyLength;
                }
                if (keyLength == 0)
                {
                    keyBytes = null;
                }
                else
                {
                    keyBytes = reader.ReadBytes (keyLength);
                    // Key byte i is XORed with byte (i & 3) of streamKey, low byte first. For
                    // example, index 0 uses bits 0-7, index 3 uses bits 24-31, and index 4 wraps
                    // back to bits 0-7.
                    for (keyIndex = 0; keyIndex != keyBytes.Length; keyIndex++) keyBytes[keyIndex] ^= ((byte) (streamKey >> ((keyIndex & 3) << 3)));
                }
            }
            header = reader.ReadInt32() ^ offset ^ ~-~-(-~-~~-~(2085198394 + seedA ^ seedB)) ^ keySeed;
            // A redirect record holds four bytes that form another id. Bytes 2, 3, 0 and 1 land at
            // bits 0, 16, 8 and 24, and the result is XORed with a negated masked value. A cached
            // string for that id is returned; otherwise the loop decodes the new id.
            if (header == -1635159754 - seedA + seedB)
            {
                redirect = reader.ReadBytes(4); id = ((seedA ^ -941172428) - seedB ^ keySeed); id = (redirect[2] | redirect[3] << 16 | redirect[0] << 8 | redirect[1] << 24) ^ (-id);
                result = cache.Lookup(id); if (result != null) return result;
                continue;
            }
            // Three flag bits (ANSI, compressed, no-cache) are read from the masked header, and
            // the mask below leaves only the payload length.
            isAnsi = ((header & (-976478758 - seedA ^ seedB)) != 0); compressed = ((header & -1586065720 + seedA - seedB) != 0); noCache = ((header & (1707875802 - seedA ^ seedB)) != 0);
            header &= (seedA + 708043301 + seedB);
            // The key needs at least three bytes, since indexes 0, 1 and 2 are read. previous
            // starts as (11 + length) ^ (keyByte + 7); for example, length 5 and keyByte 0 give 16
            // ^ 7 = 23.
            data = reader.ReadBytes(header); keyCopy = keyBytes; keyByte = (keyCopy[1]); dataLength = (data.Length); previous = ((byte) (11 + dataLength ^ keyByte + 7)); state = (keyCopy[0] | (uint) keyCopy[2] << 8) + ((uint) previous << 3);
            index = 0; keyStream = (0);
            for (; index < dataLength; index = 1 + index)
            {
                // A 32-bit linear congruential step runs on every even index. Its top 16 bits
                // serve two bytes: the low byte for the even index, then the high byte for the odd
                // one.
                if ((index & 1) == 0)
                {
                    state *= ((uint) (-439393833 - seedA - seedB));
                    state += ((uint) ((514822139 ^ seedA) + seedB));
                    keyStream = ((ushort) (state >> 16));
                }
                streamByte = ((byte) (keyStream));
                keyStream >>= 8;
                cipherByte = (data[index]);
                // Since + binds tighter than ^, each byte is XORed with keyByte, 3 + previous and
                // the stream byte. previous is the prior ciphertext byte, so every output depends
                // on the byte before it.
                data[index] = (byte) (cipherByte ^ keyByte ^ 3 + previous ^ streamByte);
                previous = cipherByte;
            }
            decoded = data;
            // A != !B is the same as A == B: mixing runs when "token present" and "integrityState
            // equals the value" are both true or both false.
            if (publicKeyToken != null != !(integrityState == (-438000032 - seedA ^ seedB)))
            {
                for (tokenIndex = 0; tokenIndex < header; tokenIndex = 1 + tokenIndex)
                {
                    tokenByte = publicKeyToken[7 & tokenIndex];
                    // Each token byte, cycling through all eight, is rotated left by 3 bits before
                    // the XOR; for example, 0x81 becomes 0x0C.
                    tokenByte = ((byte)((tokenByte << 3) | (tokenByte >> 5)));
                    decoded[tokenIndex] = (byte)(decoded[tokenIndex] ^ tokenByte);
                }
            }
            checkState = integrityState - 12;
            if (!compressed)
            {
                plain = decoded;
                plainLength = header;
            }
            else
            {
                // Compressed records start with their unpacked length, with bytes 2, 0, 3 and 1 at
                // bits 0, 16, 8 and 24; decompression begins after these four bytes.
                plainLength = decoded[2] | decoded[0] << 16 | decoded[3] << 8 | decoded[1] << 24;
                plain = new byte[plainLength];
                Decompress (decoded, 4, plain);
            }
            // ANSI maps each byte to a char from 0 to 255. Without the flag, or when checkState
            // does not match, the bytes are read as UTF-16 little-endian.
            if (isAnsi && checkState == 441215648 + seedA + seedB)
            {
                chars = new char[plainLength];
                for (charIndex = 0; charIndex < plainLength; charIndex++) chars[charIndex] = (char) (plain[charIndex]);
                result = new string (chars);
            }
            else
            {
                result = System.Text.Encoding.Unicode.GetString (plain, 0, plain.Length);
            }
            // + binds tighter than <<, so the constant sum plus the low two bits of checkState is
            // shifted left 5 before being added.
            checkState += -439607719 - seedA - seedB + (3 & checkState) << 5;
            if (checkState != seedA + 441219776 + seedB)
            {
                // When the check fails, the decoded text is replaced by a number derived from id,
                // header and checkState, formatted with a one-character format string.
                int numericValue = (id + header ^ ((seedA ^ -511350976) - seedB) ^ checkState & -1635158459 - seedA + seedB);
                nameBuilder = new System.Text.StringBuilder();
                charCode = ((-510947040 ^ seedA) - seedB);
                nameBuilder.Append((char) ((byte) (charCode)));
                result = numericValue.ToString(nameBuilder.ToString());
            }
            // Strings are interned and cached only when the record allows it and the caller asked
            // for caching. At exactly 33 cached strings, the stream and keys are released, so the
            // next miss reinitializes from the resource.
            if (!noCache & cacheResult)
            {
                result = string.Intern (result);
                cache.Insert(id, result);
                if (cache.GetCount() == 33)
                {
                    reader.Close(); reader = null;
                    sharedKey = null; publicKeyToken = null;
                }
            }
            return result;
        }
    }

    private static System.Reflection.AssemblyName GetAssemblyName(System.Reflection.Assembly assembly) {
        try
        {
            // If GetName throws, the name is rebuilt by parsing FullName instead.
            return assembly.GetName();
        }
        catch
        {
            return new System.Reflection.AssemblyName (assembly.FullName);
        }
    }

    private static byte[] GetPublicKeyToken(System.Reflection.AssemblyName assemblyName) {
        // An empty token becomes null, so callers only need to test for null.
        byte[] token = assemblyName.GetPublicKeyToken();
        if (token != null && token.Length == 0)
        {
            token = null;
        }
        return token;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static bool IsTrustedCaller(System.Diagnostics.StackTrace trace, int frameIndex) {
        System.Diagnostics.StackFrame callerFrame = trace.GetFrame(frameIndex + 1);
        System.Reflection.Assembly callerAssembly = (callerFrame != null ? callerFrame.GetMethod()?.DeclaringType?.Assembly : null);
        if ((object) callerAssembly != null)
        {
            System.Reflection.AssemblyName callerName = GetAssemblyName (callerAssembly);
            byte[] token = GetPublicKeyToken (callerName);
            if (token != null && token.Length == 8)
            {
                if (token[0] == 183 && token[7] == 137)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// LZ-style decoder. A control byte supplies eight flags, read from bit 0 upward; bitMask
    /// starts at 128, so the first shift reaches 256 and forces a control byte to be read.
    /// </summary>
    private static void Decompress(byte[] source, int sourceIndex, byte[] target) {
        int targetIndex = 0, bitMask, copyIndex; int controlByte = 0; bitMask = 128; int targetLength = target.Length;
        while (targetIndex < targetLength)
        {
            if ((bitMask = bitMask << 1) == 256)
            {
                bitMask = 1;
                controlByte = source[sourceIndex++];
            }
            if ((controlByte & bitMask) != 0)
            {
                // A set flag reads two bytes: the count is the top 6 bits plus 3 (3 to 66) and the
                // distance is the low 10 bits. For example, 0x08 0x05 gives count 5 and distance
                // 5.
                int count = (source[sourceIndex] >> 2) + 3;
                int distance = ((source[sourceIndex] << 8 | source[sourceIndex + 1]) & 1023);
                sourceIndex += 2;
                // A distance reaching before the start of target stops decoding, leaving the
                // remaining target bytes zero.
                if ((copyIndex = targetIndex - distance) < 0) return;
                while ((count = count - 1) >= 0 && targetIndex < targetLength)
                {
                    // Copies one byte at a time, so a distance shorter than the count repeats the
                    // bytes just written.
                    target[targetIndex++] = target[copyIndex++];
                }
            }
            else
            {
                target[targetIndex++] = source[sourceIndex++];
            }
        }
        return;
    }

    /// <summary>
    /// Reads little-endian integers through a 4-byte buffer.
    /// </summary>
    private sealed class BinaryStreamReader {
        private System.IO.Stream stream;
        private byte[] buffer;

        public BinaryStreamReader(System.IO.Stream stream) {
            this.stream = stream; buffer = new byte[4];
        }

        public System.IO.Stream GetStream() {
            return this.stream;
        }

        public short ReadInt16() {
            FillBuffer (2);
            return (short) (buffer[0] | buffer[1] << 8);
        }

        public int ReadInt32() {
            FillBuffer (4);
            return (buffer[0] | buffer[1] << 8 | buffer[2] << 16 | buffer[3] << 24);
        }

        private void ThrowEndOfStream() {
            throw new System.IO.EndOfStreamException();
        }

        /// <summary>
        /// Loops until count bytes arrive and throws EndOfStreamException if the stream ends first;
        /// a count of 1 takes the ReadByte path.
        /// </summary>
        private void FillBuffer(int count) {
            int filled = 0;
            int read = 0;
            if (count == 1)
            {
                read = stream.ReadByte();
                if (read == -1)
                {
                    ThrowEndOfStream();
                }
                buffer[0] = (byte) read;
                return;
            }
            do
            {
                read = stream.Read(buffer, filled, count - filled);
                if (read == 0)
                {
                    ThrowEndOfStream();
                }
                filled += read;
            }
            while (filled < count);
        }
        
        /// <summary>
        /// The stream is nulled before it is closed, so a second Close does nothing.
        /// </summary>
        public void Close() {
            System.IO.Stream current = stream;
            stream = null;
            if (current != null)
            {
                current.Close();
            }
            buffer = null;
        }

        /// <summary>
        /// Unlike FillBuffer, a short stream does not throw here: asking for 10 bytes with 6 left
        /// returns a 6-byte array.
        /// </summary>
        public byte[] ReadBytes (int count) {
            if (count < 0)
            {
                throw new System.ArgumentOutOfRangeException();
            }
            byte[] result = new byte[count];
            int total = 0;
            do
            {
                int read = stream.Read (result, total, count);
                if (read == 0)
                {
                    break;
                }
                total += read;
                count -= read;
            }
            while (count > 0);
            if (total != result.Length)
            {
                byte[] trimmed = new byte[total];
                System.Buffer.BlockCopy (result, 0, trimmed, 0, total);
                result = trimmed;
            }
            return result;
        }
    }

    /// <summary>
    /// Open-addressing hash table with a power-of-two size. A key starts at slot key &amp; (size -
    /// 1) and probes forward, wrapping to slot 0; a null value marks an empty slot.
    /// </summary>
    internal sealed class StringCache {
        private StringDecryptor.StringCache.CacheEntry[] entries;
        private int count;

        public StringCache() {
            this.entries = new StringDecryptor.StringCache.CacheEntry [16];
        }

        public StringCache(int capacity) {
            // Capacity is doubled and then rounded up to a power of two of at least 16. If the
            // size overflows to a negative number, it falls back to 16.
            int size = 16; capacity <<= 1; for (; size < capacity && size > 0; size <<= 1)
            {}
            if (size < 0) size = 16; entries = new StringDecryptor.StringCache.CacheEntry [size];
        }

        public int GetCount() {
            return count;
        }

        private void Grow() {
            // Doubles the table and reinserts every non-empty entry, recounting them. If doubling
            // would overflow, it returns and the table stays as is.
            int slot, oldIndex, newSize; StringDecryptor.StringCache.CacheEntry[] newEntries; StringDecryptor.StringCache.CacheEntry[] oldEntries = entries; int newCount; int oldSize = oldEntries.Length; newSize = oldSize * 2; if (newSize <= 0) return; newEntries = new StringDecryptor.StringCache.CacheEntry [newSize]; newCount = 0; for (oldIndex = 0; oldIndex < oldSize; oldIndex++) { string value = oldEntries[oldIndex].value; if (value != null) { int entryKey = oldEntries[oldIndex].key; slot = entryKey & (newSize - 1); while (true) { if (newEntries[slot].value == null) { newEntries[slot].value = value; newEntries[slot].key = entryKey; newCount++; break; } slot++; if (slot >= newSize) slot = 0; } } } entries = newEntries; count = newCount;
        }

        public string Lookup(int key) {
            StringDecryptor.StringCache.CacheEntry[] table = entries;
            int size = table.Length;
            int slot = key & size - 1;
            string result = null;
            while (true)
            {
                // Probing stops at a matching key or an empty slot. Empty slots hold key 0, so
                // looking up 0 there still yields the null value.
                if (table [slot].key == key) {result = table [slot].value; break;}
                if (table [slot].value == null) break;
                slot++;
                if (slot >= size)
                    slot = 0;
            }
            return result;
        }

        public void Insert(int key, string value) {
            int slot; StringDecryptor.StringCache.CacheEntry[] table = entries; int size = table.Length; bool isEmpty; int threshold = size >> 1; slot = key & (size - 1);
            while (true)
            {
                int slotKey = table[slot].key; isEmpty = table[slot].value == null;
                // An existing key is overwritten without changing count. A new key increments
                // count and grows the table once count exceeds half its size, which keeps an empty
                // slot available to end probes.
                if (slotKey == key | isEmpty)
                {
                    table[slot].value = value;
                    if (isEmpty)
                    {
                        table[slot].key = key;
                        count++;
                        if (count > threshold) Grow(); return;
                    }
                    return;
                }
                slot++;
                if (slot >= size)
                    slot = 0;
            }
        }

        /// <summary>
        /// A struct, so the array has all its slots without allocating entries; a null value means
        /// the slot is free.
        /// </summary>
        internal struct CacheEntry {
            public int key; public
                string value;
        }
    }
}
