/*
 * Persists a profile in a binary record format and restores it, tying it to the current machine
 * and user. SaveDataStore writes a sequence of records, each an int type, an int count and count
 * int values passed through the shared encoder bb. WriteDataStore sends that output to the dat
 * file through a temporary file, and GetDataStore sends it to a byte array. ReadDataStore and
 * SetDataStore run LoadDataStore, which walks the records through ProcessDatObj into the profile;
 * unless checks are skipped, PerformDataStoreChecks then compares the profile with MachineInfo,
 * the user name and the version constants. ConversionNeeded detects a file whose items are 64-bit,
 * and ConvertDatFile rewrites it into the 32-bit layout that LoadDataStore reads.
 */
using System;
using System.IO;
using net.welvevel.Encryption;

namespace net.welvevel.DataStore
{
    // Writes, reads and reports information inside the WPP dat file
    public class WppDataStore : DataStore
    {
        // datVersion is the version number stored in the file
        private const int datVersion = 1120;
        // sanityCheck is the internal number used in the file to verify file is readable
        private const int sanityCheck = 60680;
        /// <summary>
        /// Encoder for every stored value: SaveDataStore passes each value through Encode, and
        /// ProcessDatObj passes each value read through Decode.
        /// </summary>
        private net.welvevel.Encryption.SimpleEncryptionRoutine bb;
        /// <summary>
        /// With an empty path, ConversionNeeded, ConvertDatFile and ReadDataStore return false, and
        /// WriteDataStore returns without writing; each of them sets message first.
        /// </summary>
        private string datFile = "";
        /// <summary>
        /// Only failure paths set this, and nothing clears it, so after a successful call it can
        /// still hold an earlier failure text.
        /// </summary>
        private string message = "";
        /// <summary>
        /// ProcessDatObj, PerformDataStoreChecks and SaveDataStore all use this field as their loop
        /// counter, so those methods must not run at the same time on one instance.
        /// </summary>
        private int i;
        /// <summary>
        /// Reads fill this same profile object in place, and SaveDataStore and the checks read from
        /// it.
        /// </summary>
        private Profile profile;
        /// <summary>
        /// Counts the bytes consumed by the current read, not the stream's Position; LoadDataStore
        /// sets it from ProcessDatObj's result, and ConvertDatFile uses it for its copy loop.
        /// </summary>
        private long pos;
        /// <summary>
        /// Only stored and returned here; no method in this class reads it.
        /// </summary>
        private DataStoreState state;
        /// <summary>
        /// When true, ReadDataStore and SetDataStore return true straight after loading, without
        /// the machine, user and version checks.
        /// </summary>
        private bool skipDataStoreChecks;
        // Constructor for WPP Data Store
        public WppDataStore(net.welvevel.Encryption.SimpleEncryptionRoutine BB, string DatFile, Profile P)
        {
            bb = BB;
            datFile = DatFile;
            profile = P;
        }
        // Constructor for WPP Data Store
        //
        // param: BB SimpleEncryptionRoutine object
        public WppDataStore(net.welvevel.Encryption.SimpleEncryptionRoutine BB, Profile P)
        {
            bb = BB;
            // Without a path every file method stops at its empty-path check, so this instance
            // works only through SetDataStore, GetDataStore and SaveDataStore.
            datFile = "";
            profile = P;
        }

        // Sets whether to skip data store checks, used for instances where there may not be a dat file available
        public void SetSkipDataStoreChecks(bool val)
        {
            skipDataStoreChecks = val;
        }

        // Gets whether data store checks have been skipped
        public bool GetDataStoreChecks()
        {
            // Returns the skip flag itself, so true means the checks are being skipped.
            return skipDataStoreChecks;
        }
        // Gets the message stored in the data store object
        public string GetMessage()
        {
            return message;
        }

        // Sets the state of the data store, see DataStoreState enum for more details
        public void SetDataStoreState(DataStoreState State)
        {
            state = State;
        }
        public DataStoreState GetDataStoreState()
        {
            return state;
        }

