/*
 * Compresses bytes into the raw DEFLATE format. DeflateOutputStream gathers writes and hands
 * chunks of at most 32768 bytes to BlockWriter. BlockWriter has LzMatcher turn each chunk into
 * literal and match tokens in a SymbolBuffer, estimates the stored, fixed-Huffman and
 * dynamic-Huffman sizes, and writes one block through BitWriter, which packs bits
 * least-significant first. LzMatcher keeps earlier input in a SlidingWindow and a HashChain, so
 * matches can reach back into previous chunks. The chain numbers positions absolutely while the
 * window shifts its bytes down.
 */
using System;
using System.Collections;
using System.IO;

/// <summary>
///   An encoder for the raw DEFLATE compressed data format.
/// </summary>
internal sealed partial class DeflateEncoder
{
    public DeflateEncoder()
    {
    }

    /// <summary>
    ///   A write-only stream that compresses everything written to it and passes
    ///   the compressed data on to the captive stream.
    /// </summary>
    public sealed class DeflateOutputStream : Stream, IDisposable
    {
        /// <summary>
        /// Writes shorter than this are gathered in inputBuffer; a write of this size or more
        /// bypasses the buffer after flushing what is already held.
        /// </summary>
        private const int BufferSize = 8192;

        private Stream baseStream;
        private bool leaveOpen;
        private bool isOpen;
        private BlockWriter writer;
        private byte[] inputBuffer;
        /// <summary>
        /// Count of valid bytes at the start of inputBuffer; it stays below BufferSize between
        /// calls because reaching BufferSize triggers FlushBuffer.
        /// </summary>
        private int bufferedCount;

        /// <summary>
        /// Create a DeflateOutputStream that closes the captive stream when it is disposed.
        /// </summary>
        public DeflateOutputStream(Stream stream)
            : this(stream, false)
        {
        }

        /// <summary>
        /// Create a DeflateOutputStream, and explicitly specify whether the captive
        /// stream should be left open after it is disposed.
        /// </summary>
        public DeflateOutputStream(Stream stream, bool leaveOpen)
        {
            // The BlockWriter below is built on the same stream, so a null stream has to be
            // rejected before anything is constructed.
            if (stream == null) throw new ArgumentNullException();
            baseStream = stream;
            this.leaveOpen = leaveOpen;
            isOpen = true;
            inputBuffer = new byte[BufferSize];
            writer = new BlockWriter(stream);
        }

        public Stream BaseStream
        {
            get { return baseStream; }
        }

        /// <summary>
        /// The stream is write-only and not seekable; Length, Position, Seek, SetLength and Read
        /// all throw NotSupportedException.
        /// </summary>
        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanRead
        {
            get { return false; }
        }

        public override bool CanWrite
        {
            get { return true; }
        }

        public override long Length
        {
            get { throw new NotSupportedException(); }
        }

        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Write and Flush call this, so any use after Dispose throws InvalidOperationException.
        /// </summary>
        private void EnsureOpen()
        {
            if (!isOpen)
                throw new InvalidOperationException("Stream is closed.");
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Example: with 5000 bytes buffered, writing 4000 first emits the 5000 as one block and
        /// then buffers the 4000; writing 70000 flushes the buffer and emits blocks of 32768, 32768
        /// and 4464 bytes directly.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            if (count < 0 || count > buffer.Length)
                throw new ArgumentOutOfRangeException("count");
            if (offset < 0 || offset > buffer.Length)
                throw new ArgumentOutOfRangeException("offset");
            if (offset + count > buffer.Length)
                throw new ArgumentException("offset + count out of buffer");
            EnsureOpen();
            // Flushing first keeps the buffered bytes ahead of the new ones in the output, so the
            // original byte order is preserved.
            if (bufferedCount + count > BufferSize)
                FlushBuffer();
            if (count >= BufferSize)
            {
                int done = 0;
                // The loop only continues while more than MaxChunkSize bytes remain, so the last
                // WriteBlock call always gets between 1 and MaxChunkSize bytes.
                for (; count - done > BlockWriter.MaxChunkSize; done += BlockWriter.MaxChunkSize)
                    writer.WriteBlock(buffer, offset + done, BlockWriter.MaxChunkSize, false);
                writer.WriteBlock(buffer, offset + done, count - done, false);
                return;
            }
            Array.Copy(buffer, offset, inputBuffer, bufferedCount, count);
            bufferedCount += count;
            // Flushing on an exactly full buffer keeps bufferedCount below BufferSize, so the next
            // Array.Copy always has room.
            if (bufferedCount == BufferSize)
                FlushBuffer();
        }

