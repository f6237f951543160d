/*
 * Pairs a port's display text with its port name for showing in lists, and orders ports by the
 * number after the first three characters of the display name.
 */
using System;
using System.Collections;

namespace RenroLor.Building.BriteVo {
    public class ComPort {
        private string displayName;
        private string comName;

        public ComPort(string strDisplayName, string strComName) {
            displayName = strDisplayName;
            comName = strComName;
        }

        public string DisplayName {
            get { return displayName; }
        }

        public string ComName {
            get { return comName; }
        }

        public override String ToString() {
            return this.DisplayName;
        }
    }

    public class ComPortComparer : IComparer {
        int IComparer.Compare(Object x, Object y) {
            // Remove(0, 3) drops a three-letter prefix, so COM10 compares as 10 against 9 for COM9
            // and comes after it; a name with no number after the prefix throws.
            int n1 = Int32.Parse(((ComPort)x).DisplayName.Remove(0, 3));
            int n2 = Int32.Parse(((ComPort)y).DisplayName.Remove(0, 3));
            return (new CaseInsensitiveComparer()).Compare(n1, n2);
        }
    }
}
