/*
 * Wraps the program's profile so the data stores can read and write it: get and set pairs over the
 * base class's fields, plus fields kept only here. A domain, a pin number and a USB serial number
 * start empty, a written date starts at 0, and a checksum array starts null.
 */
using System;

namespace net.welvevel.DataStore
{
    /// <summary>
    /// The data a store reads and writes: the program's profile, with the fields only the stores know.
    /// </summary>
    public class Profile : webpasspro.profile
    {
        private string domain = "";
        private string pinNbr = "";
        private string usbSerialNumber = "";
        private int dateWritten;
        private int[] checkSumArray;

        /// <summary>
        /// Returns the profile's own array, not a copy, so a caller that changes it changes the
        /// profile; EncoderTests clones it before editing for that reason.
        /// </summary>
        public char[] GetData() { return data; }
        public void SetData(char[] val) { data = val; }
        public int GetTotalUses() { return totalUses; }
        public void SetTotalUses(int val) { totalUses = val; }
        public int GetCheckSum() { return checkSum; }
        public void SetCheckSum(int val) { checkSum = val; }
        public string GetHdId() { return hdId; }
        public void SetHdId(string val) { hdId = val; }
        public string GetCpuId() { return cpuId; }
        public void SetCpuId(string val) { cpuId = val; }
        public string GetMacId() { return macId; }
        public void SetMacId(string val) { macId = val; }
        public int GetSanityCheck() { return sanityCheck; }
        public void SetSanityCheck(int val) { sanityCheck = val; }
        public int GetDatVersion() { return datVersion; }
        public void SetDatVersion(int val) { datVersion = val; }
        public void SetFileCheck(int val) { fileCheck = val; }
        public string GetUsername() { return username; }
        public void SetUsername(string val) { username = val; }
        public string GetDomain() { return domain; }
        public void SetDomain(string val) { domain = val; }
        public string GetPinNbr() { return pinNbr; }
        public void SetPinNbr(string val) { pinNbr = val; }
        public void SetUsbSerialNumber(string val) { usbSerialNumber = val; }
        public int GetDateWritten() { return dateWritten; }
        public void SetDateWritten(int val) { dateWritten = val; }
        /// <summary>
        /// SetCheckSumArrayIndex writes into this array, so it throws NullReferenceException until
        /// an array is set here, and IndexOutOfRangeException for an index beyond its end.
        /// </summary>
        public void SetCheckSumArray(int[] val) { checkSumArray = val; }
        public void SetCheckSumArrayIndex(int i, int val) { checkSumArray[i] = val; }
    }
}
