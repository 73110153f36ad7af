/*
 * Immutable pair of a byte length and a file name, filled by HttpClient.GetFileInfos from the
 * response headers.
 */
using System;

namespace NetworkLayer.Utilitaires
{
    public class HttpFileInfos
    {
        private long _Length;
        public long Length { get { return this._Length; } }
        private string _FileName;
        public string FileName { get { return this._FileName; } }

        public HttpFileInfos(Int64 Length, String FileName)
        {
            this._Length = Length;
            this._FileName = FileName;
        }
    }
}
