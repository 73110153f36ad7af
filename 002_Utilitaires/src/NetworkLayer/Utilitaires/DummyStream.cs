using System.IO;

namespace NetworkLayer.Utilitaires {
    /// <summary>Un stream n'ayant aucun comportement utile : écrit dans le vide ; n'enregistre aucune donnée ; ne retourne aucune donnée ; ne dit pas où il se trouve (position toujours 0)</summary>
    public class DummyStream : Stream {
        /// <summary>
        /// Writes are discarded, reads return 0 (end of stream), and length and position are always
        /// 0. Use it where a Stream sink is required but the output is not wanted.
        /// </summary>
        public override bool CanRead { get { return false; } }
        public override bool CanSeek { get { return true; } }
        public override bool CanWrite { get { return true; } }
        public override void Flush() { }
        public override long Length { get { return 0; } }
        public override long Position { get { return 0; } set { } }
        public override int Read(byte[] buffer, int offset, int count) { return 0; }
        public override long Seek(long offset, SeekOrigin origin) { return 0; }
        public override void SetLength(long value) { }
        public override void Write(byte[] buffer, int offset, int count) { }
    }
}