        /// <summary>
        /// Blocks written here are never marked final; only WriteFinalBlock sets that bit.
        /// </summary>
        private void FlushBuffer()
        {
            if (bufferedCount > 0)
            {
                writer.WriteBlock(inputBuffer, 0, bufferedCount, false);
                bufferedCount = 0;
            }
        }

        public override void Flush()
        {
            EnsureOpen();
            if (bufferedCount > 0)
                FlushBuffer();
            // An empty stored block aligns the output to a byte and then writes whole bytes, so
            // every pending bit reaches the stream before it is flushed.
            writer.WriteEmptyBlock(true, false);
            BaseStream.Flush();
        }

        /// <summary>
        /// The final flag goes on the last data block when bytes are waiting; otherwise a separate
        /// empty fixed-Huffman block carries it. Either way the bit writer is aligned afterwards.
        /// </summary>
        private void WriteFinalBlock()
        {
            if (bufferedCount > 0)
            {
                writer.WriteBlock(inputBuffer, 0, bufferedCount, true);
                return;
            }
            writer.WriteEmptyBlock(false, true);
        }

        /// <summary>
        /// Dispose the stream.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// This writes the final block and may or may not result in a <c>Close()</c>
        /// call on the captive stream.  See the constructors that have a
        /// <c>leaveOpen</c> parameter for more information.
        /// </para>
        /// </remarks>
        protected override void Dispose(bool disposing)
        {
            ((IDisposable)this).Dispose();
        }