        // Reads a Dat File Object and returns the absolute pos after it
        private long ProcessDatObj(int obj, long pos, Stream s)
        {
            // The caller has already read the type; this reads the count and then the values,
            // adding 4 to pos for every int so the caller's loop can stop at the stream length.
            // Example: a type 0 record holding 3 characters takes 4 + 4 + 3 * 4 = 20 bytes,
            // counting its type.
            BinaryReader br = new BinaryReader(s);
            int count = 0;
            char[] t;
            string tc;
            switch (obj)
            {
                // Type D - Data

                case 0:
                    // The count decoded values become the profile data characters; a count of 0
                    // gives an empty array, which PerformDataStoreChecks rejects.
                    count = br.ReadInt32();
                    pos = pos + 4;
                    t = new char[count];

                    i = 0;
                    while (i < count)
                    {
                        t[i] = BitConvert.ToChar(bb.Decode(BitConvert.GetBytes(br.ReadInt32())), 0);
                        pos = pos + 4;
                        i++;
                    }
                    profile.SetData(t);
                    break;
                // Type T - Total Uses
                case 1:
                    // Single-value records (types 1, 2, 6, 7 and 8) read the count but then read
                    // exactly one value, whatever the count says; SaveDataStore writes 1 there for
                    // the ones it writes. Such a record takes 12 bytes with its type.
                    count = br.ReadInt32();
                    pos = pos + 4;
                    profile.SetTotalUses(BitConvert.ToInt32(bb.Decode(BitConvert.GetBytes(br.ReadInt32())), 0));
                    pos = pos + 4;
                    break;
                // Type C - Checksum
                case 2:
                    count = br.ReadInt32();
                    pos = pos + 4;
                    profile.SetCheckSum(BitConvert.ToInt32(bb.Decode(BitConvert.GetBytes(br.ReadInt32())), 0));
                    pos = pos + 4;
                    break;
                // Type HDID - HD ID
                case 3:
                    // Text records (types 3, 4, 5 and 17) build a string from one decoded
                    // character per value; a count of 0 gives an empty string.
                    count = br.ReadInt32();
                    pos = pos + 4;
                    tc = "";
                    i = 0;
                    while (i < count)
                    {
                        tc = tc + BitConvert.ToChar(bb.Decode(BitConvert.GetBytes(br.ReadInt32())), 0).ToString();
                        pos = pos + 4;
                        i++;
                    }
                    profile.SetHdId(tc);
                    break;
                // Type CPUID - Serial Number
                case 4:
                    count = br.ReadInt32();
                    pos = pos + 4;
                    tc = "";
                    i = 0;
                    while (i < count)
                    {
                        tc = tc + BitConvert.ToChar(bb.Decode(BitConvert.GetBytes(br.ReadInt32())), 0).ToString();
                        pos = pos + 4;
                        i++;
                    }
                    profile.SetCpuId(tc);
                    break;
                // Type MACID - Mac Id
                case 5:
                    count = br.ReadInt32();
                    pos = pos + 4;
                    tc = "";
                    i = 0;
                    while (i < count)
                    {
                        tc = tc + BitConvert.ToChar(bb.Decode(BitConvert.GetBytes(br.ReadInt32())), 0).ToString();
                        pos = pos + 4;
                        i++;
                    }
                    profile.SetMacId(tc);
                    break;

                // Type SC - Sanity Check
                case 6:
                    count = br.ReadInt32();
                    pos = pos + 4;
                    profile.SetSanityCheck(BitConvert.ToInt32(bb.Decode(BitConvert.GetBytes(br.ReadInt32())), 0));
                    pos = pos + 4;
                    break;
                // Type DV - Dat Version
                case 7:
                    count = br.ReadInt32();
                    pos = pos + 4;
                    profile.SetDatVersion(BitConvert.ToInt32(bb.Decode(BitConvert.GetBytes(br.ReadInt32())), 0));
                    pos = pos + 4;
                    break;
                // Type FC - File Check
                case 8:
                    // SaveDataStore writes no type 8 record, so the profile's file check is set
                    // only when the input holds one.
                    count = br.ReadInt32();
                    pos = pos + 4;
                    profile.SetFileCheck(BitConvert.ToInt32(bb.Decode(BitConvert.GetBytes(br.ReadInt32())), 0));
                    pos = pos + 4;
                    break;
                // Type UN - Windows Username 
                case 17:
                    count = br.ReadInt32();
                    pos = pos + 4;
                    tc = "";
                    i = 0;
                    while (i < count)
                    {
                        tc = tc + BitConvert.ToChar(bb.Decode(BitConvert.GetBytes(br.ReadInt32())), 0).ToString();
                        pos = pos + 4;
                        i++;
                    }
                    profile.SetUsername(tc);
                    break;
                default:
                    // Unknown types are skipped by reading and discarding count values, which
                    // leaves pos at the start of the next record.
                    count = br.ReadInt32();
                    pos = pos + 4;
                    i = 0;
                    while (i < count)
                    {
                        br.ReadInt32();
                        pos = pos + 4;
                        i++;
                    }
                    break;
            }
            return pos;
        }

