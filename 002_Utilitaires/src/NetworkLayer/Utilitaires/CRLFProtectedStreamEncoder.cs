/*
 * Escapes every CR and LF byte written through it into the caller's escape prefix followed by 'r'
 * or 'n', so what reaches BaseStream holds no raw line breaks, and turns those sequences back into
 * bytes 13 and 10 when reading. Write encodes straight into BaseStream with no buffering of its
 * own. Read fills a private 8 KB buffer from BaseStream and hands it to DecodeReadBuffer. That
 * method holds back any tail too short to be tested as a sequence until more data or the end of
 * the stream arrives. Seeking, Length and Position are not supported.
 */
using System;
using System.IO;
using System.Text;
namespace NetworkLayer.Utilitaires {
    public class CRLFProtectedStreamEncoder: Stream {
        /// <summary>
        /// Full escape sequences: the prefix plus 'n' or 'r'. The two share the prefix and differ
        /// only in their last byte, which lets the decoder test both in one pass.
        /// </summary>
        private readonly byte[] _EscapeSequenceLF;
        private readonly byte[] _EscapeSequenceCR;
        /// <summary>
        /// Length of each full sequence, which is the prefix length plus one.
        /// </summary>
        private readonly int _EscapeSequenceLen;
        public readonly Stream BaseStream;

        /// <summary>
        /// Une pair de séquences uniques designe le caractère correspondant à CR ou LF (suivant les cas) et la séquence honnete
        /// </summary>
        /// <param name="BaseStream">Le flux d'écriture/lecture d'un flux encodé</param>
        /// <param name="EchapSequence">La séquence d'échappement à utiliser pour designer des CR/LF optionnels. Démarre par un caractère ($ typiquement) qui ne doit jamais apparaitre ailleurs dans le texte</param>
        public CRLFProtectedStreamEncoder(Stream BaseStream, byte[] EchapSequence) {
            this.BaseStream = BaseStream;
            int SeqLen = EchapSequence.Length;
            // With the prefix "$$" (two bytes), the sequences are "$$r" and "$$n", each three
            // bytes long.
            _EscapeSequenceLen = SeqLen + 1;
            _EscapeSequenceCR = new byte[_EscapeSequenceLen];
            _EscapeSequenceLF = new byte[_EscapeSequenceLen];
            Array.Copy(EchapSequence, _EscapeSequenceCR, SeqLen);
            Array.Copy(EchapSequence, _EscapeSequenceLF, SeqLen);
            _EscapeSequenceCR[SeqLen] = (byte)'r';
            _EscapeSequenceLF[SeqLen] = (byte)'n';
        }

        /// <summary>
        /// Une pair de séquences uniques designe le caractère correspondant à CR ou LF (suivant les cas) et la séquence honnete
        /// </summary>
        /// <param name="BaseStream">Le flux d'écriture/lecture d'un flux encodé</param>
        /// <param name="EchapSequence">La séquence d'échappement (ASCII) à utiliser pour designer des CR/LF optionnels. Démarre par un caractère ($ typiquement) qui ne doit jamais apparaitre ailleurs dans le texte</param>
        public CRLFProtectedStreamEncoder(Stream BaseStream, string EchapSequence) : this(BaseStream, Encoding.ASCII.GetBytes(EchapSequence)) { }

        /// <summary>
        /// Holds bytes read from BaseStream but not yet decoded. It is created on the first Read,
        /// and only its first _ReadBufferValidLen bytes are meaningful.
        /// </summary>
        private byte[] _ReadBuffer = null;
        private int _ReadBufferValidLen = 0;

