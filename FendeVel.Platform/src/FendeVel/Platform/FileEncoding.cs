namespace FendeVel.Platform
{
    public partial class FileEncoding
    {
        public unsafe FileEncoding()
        {
            mEnc = DFExports.CreateEncoding();
        }

        public unsafe string GetEncodingDesc(int nIndex)
        {
            return DFExports.GetEncodingDesc(mEnc, nIndex);
        }

        /// <summary>The encoding that the file's byte-order mark names, or -1 when none can be told.</summary>
        public static int GuessUnicodeEncoding(string filePath)
        {
            return DFExports.GuessUnicodeEncoding(filePath);
        }

        private unsafe void Cleanup()
        {
            if (mEnc != null)
            {
                DFExports.DestroyEncoding(mEnc);
                mEnc = null;
            }
        }
    }
}