        // Conversion dat reading - the dat file needs a conversion when its first 64 bit item is zero
        public bool ConversionNeeded()
        {
            // The empty-path case returns the same false as "no conversion", so only message tells
            // the two apart.
            if (datFile.Equals(""))
            {
                message = "Dat file path is empty.";
                return false;
            }
            StreamReader sr = null;
            BinaryReader br = null;
            long lng = -1;
            bool ret = false;
            try
            {

                sr = new StreamReader(datFile);
                br = new BinaryReader(sr.BaseStream);
                // Reads the first 8 bytes; a shorter file throws EndOfStreamException, which is
                // rethrown after the readers are closed.
                lng = br.ReadInt64();

                // In the 64-bit layout the first item is the data record's type 0, so it reads as
                // zero. In the 32-bit layout these 8 bytes are type 0 followed by the data count,
                // which BinaryReader reads little-endian as count * 2^32, so a 32-bit file with an
                // empty data record also reads as zero.
                if (lng == 0)
                {
                    ret = true;
                }
                else
                {
                    ret = false;
                }

                try
                {
                    br.Close();
                }
                catch { }

                try
                {
                    sr.Close();
                }
                catch { }

                return ret;
            }
            catch (Exception ex)
            {
                try
                {
                    br.Close();
                }
                catch { }

                try
                {
                    sr.Close();
                }
                catch { }

                throw ex;
            }
        }

        // Converts a 64 bit DAT file to 32 bit
        public bool ConvertDatFile()
        {
            if (datFile.Equals(""))
            {
                message = "Dat file path is empty.";
                return false;
            }
            StreamReader sr = null;
            BinaryReader br = null;

            long tmp = -1;
            pos = -1;
            long len = -1;


            StreamWriter sw = null;
            BinaryWriter bw = null;

            try
            {
                sr = new StreamReader(datFile);
                br = new BinaryReader(sr.BaseStream);

                pos = 0;
                len = sr.BaseStream.Length;

                sw = new StreamWriter(datFile + ".new", false);
                bw = new BinaryWriter(sw.BaseStream);


                // Copies each 8-byte item as a 4-byte int, so 16 bytes in give 8 bytes out. A
                // length that is not a multiple of 8 makes the last ReadInt64 throw, and a value
                // outside the int range makes Convert.ToInt32 throw OverflowException; either way
                // the original file stays in place and a partial ".new" file is left behind.
                while (pos < len)
                {
                    tmp = br.ReadInt64();
                    pos = pos + 8;
                    bw.Write(Convert.ToInt32(tmp));
                }

                // Everything is closed before the swap so that all bytes are written out and
                // neither file is still held open when it is deleted or moved.
                try
                {
                    br.Close();
                }
                catch { }

                try
                {
                    sr.Close();
                }
                catch { }

                try
                {
                    bw.Close();
                }
                catch { }

                try
                {
                    sw.Close();
                }
                catch { }



                // Delete followed by move replaces the file; between the two calls only the ".new"
                // copy exists.
                if (File.Exists(datFile))
                {
                    File.Delete(datFile);
                }
                if (File.Exists(datFile + ".new"))
                {
                    File.Move(datFile + ".new", datFile);
                }

                return true;

            }
            catch (Exception ex)
            {
                try
                {
                    br.Close();
                }
                catch { }

                try
                {
                    sr.Close();
                }
                catch { }

                try
                {
                    bw.Close();
                }
                catch { }

                try
                {
                    sw.Close();
                }
                catch { }

                throw ex;
            }
        }