        /// <summary>
        /// Decode partie du buffer 
        /// </summary>
        private int DecodeReadBuffer(byte[] OutBuffer, int offset, int count, bool Finalize) {
            // Walks _ReadBuffer one byte at a time. Whenever a full escape sequence starts at the
            // current position, it copies the literal run before it and writes 13 or 10. count
            // drops by one for every byte that will be output, so the output never exceeds the
            // caller's count. Returns the number of bytes written to OutBuffer and leaves the
            // unconsumed bytes at the front of _ReadBuffer.
            int DecodedPos = 0;
            int CpyLen;

            // SeqDecPosition is the next byte to test; SeqStartPosition marks the start of the
            // literal run not yet copied out.
            int SeqDecPosition = 0;
            int SeqStartPosition = 0;

            // Only positions where a whole sequence still fits are tested. The last few bytes stay
            // undecided because they may be the start of a sequence split across two reads.
            while (SeqDecPosition <= _ReadBufferValidLen - _EscapeSequenceLen) {
                if (count <= 0)
                    break;
                bool CReturn = true;
                bool LineFeed = true;
                // Compares against both sequences at once and stops as soon as neither can still
                // match.
                for (int sp = 0; sp < _EscapeSequenceLen; sp++) {
                    byte b = _ReadBuffer[SeqDecPosition + sp];
                    if (b != _EscapeSequenceLF[sp]) {
                        LineFeed = false;
                        if (!CReturn) break;
                    }
                    if (b != _EscapeSequenceCR[sp]) {
                        CReturn = false;
                        if (!LineFeed) break;
                    }
                }
                // Example with prefix "$" and buffer "ab$nc": 'a' and 'b' fail and lower count. At
                // position 2 "$n" matches, so "ab" is copied and 10 is written, giving a return of
                // 3. "c" cannot be tested because fewer than two bytes remain, so it is kept.
                if (CReturn | LineFeed) {
                    CpyLen = SeqDecPosition - SeqStartPosition;
                    if (CpyLen > 0) {
                        Array.Copy(_ReadBuffer, SeqStartPosition, OutBuffer, offset, CpyLen);
                        offset += CpyLen;
                    }
                    if (CReturn) {
                        OutBuffer[offset++] = 13;
                    } else {
                        OutBuffer[offset++] = 10;
                    }
                    count--;
                    // The literal run and the decoded byte both count toward the returned total.
                    DecodedPos += CpyLen + 1;

                    SeqDecPosition += _EscapeSequenceLen;
                    SeqStartPosition = SeqDecPosition;
                } else {
                    count--;

                    SeqDecPosition += 1;
                }
            }
            // Copies the literal bytes scanned since the last sequence; count was already lowered
            // for each of them.
            CpyLen = SeqDecPosition - SeqStartPosition;
            if (CpyLen > 0) {
                Array.Copy(_ReadBuffer, SeqStartPosition, OutBuffer, offset, CpyLen);
                offset += CpyLen;
                DecodedPos += CpyLen;
            }

            // At the end of the stream the undecided tail can no longer complete a sequence, so it
            // is emitted as plain bytes, up to the space left in count. Anything beyond that stays
            // for a later Read.
            if (Finalize && count > 0) {
                CpyLen = _ReadBufferValidLen - SeqDecPosition;
                if (CpyLen > count) {
                    Array.Copy(_ReadBuffer, SeqDecPosition, OutBuffer, offset, count);
                    DecodedPos += count;
                    SeqDecPosition += count;
                } else if (CpyLen > 0) {
                    Array.Copy(_ReadBuffer, SeqDecPosition, OutBuffer, offset, CpyLen);
                    DecodedPos += CpyLen;
                    SeqDecPosition += CpyLen;
                }
            }

            // Moves the unconsumed bytes to the front of a fresh buffer of the same size, so the
            // next BaseStream.Read appends after them.
            _ReadBufferValidLen -= SeqDecPosition;
            if (_ReadBufferValidLen > 0) {
                byte[] NewBuffer = new byte[_ReadBuffer.Length];
                Array.Copy(_ReadBuffer, SeqDecPosition, NewBuffer, 0, _ReadBufferValidLen);
                _ReadBuffer = NewBuffer;
            }

            return DecodedPos;
        }

        #region Stream
        public override bool CanRead { get { return true; } }

        public override bool CanSeek { get { return false; } }

        public override bool CanWrite { get { return true; } }

        /// <summary>
        /// Does nothing: Write passes bytes to BaseStream at once, and BaseStream is not flushed
        /// here.
        /// </summary>
        public override void Flush() { }

        public override long Length { get { throw new NotSupportedException(); } }

        public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }

        public override int Read(byte[] buffer, int offset, int count) {
            // The read buffer is allocated only on the first Read.
            if (_ReadBuffer == null) {
                _ReadBuffer = new byte[1024 * 8];
                _ReadBufferValidLen = 0;
            }
            int DecodedPos = 0;
            // Keeps reading until at least one byte is decoded, because a fresh chunk may hold
            // only a partial sequence that yields nothing. With count above zero it returns 0 only
            // once BaseStream is exhausted and nothing remains.
            while (count > 0 && DecodedPos == 0) {
                int ReadLen = _ReadBuffer.Length - _ReadBufferValidLen;
                // When the buffer is already full, no read is made and decoding runs on what is
                // already there.
                if (ReadLen > 0) {
                    int len = BaseStream.Read(_ReadBuffer, _ReadBufferValidLen, ReadLen);
                    // BaseStream has ended, so the held-back tail is decoded with Finalize set.
                    if (len == 0) {//no data
                        if (_ReadBufferValidLen > 0) { //flush remaining chars
                            DecodedPos += DecodeReadBuffer(buffer, offset, count, true);
                        }
                        return DecodedPos;
                    }
                    _ReadBufferValidLen += len;
                }
                int ret = DecodeReadBuffer(buffer, offset, count, false);
                count -= ret;
                offset += ret;
                DecodedPos += ret;
            }
            return DecodedPos;
        }

        public override long Seek(long offset, SeekOrigin origin) {
            throw new NotSupportedException();
        }

        public override void SetLength(long value) {
            throw new NotSupportedException();
        }

        public override void Write(byte[] buffer, int offset, int count) {
            // WasFlushed marks the start of the run of bytes not yet passed on to BaseStream.
            int WasFlushed = offset;
            int BufferLen;
            for (; count > 0; count--) {
                byte c = buffer[offset];
                // Example with prefix "$": writing "a\r\nb" sends "a", "$r", "$n", then "b" to
                // BaseStream.
                if (c == '\n' || c == '\r') {
                    BufferLen = offset - WasFlushed;
                    if (BufferLen > 0) {
                        BaseStream.Write(buffer, WasFlushed, BufferLen);
                    }
                    if (c == '\n') {
                        BaseStream.Write(_EscapeSequenceLF, 0, _EscapeSequenceLen);
                    } else {
                        BaseStream.Write(_EscapeSequenceCR, 0, _EscapeSequenceLen);
                    }
                    WasFlushed = ++offset;
                } else {
                    offset++;
                }
            }
            // Sends the run after the last line break, or the whole range when it held none.
            BufferLen = offset - WasFlushed;
            if (BufferLen > 0) {
                BaseStream.Write(buffer, WasFlushed, BufferLen);
            }
        }
        #endregion
    }
}
