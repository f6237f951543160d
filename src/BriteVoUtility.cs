/*
 * Static helpers that turn bytes into uppercase two-digit hexadecimal text, for a single byte or
 * for a range of an array.
 */
using System;
using System.Management;

namespace RenroLor.Building.BriteVo {
    class BriteVoUtility {
        /// <summary>
        /// A one-digit result gets a leading zero, so 10 gives "a" and then "0A", while 255 gives
        /// "FF".
        /// </summary>
        public static String ByteTo16String(byte data) {
            string str = "";
            string strTemp = Convert.ToString(data, 16);

            switch (strTemp.Length) {
                case 0:
                    str = str + "00";
                    break;
                case 1:
                    str = str + "0" + strTemp;
                    break;
                case 2:
                    str = str + strTemp;
                    break;
            }

            return str.ToUpper();
        }

        /// <summary>
        /// Covers indexes startIndex through startIndex + length - 1 with no separator, so bytes 10
        /// and 255 give "0AFF"; length 0 gives an empty string, and a range past the array end
        /// throws IndexOutOfRangeException.
        /// </summary>
        public static String ByteArrayTo16String(byte[] data, int startIndex, int length) {
            string str = "";
            string strTemp = "";

            for (int i = startIndex; i < startIndex + length; i++) {
                strTemp = Convert.ToString(data[i], 16);
                switch (strTemp.Length) {
                    case 0:
                        str = str + "00";
                        break;
                    case 1:
                        str = str + "0" + strTemp;
                        break;
                    case 2:
                        str = str + strTemp;
                        break;
                }
            }

            return str.ToUpper();
        }

        /// <summary>
        /// Works like the method above but puts a space after each byte, so 10 and 255 give "0A FF
        /// " with a trailing space.
        /// </summary>
        public static String ByteArrayTo16EasyToReadString(byte[] data, int startIndex, int length) {
            string str = "";
            string strTemp = "";

            for (int i = startIndex; i < startIndex + length; i++) {
                strTemp = Convert.ToString(data[i], 16);
                switch (strTemp.Length) {
                    case 0:
                        str = str + "00 ";
                        break;
                    case 1:
                        str = str + "0" + strTemp + " ";
                        break;
                    case 2:
                        str = str + strTemp + " ";
                        break;
                }
            }

            return str.ToUpper();
        }
    }
}