        // Loads the data store from the stream
        private void LoadDataStore(Stream s, long length)
        {
            BinaryReader br = new BinaryReader(s);
            int type = -1;
            pos = 0;
            // Reads records until pos reaches length; the stream must start at a record boundary,
            // and a record that stops short makes a read throw.
            while (pos < length)
            {
                type = br.ReadInt32();
                pos = pos + 4;
                pos = ProcessDatObj(type, pos, br.BaseStream);
            }
        }

        // After a Dat File has been read into the profile, the profile is checked against the machine, the user and the dat version
        private bool PerformDataStoreChecks()
        {
            MachineInfo mi = null;
            mi = new MachineInfo();

            char[] tc = null;
            mi = new MachineInfo();

            // Checks run in this order and stop at the first mismatch, leaving its text in
            // message; the machine values are read fresh from MachineInfo each time.
            if (!profile.GetMacId().Equals(mi.GetMacAddress()))
            {
                message = "MAC Address does not match.";
                return false;
            }
            if (!profile.GetHdId().Equals(mi.GetVolumeSerial("C")))
            {
                message = "Hd Id does not match.";
                return false;
            }
            if (!profile.GetCpuId().Equals(mi.GetCpuId()))
            {
                message = "Cpu Id does not match.";
                return false;
            }
            // Equals here is an exact, case-sensitive comparison, so a user name that differs only
            // in case fails.
            if (!profile.GetUsername().Equals(Environment.UserName))
            {
                message = "Username does not match.";
                return false;
            }
            if (profile.GetData().Length == 0)
            {
                message = "Profile data is empty.";
                return false;
            }

            // Version and sanity numbers are checked after the machine and user checks, so a file
            // saved on another machine reports the machine mismatch first.
            if (!CheckVersion())
            {
                message = "Check version failed.";
                return false;
            }
            // Builds the checksum array from the decimal text of the checksum, one entry per
            // character holding that character's code. Example: checksum 507 gives "507" and the
            // array {53, 48, 55}, and -5 gives {45, 53}.
            tc = profile.GetCheckSum().ToString().ToCharArray();
            profile.SetCheckSumArray(new int[tc.Length]);
            i = 0;
            while (i < tc.Length)
            {
                profile.SetCheckSumArrayIndex(i, Convert.ToInt32(tc[i]));
                i++;
            }

            return true;
        }

        // The initial read of the dat file involves decoding the values into the profile object
        public bool ReadDataStore()
        {
            if (datFile.Equals(""))
            {
                message = "Dat file path is empty.";
                return false;
            }

            StreamReader sr = null;
            FileInfo fi = null;

            try
            {
                // FileInfo.Length supplies the byte count at which the load loop stops.
                fi = new FileInfo(datFile);
                sr = new StreamReader(datFile);

                LoadDataStore(sr.BaseStream, fi.Length);

                try
                {
                    sr.Close();
                }
                catch { }

                // Skipping the checks returns true even when the data record was empty.
                if (skipDataStoreChecks)
                {
                    return true;
                }
                // The checks run after the reader is closed, so a false result has already
                // released the file.
                return PerformDataStoreChecks();
            }
            catch (Exception ex)
            {
                try
                {
                    sr.Close();
                }
                catch { }

                throw ex;
            }
        }

        // Unlike the ReadDataStore, this method loads the profile from byte data instead of the dat file
        public bool SetDataStore(byte[] b)
        {
            MemoryStream ms = null;

            try
            {
                // Accepts the bytes GetDataStore produces, since both go through the same record
                // layout.
                ms = new MemoryStream(b);

                LoadDataStore(ms, b.Length);
                try
                {
                    ms.Close();
                }
                catch { }

                if (skipDataStoreChecks)
                {
                    return true;
                }
                return PerformDataStoreChecks();
            }
            catch (Exception ex)
            {
                try
                {
                    ms.Close();
                }
                catch { }

                throw ex;
            }
        }