        /// <summary>
        /// Stream.Close and Dispose(bool) both lead here; the isOpen check makes the final block be
        /// written only once even if disposal repeats. The captive stream is closed only when
        /// leaveOpen was false.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (isOpen)
            {
                WriteFinalBlock();
                inputBuffer = null;
                writer = null;
                if (!leaveOpen)
                {
                    baseStream.Close();
                    baseStream = null;
                }
                isOpen = false;
            }
            base.Dispose(true);
        }
    }

    private sealed partial class BlockWriter
    {
        /// <summary>
        /// WriteBlock rejects larger counts. Keeping chunks this small also lets LzMatcher fit each
        /// chunk in its 65536-byte window after keeping 32768 bytes of history.
        /// </summary>
        public const int MaxChunkSize = 32768;

        private Stream outputStream;
        private BitWriter bitWriter;
        private LzMatcher matcher;

        public Stream OutputStream
        {
            get { return outputStream; }
        }

        /// <summary>
        /// Symbols are laid out as one entry for a literal or end-of-block (0 to 256), or as four
        /// entries for a match: length code, length extra value, distance code, distance extra
        /// value. extraBits holds two bit counts per match.
        /// </summary>
        internal void CountSymbols(SymbolBuffer buffer, out int[] literalCounts, out int[] distanceCounts, out int extraBitCount)
        {
            literalCounts = new int[286];
            distanceCounts = new int[30];
            extraBitCount = 0;
            int i = 0;
            int extraIndex = 0;
            while (i < buffer.symbols.Count)
            {
                ushort symbol = (ushort)buffer.symbols[i];
                if (symbol <= 256)
                {
                    literalCounts[symbol]++;
                    i++;
                    continue;
                }
                literalCounts[symbol]++;
                distanceCounts[(ushort)buffer.symbols[i + 2]]++;
                i += 4;
                // The two extra-bit counts of this match are added, so the total is the number of
                // raw extra bits any Huffman encoding of the block must carry.
                extraBitCount += (byte)buffer.extraBits[extraIndex] + (byte)buffer.extraBits[extraIndex + 1];
                extraIndex += 2;
            }
        }

        /// <summary>
        /// Writes a block header with BTYPE 00 (stored, with zero length and its complement 65535)
        /// or BTYPE 01 (fixed Huffman), followed only by symbol 256, the DEFLATE end-of-block code.
        /// </summary>
        public void WriteEmptyBlock(bool stored, bool final)
        {
            bitWriter.WriteBit(final);
            if (stored)
            {
                // WriteBits packs least-significant bit first, so the values 0, 1 and 2 written in
                // two bits yield the DEFLATE block types stored, fixed and dynamic.
                bitWriter.WriteBits(0, 2);
                bitWriter.AlignToByte();
                bitWriter.WriteBits(0, 16);
                bitWriter.WriteBits(65535, 16);
            }
            else
            {
                bitWriter.WriteBits(1, 2);
                IndexPair endOfBlock = ba.oi[256];
                bitWriter.WriteReversedBits(endOfBlock.Primary, endOfBlock.Secondary);
            }
            if (final)
                bitWriter.AlignToByte();
        }

        /// <summary>
        /// Chooses a block type by comparing bit counts. Each estimate leaves out the three header
        /// bits; the dynamic estimate adds the tree header only when its payload alone has not
        /// already lost.
        /// </summary>
        public void WriteBlock(byte[] data, int offset, int count, bool final)
        {
            if (count > MaxChunkSize)
                throw new ArgumentOutOfRangeException();
            SymbolBuffer symbols = matcher.Tokenize(data, offset, count);
            if (symbols == null)
                throw new InvalidOperationException();
            // The tokens must cover exactly the count input bytes, or the block would decode to
            // the wrong length.
            if (symbols.inputLength != count)
                throw new InvalidOperationException();
            // The end-of-block symbol is added before counting, so it gets a code in whichever
            // table is chosen.
            symbols.AddEndOfBlock();

            int[] literalCounts, distanceCounts;
            int extraBitCount;
            CountSymbols(symbols, out literalCounts, out distanceCounts, out extraBitCount);
            int[] literalLengths = ba.yd(literalCounts);
            int[] distanceLengths = ba.yd(distanceCounts);

            // Stored cost is 4 bytes of LEN and NLEN plus the data, plus the padding needed to
            // reach a byte boundary after the header. PaddingBits p is the number of bits left in
            // the current byte. If p is less than 3, the header spills into the next byte and 5 +
            // p bits are added; for example, p = 2 adds 7. Otherwise p - 3 bits are added.
            int storedSize = (4 + count) * 8;
            if (bitWriter.PaddingBits < 3)
                storedSize += 5 + bitWriter.PaddingBits;
            else
                storedSize += bitWriter.PaddingBits - 3;
            int dynamicSize = ba.os(literalLengths, literalCounts) + ba.os(distanceLengths, distanceCounts) + extraBitCount;
            int fixedSize = ba.ot(literalLengths, distanceLengths) + extraBitCount;

            // Dynamic is used only if its payload plus tree cost is strictly smaller than both the
            // fixed and the stored cost.
            bool avoidDynamic = fixedSize <= dynamicSize || storedSize <= dynamicSize;
            if (!avoidDynamic)
            {
                int dynamicTotal = dynamicSize + EstimateTreeSize(literalLengths, distanceLengths);
                avoidDynamic = fixedSize <= dynamicTotal || storedSize <= dynamicTotal;
            }
            // On a tie the fixed block wins over the stored one.
            bool storedSmaller = storedSize < fixedSize;

            bitWriter.WriteBit(final);
            if (storedSmaller && avoidDynamic)
            {
                bitWriter.WriteBits(0, 2);
                bitWriter.AlignToByte();
                int length = count;
                // NLEN is the one's complement of LEN in 16 bits; for example, a count of 5 gives
                // 65530.
                int complement = ~count & 65535;
                bitWriter.WriteBits(length, 16);
                bitWriter.WriteBits(complement, 16);
                bitWriter.AlignToByte();
                // Raw bytes go straight to the output stream. That is correct only because the
                // previous alignment left the bit writer holding no bits.
                WriteRaw(data, offset, count);
            }
            else
            {
                IndexPair[] literalCodes, distanceCodes;
                if (avoidDynamic)
                {
                    bitWriter.WriteBits(1, 2);
                    literalCodes = ba.oi;
                    distanceCodes = ba.oj;
                }
                else
                {
                    bitWriter.WriteBits(2, 2);
                    WriteTrees(literalLengths, distanceLengths);
                    literalCodes = ba.os(literalLengths);
                    distanceCodes = ba.os(distanceLengths);
                }
                WriteSymbols(symbols, literalCodes, distanceCodes);
            }
            if (final)
                bitWriter.AlignToByte();
        }

        /// <summary>
        /// Walks the same symbol layout as CountSymbols. Each Huffman code is written bit-reversed,
        /// because WriteBits packs low bits first while the codes must be sent starting from their
        /// top bit. Primary is the code value and Secondary its bit length. Extra values are
        /// written unreversed, with their stored bit counts.
        /// </summary>
        private void WriteSymbols(SymbolBuffer buffer, IndexPair[] literalCodes, IndexPair[] distanceCodes)
        {
            int i = 0;
            int extraIndex = 0;
            while (i < buffer.symbols.Count)
            {
                int symbol = (ushort)buffer.symbols[i];
                if (symbol <= 256)
                {
                    IndexPair literal = literalCodes[symbol];
                    bitWriter.WriteReversedBits(literal.Primary, literal.Secondary);
                    i++;
                    continue;
                }
                IndexPair code = literalCodes[symbol];
                bitWriter.WriteReversedBits(code.Primary, code.Secondary);
                if ((byte)buffer.extraBits[extraIndex] > 0)
                    bitWriter.WriteBits((ushort)buffer.symbols[i + 1], (byte)buffer.extraBits[extraIndex]);
                i += 2;
                extraIndex++;
                code = distanceCodes[(ushort)buffer.symbols[i]];
                bitWriter.WriteReversedBits(code.Primary, code.Secondary);
                if ((byte)buffer.extraBits[extraIndex] > 0)
                    bitWriter.WriteBits((ushort)buffer.symbols[i + 1], (byte)buffer.extraBits[extraIndex]);
                i += 2;
                extraIndex++;
            }
        }

        private void WriteRaw(byte[] data, int offset, int count)
        {
            OutputStream.Write(data, offset, count);
        }

        /// <summary>
        /// Writes the dynamic header: HLIT, HDIST and HCLEN, then 3-bit lengths for the code-length
        /// alphabet, then the combined literal and distance lengths as code-length symbols.
        /// </summary>
        private void WriteTrees(int[] literalLengths, int[] distanceLengths)
        {
            int[] codeLengthCounts = new int[19];
            // Trailing zero lengths are dropped, but at least 257 literal and 1 distance length
            // remain, which are the smallest counts HLIT and HDIST can express.
            int literalCount = 286;
            while (literalCount > 257 && literalLengths[literalCount - 1] == 0)
                literalCount--;
            int distanceCount = 30;
            while (distanceCount > 1 && distanceLengths[distanceCount - 1] == 0)
                distanceCount--;

            int[] combined = new int[literalCount + distanceCount];
            Array.Copy(literalLengths, 0, combined, 0, literalCount);
            Array.Copy(distanceLengths, 0, combined, literalCount, distanceCount);
            // In encoded, each symbol of 16 or more is followed by its repeat value; that is why
            // the loops skip the following entry.
            int[] encoded = ba.os(combined, 0, combined.Length);
            for (int i = 0; i < encoded.Length; i++)
            {
                codeLengthCounts[encoded[i]]++;
                if (encoded[i] >= 16)
                    i++;
            }

            int[] codeLengthLengths = ba.os(codeLengthCounts, 7);
            int[] order = ba.ol;
            int codeLengthCount = 19;
            // Trailing zero entries in the transmitted order are dropped, keeping at least 4, the
            // minimum HCLEN allows.
            while (codeLengthCount > 4 && codeLengthLengths[order[codeLengthCount - 1]] == 0)
                codeLengthCount--;
            IndexPair[] codeLengthCodes = ba.os(codeLengthLengths);

            bitWriter.WriteBits(literalCount - 257, 5);
            bitWriter.WriteBits(distanceCount - 1, 5);
            bitWriter.WriteBits(codeLengthCount - 4, 4);
            for (int i = 0; i < codeLengthCount; i++)
                bitWriter.WriteBits(codeLengthLengths[order[i]], 3);

            for (int i = 0; i < encoded.Length; i++)
            {
                int symbol = encoded[i];
                IndexPair code = codeLengthCodes[symbol];
                bitWriter.WriteReversedBits(code.Primary, code.Secondary);
                if (symbol >= 16)
                {
                    i++;
                    // The repeat value after a symbol of 16 or more is written as plain bits, not
                    // as a code.
                    bitWriter.WriteBits(encoded[i], ba.os(symbol));
                }
            }
        }

        /// <summary>
        /// Estimates the dynamic header in bits so WriteBlock can compare it. Here runs are formed
        /// separately for the literal and the distance lengths. The 14 is 5 + 5 + 4 bits for HLIT,
        /// HDIST and HCLEN, and each transmitted code-length entry costs 3 bits.
        /// </summary>
        private int EstimateTreeSize(int[] literalLengths, int[] distanceLengths)
        {
            int[] codeLengthCounts = new int[19];
            int extraBitCount = 0;

            int literalCount = 286;
            while (literalCount > 257 && literalLengths[literalCount - 1] == 0)
                literalCount--;
            int[] literalEncoded = ba.os(literalLengths, 0, literalCount);
            for (int i = 0; i < literalEncoded.Length; i++)
            {
                codeLengthCounts[literalEncoded[i]]++;
                if (literalEncoded[i] >= 16)
                {
                    extraBitCount += ba.os(literalEncoded[i]);
                    i++;
                }
            }

            int distanceCount = 30;
            while (distanceCount > 1 && distanceLengths[distanceCount - 1] == 0)
                distanceCount--;
            int[] distanceEncoded = ba.os(distanceLengths, 0, distanceCount);
            for (int i = 0; i < distanceEncoded.Length; i++)
            {
                codeLengthCounts[distanceEncoded[i]]++;
                if (distanceEncoded[i] >= 16)
                {
                    extraBitCount += ba.os(distanceEncoded[i]);
                    i++;
                }
            }

            int[] codeLengthLengths = ba.yd(codeLengthCounts);
            int codeLengthBits = ba.os(codeLengthCounts, codeLengthLengths);
            int[] order = ba.ol;
            int codeLengthCount = 19;
            while (codeLengthCount > 4 && codeLengthLengths[order[codeLengthCount - 1]] == 0)
                codeLengthCount--;
            int headerCount = codeLengthCount - 4;
            return 14 + (headerCount + 4) * 3 + codeLengthBits + extraBitCount;
        }
    }

    /// <summary>
    /// Tuning for the matcher. GoodLength is the match length at which chain searching is cut down,
    /// MaxLazy is the length below which the next position is tried, NiceLength is the length that
    /// ends a search (0 selects literal-only output), and MaxChain is the number of chain entries
    /// visited.
    /// </summary>
    private sealed class CompressionSettings
    {
        public static readonly CompressionSettings Default;

        public int GoodLength;
        public int MaxLazy;
        public int NiceLength;
        public int MaxChain;

        static CompressionSettings()
        {
            CompressionSettings settings = new CompressionSettings();
            settings.GoodLength = 8;
            settings.MaxLazy = 32;
            settings.NiceLength = 128;
            settings.MaxChain = 256;
            Default = settings;
        }

        public CompressionSettings()
        {
        }
    }

    private sealed class LzMatcher
    {
        private const int MaxMatchLength = 258;
        private const int WindowSize = 32768;

        private SlidingWindow window;
        private HashChain hashChain;
        private CompressionSettings settings;
        /// <summary>
        /// Window index up to which bytes have been entered into hashChain. Tokenize uses it to
        /// hash the tail bytes of one chunk once the next chunk supplies the bytes they need.
        /// </summary>
        private int hashedPosition;

        internal LzMatcher()
            : this(CompressionSettings.Default)
        {
        }

        internal LzMatcher(CompressionSettings settings)
        {
            this.settings = settings;
            window = new SlidingWindow(65536);
            hashChain = new HashChain(WindowSize);
            hashedPosition = 0;
        }

        internal CompressionSettings Settings
        {
            get { return settings; }
        }

        /// <summary>
        /// Example: with WritePosition at 49152 and count at 32768, the chunk would overflow 65536,
        /// so shift is 16384. The last 32768 bytes move to the front, and a hashedPosition of 49150
        /// becomes 32766. With count at most 32768, overflow implies WritePosition is above 32768,
        /// so shift is positive.
        /// </summary>
        public SymbolBuffer Tokenize(byte[] data, int offset, int count)
        {
            if (window.WritePosition + count > window.Capacity)
            {
                int shift = window.WritePosition - WindowSize;
                window.Slide(shift);
                // If unhashed bytes are shifted out, the chain's absolute counter is advanced past
                // them, so its position still matches the window index hashedPosition becomes.
                if (hashedPosition < shift)
                {
                    hashChain.Advance(shift - hashedPosition);
                    hashedPosition = 0;
                }
                else
                {
                    hashedPosition -= shift;
                }
            }
            int start = window.WritePosition;
            window.AppendRange(data, offset, count);
            // The last bytes of the previous chunk could not be hashed because the three bytes
            // each hash needs were not there yet; they are hashed now.
            if (hashedPosition < start)
                hashChain.InsertRange(window.Bytes, hashedPosition, start - hashedPosition);
            if (Settings.NiceLength > 0)
                return EncodeLazy(hashChain, window.Bytes, start, count, out hashedPosition);
            return EncodeLiterals(window.Bytes, start, count);
        }

        private SymbolBuffer EncodeLiterals(byte[] data, int start, int count)
        {
            SymbolBuffer buffer = new SymbolBuffer();
            buffer.symbols.Capacity = count + 1;
            for (int i = 0; i < count; i++)
                buffer.AddLiteral(data[start + i]);
            return buffer;
        }

        /// <summary>
        /// Lazy matching: at each position the best match is found, and if it is shorter than
        /// MaxLazy, the position one byte later is also searched. A strictly longer match there
        /// makes the current byte a literal, and the longer match is used on the next step. The
        /// loop stops two bytes short of the end because a hash reads three bytes.
        /// </summary>
        private SymbolBuffer EncodeLazy(HashChain chain, byte[] data, int start, int count, out int hashedEnd)
        {
            SymbolBuffer buffer = new SymbolBuffer();
            Match? deferred = null;
            int i = 0;
            while (i < count - 2)
            {
                HashChain.MatchCursor cursor = chain.FindMatch(data, start + i);
                if (cursor != null)
                {
                    Match match;
                    if (deferred != null)
                    {
                        match = deferred.Value;
                        deferred = null;
                    }
                    else
                    {
                        match = FindLongestMatch(data, start, count, i, cursor, 3);
                    }
                    // FindLongestMatch returns length 0 when no candidate matched, which this
                    // check turns into a literal.
                    bool accept = match.Length2 >= 3;
                    if (accept && i < count - 3 && match.Length2 < settings.MaxLazy)
                    {
                        HashChain.MatchCursor nextCursor = chain.FindMatch(data, start + i + 1);
                        if (nextCursor != null)
                        {
                            Match next = FindLongestMatch(data, start, count, i + 1, nextCursor, match.Length2 + 1);
                            if (next.Length2 > match.Length2)
                            {
                                deferred = next;
                                accept = false;
                            }
                        }
                    }
                    if (accept)
                    {
                        // match.Distance holds the candidate's position relative to start, so i
                        // minus it is the backward distance. For example, i = 100 and a candidate
                        // at 60 give distance 40, and the candidate may lie in an earlier chunk.
                        buffer.AddMatch(i - match.Distance, match.Length2);
                        chain.InsertHash(data, start + i);
                        i += match.Length2;
                        // Only the first byte of a match is hashed; the chain's counter is moved
                        // past the rest, so positions stay in step with the window.
                        chain.Advance(match.Length2 - 1);
                        continue;
                    }
                }
                buffer.AddLiteral(data[start + i]);
                chain.InsertHash(data, start + i);
                i++;
            }
            // hashedEnd is where hashing stopped; Tokenize resumes hashing from there on the next
            // chunk.
            hashedEnd = start + i;
            for (; i < count; i++)
                buffer.AddLiteral(data[start + i]);
            return buffer;
        }

        /// <summary>
        /// Walks the cursor's candidates, nearest first. Before comparing in full, it checks the
        /// byte at probe (the current best length, or minLength - 1) as a quick reject. A tie in
        /// length moves to the farther candidate. The search ends at NiceLength or when visited
        /// reaches chainLimit, which is quartered whenever a candidate passes the probe test while
        /// the best is at least GoodLength.
        /// </summary>
        private Match FindLongestMatch(byte[] data, int start, int count, int position, HashChain.MatchCursor cursor, int minLength)
        {
            int chainLimit = settings.MaxChain;
            int bestLength = 0;
            int bestPosition = -1;
            int visited = 0;
            int probe = minLength - 1;
            int target = start + position;
            while (cursor.MoveNext())
            {
                int length = 0;
                int candidate = position - cursor.Distance;
                if (position + probe >= count)
                    break;
                int candidateStart = start + candidate;
                if (data[candidateStart + probe] == data[target + probe])
                {
                    // Matches are limited to 258 bytes and to the end of the current chunk.
                    for (; length < MaxMatchLength && position + length < count && data[candidateStart + length] == data[target + length]; length++)
                    {
                    }
                    if (length >= bestLength)
                    {
                        bestLength = length;
                        probe = length;
                        bestPosition = candidate;
                        if (bestLength >= settings.NiceLength)
                            break;
                    }
                    if (bestLength >= settings.GoodLength)
                        chainLimit >>= 2;
                }
                if (++visited >= chainLimit)
                    break;
            }
            Match result = new Match();
            result.Length2 = bestLength;
            result.Distance = bestPosition;
            return result;
        }

        internal struct Match
        {
            public int Distance;
            public int Length2;
        }
    }

    /// <summary>
    /// Chains earlier positions that share a three-byte hash. heads holds the latest absolute
    /// position for each of 256 hash values, and links, indexed by position modulo windowSize,
    /// holds the backward gap to the previous position with the same hash; 0 ends the chain.
    /// </summary>
    private sealed class HashChain
    {
        private const int RebaseThreshold = 16777216;
        private const int HashSize = 256;
        private const ushort EmptyHead = 65535;
        private const ushort NoLink = 0;

        private int windowSize;
        private ushort[] links;
        private int[] heads;
        /// <summary>
        /// Absolute position of the next byte to be inserted; Advance moves it without recording
        /// anything.
        /// </summary>
        private int position;

        internal HashChain(int windowSize)
        {
            this.windowSize = windowSize;
            links = new ushort[this.windowSize];
            heads = new int[HashSize];
            for (int i = 0; i < HashSize; i++)
                heads[i] = EmptyHead;
        }

        internal MatchCursor FindMatch(byte[] data, int offset)
        {
            int hash = Hash(data, offset);
            if (heads[hash] == EmptyHead)
                return null;
            // Positions farther back than windowSize can no longer be referenced by a DEFLATE
            // distance.
            if (position - heads[hash] > windowSize)
                return null;
            return new MatchCursor(this, position - heads[hash]);
        }

        internal void InsertHash(byte[] data, int offset)
        {
            int hash = Hash(data, offset);
            int slot = position % windowSize;
            // A gap of windowSize or more is not stored, so every stored link fits in a ushort and
            // is nonzero.
            if (heads[hash] == EmptyHead || position - heads[hash] >= windowSize)
                links[slot] = NoLink;
            else
                links[slot] = (ushort)(position - heads[hash]);
            heads[hash] = position;
            position++;
            if (position >= RebaseThreshold)
            {
                // Rebasing subtracts a multiple of windowSize, so position modulo windowSize, and
                // with it every link slot, is unchanged. Heads older than the rebase point are
                // clamped to 0. Example: 16777216 minus 32768 gives 16744448, which is already a
                // multiple and becomes the rebase, leaving position at 32768.
                int rebase = position - windowSize;
                rebase -= rebase % windowSize;
                for (int i = 0; i < heads.Length; i++)
                {
                    if (heads[i] >= rebase)
                        heads[i] -= rebase;
                    else
                        heads[i] = 0;
                }
                position -= rebase;
            }
        }

        internal void InsertRange(byte[] data, int offset, int count)
        {
            for (int i = 0; i < count; i++)
                InsertHash(data, offset + i);
        }

        internal void Advance(int count)
        {
            position += count;
        }

        /// <summary>
        /// Summing the three bytes modulo 256 yields an index from 0 to 255 for heads. Different
        /// triples can collide, so callers compare the actual bytes.
        /// </summary>
        private static int Hash(byte[] data, int offset)
        {
            return (byte)(data[offset] + data[offset + 1] + data[offset + 2]);
        }

        internal sealed class MatchCursor
        {
            private HashChain chain;
            private int distance;
            private int state;

            internal MatchCursor(HashChain chain, int distance)
            {
                this.chain = chain;
                this.distance = distance;
            }

            internal int Distance
            {
                get { return distance; }
            }

            /// <summary>
            /// The first call yields the initial distance. Later calls add the link stored for the
            /// current candidate's slot, and stop when the chain ends or the distance goes beyond
            /// windowSize.
            /// </summary>
            internal bool MoveNext()
            {
                if (state == 0)
                {
                    state = 1;
                    return true;
                }
                if (state != 1)
                    return false;
                ushort link = chain.links[(chain.position - distance) % chain.windowSize];
                if (link == NoLink)
                {
                    state = 2;
                    return false;
                }
                distance += link;
                if (distance > chain.windowSize)
                {
                    state = 2;
                    return false;
                }
                return true;
            }
        }
    }

    private sealed class SlidingWindow
    {
        private int capacity;
        private byte[] bytes;
        private int writePosition;

        public SlidingWindow(int capacity)
        {
            this.capacity = capacity;
            bytes = new byte[capacity];
            writePosition = 0;
        }

        public byte[] Bytes
        {
            get { return bytes; }
        }

        public int Capacity
        {
            get { return capacity; }
        }

        public int WritePosition
        {
            get { return writePosition; }
        }

        public void AppendRange(byte[] data, int offset, int count)
        {
            Array.Copy(data, offset, bytes, writePosition, count);
            writePosition += count;
        }

        /// <summary>
        /// Moves the last WritePosition - count bytes to the front; count must not exceed
        /// WritePosition.
        /// </summary>
        public void Slide(int count)
        {
            Array.Copy(bytes, count, bytes, 0, WritePosition - count);
            writePosition -= count;
        }
    }

    private sealed class SymbolBuffer
    {
        internal int inputLength;
        /// <summary>
        /// Symbol and extra-bit layout as read by CountSymbols and WriteSymbols. inputLength counts
        /// the input bytes covered, which the end-of-block symbol does not add to.
        /// </summary>
        internal ArrayList symbols = new ArrayList();
        internal ArrayList extraBits = new ArrayList();

        public SymbolBuffer()
        {
        }

        public void AddLiteral(byte value)
        {
            symbols.Add((ushort)value);
            inputLength++;
        }

        public void AddMatch(int distance, int length)
        {
            // The ranges are the ones DEFLATE allows: distances from 1 to 32768 and lengths from 3
            // to 258.
            if (distance < 1 || distance > 32768)
                throw new ArgumentOutOfRangeException();
            if (length < 3 || length > 258)
                throw new ArgumentOutOfRangeException();
            int lengthCode, lengthExtra, lengthExtraBits;
            ba.os(length, out lengthCode, out lengthExtra, out lengthExtraBits);
            int distanceCode, distanceExtra, distanceExtraBits;
            ba.ot(distance, out distanceCode, out distanceExtra, out distanceExtraBits);
            symbols.Add((ushort)lengthCode);
            symbols.Add((ushort)lengthExtra);
            extraBits.Add((byte)lengthExtraBits);
            symbols.Add((ushort)distanceCode);
            symbols.Add((ushort)distanceExtra);
            extraBits.Add((byte)distanceExtraBits);
            inputLength += length;
        }

        internal void AddEndOfBlock()
        {
            symbols.Add((ushort)256);
        }
    }

    /// <summary>
    /// Pending bits sit in bitBuffer, lowest first, and bitCount stays between 0 and 7 between
    /// calls.
    /// </summary>
    private sealed class BitWriter
    {
        private uint bitBuffer;
        private int bitCount;
        private Stream stream;

        internal BitWriter(Stream stream)
        {
            this.stream = stream;
        }

        internal Stream Stream
        {
            get { return stream; }
        }

        /// <summary>
        /// Bits still free in the current byte: a bitCount of 0 gives 0, and 3 gives 5.
        /// </summary>
        internal int PaddingBits
        {
            get { return (32 - bitCount) % 8; }
        }

        internal void WriteBit(bool value)
        {
            WriteBits(value ? 1 : 0, 1);
        }

        /// <summary>
        /// value must fit in count bits, or its upper bits stay in bitBuffer and spill into later
        /// output; a negative value throws OverflowException from the checked cast. Example: with
        /// bitCount 3 and buffer 101b, writing 11111b in 5 bits emits 0xFD and leaves bitCount at
        /// 0.
        /// </summary>
        internal void WriteBits(int value, int count)
        {
            uint bits = bitBuffer | checked((uint)value) << bitCount;
            int total = bitCount + count;
            for (; total >= 8; total -= 8)
            {
                Stream.WriteByte((byte)bits);
                bits >>= 8;
            }
            bitBuffer = bits;
            bitCount = total;
        }

        /// <summary>
        /// Reverses the low count bits; for example, 110b with count 3 becomes 011b.
        /// </summary>
        internal void WriteReversedBits(int value, int count)
        {
            int reversed = 0;
            for (int i = count - 1; i >= 0; i--)
            {
                reversed <<= 1;
                reversed |= value & 1;
                value >>= 1;
            }
            WriteBits(reversed, count);
        }

        /// <summary>
        /// The partial byte is written with its unused high bits as zero.
        /// </summary>
        internal void AlignToByte()
        {
            if (bitCount > 0)
            {
                Stream.WriteByte((byte)bitBuffer);
                bitBuffer = 0u;
                bitCount = 0;
            }
        }
    }
}
