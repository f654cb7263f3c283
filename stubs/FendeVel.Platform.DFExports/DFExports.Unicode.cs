// Stand-in for the native platform layer (DFExports): Unicode character data and the encodings a file can
// be read in, both taken from this machine's .NET runtime.
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace FendeVel.Platform
{
    public static unsafe partial class DFExports
    {
        private static int unicodeUsers;

        public static int dfUDInitialize()
        {
            System.Threading.Interlocked.Increment(ref unicodeUsers);
            return 1;
        }

        public static void dfUDClose()
        {
            System.Threading.Interlocked.Decrement(ref unicodeUsers);
        }

        private static UnicodeCategory Category(uint value)
        {
            if (value > 0x10FFFF || (value >= 0xD800 && value <= 0xDFFF))
                return UnicodeCategory.Surrogate;
            return CharUnicodeInfo.GetUnicodeCategory(char.ConvertFromUtf32((int)value), 0);
        }

        public static int dfUDIsCtrlChar(uint value)
        {
            return Category(value) == UnicodeCategory.Control ? 1 : 0;
        }

        /// <summary>1 when value is an assigned character (not a surrogate or an unassigned code point).</summary>
        public static int dfUDCharExists(uint value)
        {
            UnicodeCategory category = Category(value);
            return category != UnicodeCategory.OtherNotAssigned && category != UnicodeCategory.Surrogate ? 1 : 0;
        }

        /// <summary>How many characters exist from start to end, both included.</summary>
        public static int dfUDNumCharsInBlock(uint start, uint end)
        {
            int count = 0;
            for (uint value = start; value <= end && value >= start; value++)
                count += dfUDCharExists(value);
            return count;
        }

        // The last count of dfUDGetCharPosInBlock: the existing characters from charPosStart to charPosValue.
        private static readonly object charPosLock = new object();
        private static bool charPosKnown;
        private static uint charPosStart;
        private static uint charPosValue;
        private static int charPosCount;

        /// <summary>The position of value among the existing characters from start to end, or -1.</summary>
        /// <remarks>Callers ask for each character of a block in turn: the count goes on from the last call's.</remarks>
        public static int dfUDGetCharPosInBlock(uint start, uint end, uint value)
        {
            if (value < start || value > end || dfUDCharExists(value) == 0)
                return -1;
            lock (charPosLock)
            {
                int count;
                if (charPosKnown && start == charPosStart && value >= charPosValue)
                    count = charPosCount + dfUDNumCharsInBlock(charPosValue + 1, value);
                else
                    count = dfUDNumCharsInBlock(start, value);
                charPosKnown = true;
                charPosStart = start;
                charPosValue = value;
                charPosCount = count;
                return count - 1;
            }
        }

        /// <summary>The name of an existing character as its code point, or null.</summary>
        public static string dfUDGetUnicodeName(uint value)
        {
            return dfUDCharExists(value) == 1 ? "U+" + value.ToString("X4") : null;
        }

        // --- encodings ------------------------------------------------------------

        private static readonly EncodingInfo[] encodings = Encoding.GetEncodings();

        public static CEncoding* CreateEncoding()
        {
            return (CEncoding*)@new(4);
        }

        public static void DestroyEncoding(CEncoding* encoding)
        {
            delete(encoding, 4);
        }

        // Entry 0 of the list is "(None)" (-1): the file is read in the system's default encoding.
        public static int GetNumEncodings(CEncoding* encoding)
        {
            return encodings.Length + 1;
        }

        /// <summary>The code page of the encoding at index.</summary>
        public static int GetEncodingVal(CEncoding* encoding, int index)
        {
            return index == 0 ? -1 : encodings[index - 1].CodePage;
        }

        public static string GetEncodingDesc(CEncoding* encoding, int index)
        {
            return index == 0 ? "(None)" : encodings[index - 1].DisplayName;
        }

        /// <summary>The code page that the file's byte-order mark names, or -1 when it has none.</summary>
        public static int GuessUnicodeEncoding(string path)
        {
            byte[] head = new byte[4];
            int read;
            using (FileStream file = File.OpenRead(path))
                read = file.Read(head, 0, 4);
            if (read >= 4 && head[0] == 0xFF && head[1] == 0xFE && head[2] == 0 && head[3] == 0)
                return 12000;
            if (read >= 4 && head[0] == 0 && head[1] == 0 && head[2] == 0xFE && head[3] == 0xFF)
                return 12001;
            if (read >= 3 && head[0] == 0xEF && head[1] == 0xBB && head[2] == 0xBF)
                return 65001;
            if (read >= 2 && head[0] == 0xFF && head[1] == 0xFE)
                return 1200;
            if (read >= 2 && head[0] == 0xFE && head[1] == 0xFF)
                return 1201;
            return -1;
        }
    }
}