        // Checks the dat version and the sanity check number of the profile
        private bool CheckVersion()
        {
            // The version and the sanity number must equal the constants 1120 and 60680 that
            // SaveDataStore writes; either mismatch gives false.
            int version = profile.GetDatVersion();
            if (version == datVersion)
            {
                if (profile.GetSanityCheck() == sanityCheck)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        // Writes the profile variables and the machine information to the stream
        public void SaveDataStore(Stream s)
        {
            MachineInfo mi = null;

            char[] tc = null;
            mi = new MachineInfo();

            // Writes records in the order 0, 1, 2, 3, 4, 5, 6, 7, 17, each as type, count and
            // encoded values; ProcessDatObj accepts them in any order.
            BinaryWriter bw = new BinaryWriter(s);

            bw.Write(0);
            bw.Write(profile.GetData().Length);
            int datalen = profile.GetData().Length;
            i = 0;
            while (i < datalen)
            {
                bw.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(profile.GetData()[i])), 0));
                i++;
            }

            // Each single-value record gets a count of 1, matching the one value ProcessDatObj
            // reads for it.
            bw.Write(1);
            bw.Write(1);
            bw.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(profile.GetTotalUses())), 0));

            bw.Write(2);
            bw.Write(1);
            bw.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(profile.GetCheckSum())), 0));

            // The hardware and user records come from MachineInfo and Environment at save time,
            // not from the profile, so a save on another machine writes that machine's values.
            bw.Write(3);
            tc = mi.GetVolumeSerial("c").ToCharArray();
            bw.Write(tc.Length);
            i = 0;
            while (i < tc.Length)
            {
                bw.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(tc[i])), 0));
                i++;
            }

            tc = mi.GetCpuId().ToCharArray();
            bw.Write(4);
            bw.Write(tc.Length);
            i = 0;
            while (i < tc.Length)
            {
                bw.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(tc[i])), 0));
                i++;
            }

            tc = mi.GetMacAddress().ToCharArray();
            bw.Write(5);
            bw.Write(tc.Length);
            i = 0;
            while (i < tc.Length)
            {
                bw.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(tc[i])), 0));
                i++;
            }

            // The sanity and version records come from the class constants, not the profile, so a
            // file written here carries the values CheckVersion expects.
            bw.Write(6);
            bw.Write(1);
            bw.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(sanityCheck)), 0));

            bw.Write(7);
            bw.Write(1);
            bw.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(datVersion)), 0));

            bw.Write(17);
            // The count is the user name's length, which equals the number of characters written
            // after it.
            bw.Write(Environment.UserName.Length);
            tc = Environment.UserName.ToCharArray();
            i = 0;
            while (i < tc.Length)
            {
                bw.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(tc[i])), 0));
                i++;
            }

        }

        // Writes to the dat file
        public void WriteDataStore()
        {
            // An empty path returns without writing or throwing; only message shows what happened.
            if (datFile.Equals(""))
            {
                message = "Dat file path is empty.";
                return;
            }
            StreamWriter sw = null;
            BinaryWriter bw = null;

            try
            {
                // Writes to ".tmp" first, so an exception during saving leaves the existing dat
                // file untouched.
                sw = new StreamWriter(datFile + ".tmp", false);
                bw = new BinaryWriter(sw.BaseStream);
                SaveDataStore(bw.BaseStream);
                try
                {
                    bw.Flush();
                    bw.Close();
                }
                catch { }

                try
                {
                    sw.Flush();
                    sw.Close();
                }
                catch { }

                // The old file is deleted first because File.Move fails when the target already
                // exists.
                if (File.Exists(datFile))
                {
                    File.Delete(datFile);
                }
                File.Move(datFile + ".tmp", datFile);
            }
            catch (Exception ex)
            {
                try
                {
                    bw.Close();
                }
                catch { }

                try
                {
                    sw.Close();
                }
                catch { }

                throw ex;
            }
        }

        // Gets the internal data store as the byte data of a memory stream, which SetDataStore can load again
        public byte[] GetDataStore()
        {
            MemoryStream ms = null;

            try
            {
                ms = new MemoryStream();
                SaveDataStore(ms);
                try
                {
                    // MemoryStream.ToArray still returns the contents after Close, so the bytes
                    // survive the close.
                    ms.Close();
                }
                catch { }
                return ms.ToArray();
            }
            catch (Exception ex)
            {
                try
                {
                    ms.Close();
                }
                catch { }

                throw ex;
            }
        }
    }
}
