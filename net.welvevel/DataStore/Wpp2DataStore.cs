using System;
using System.Management;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;
using System.Text;
using System.IO;
using net.welvevel.Encryption;

namespace net.welvevel.DataStore
{
    /// <summary>
    /// Encrypted, machine-bound profile data store.
    /// </summary>
    public class Wpp2DataStore : DataStore
    {

        // The dat version
        private const int datVersion = 1123;

        // The sanity check constant
        private const int sanityCheck = 60680;

        // The encryption routine
        private SimpleEncryptionRoutine  bb;

        // Temp counter variable
        private int i = 0;

        // The profile data
        private Profile profile;

        // Temp position variable when reading dat
        private long pos = 0;

        // The data store state
        private DataStoreState state;

        // Skip the data store checks, will allow user to 
        // recover a broken Profile.Xml.NET
        private bool skipDataStoreChecks;

        /// <summary>
        /// The dat file path
        /// </summary>
        private string datFile = "";

        /// <summary>
        /// Last messge returned by a load function
        /// </summary>
        private string message = "";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="BB">Encryption routine object</param>
        /// <param name="DatFile">The path to the dat file</param>
        /// <param name="P">The profile object</param>
        public Wpp2DataStore(SimpleEncryptionRoutine BB, string DatFile, Profile P)
        {
            bb = BB;
            datFile = DatFile;
            profile = P;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="BB">Encryption routine object</param>
        /// <param name="P">The profile object</param>
        public Wpp2DataStore(SimpleEncryptionRoutine BB, Profile P)
        {
            // Without a path, only SetDataStore and GetDataStore do any work. The file methods set
            // message and return early.
            bb = BB;
            datFile = "";
            profile = P;
        }

        /// <summary>
        /// Set the skip data store checks value
        /// </summary>
        /// <param name="val">Boolean value for skip data store checks</param>
        public void SetSkipDataStoreChecks(bool val)
        {
            skipDataStoreChecks = val;
        }

        /// <summary>
        /// Returns the value of the skip data store checks flag
        /// </summary>
        /// <returns>Skip the data store checks</returns>
        public bool GetDataStoreChecks()
        {
            return skipDataStoreChecks;
        }

        /// <summary>
        /// Return the last message
        /// </summary>
        /// <returns>Message</returns>
        public string GetMessage()
        {
            return message;
        }

        /// <summary>
        /// Set the data store state
        /// </summary>
        /// <param name="State">The state of the data store</param>
        public void SetDataStoreState(DataStoreState State)
        {
            state = State;
        }

        /// <summary>
        /// Returns the data store state
        /// </summary>
        /// <returns>The data store state</returns>
        public DataStoreState GetDataStoreState()
        {
            return state;
        }

        /// <summary>
        /// Processes the dat object indicated and performs what it is instructed to do
        /// </summary>
        /// <param name="obj">The dat object</param>
        /// <param name="pos">The current file position</param>
        /// <param name="s">The stream object</param>
        /// <returns>The new file position</returns>
        private long ProcessDatObj(int obj, long pos, Stream s)
        {

            // The reader is left open, because closing it would close the stream that
            // LoadDataStore is still reading.
            BinaryReader br = new BinaryReader(s);
            int numb = 0;
            char[] c;
            string st = "";


            // Each record is an id, an item count, then that many 4-byte items. pos grows by 4 for
            // every Int32 read so LoadDataStore can find the end. The loops use the shared field
            // i, so one instance must not be used from two threads at once.
            switch (obj)
            {

                case 0:	// profile data

                    // The count is bounded by ReadItemCount before the array is sized, so a
                    // corrupt count cannot allocate more than the input holds.
                    numb = ReadItemCount(br);
                    pos += 4;
                    c = new char[numb];

                    for (i = 0; i < numb; i++)
                    {
                        c[i] = BitConvert.ToChar(bb.Decode(BitConvert.GetBytes(br.ReadInt32())), 0);
                        pos += 4;

                    }
                    profile.SetData(c);
                    break;

                case 1: // total uses

                    // The count is read but not used. Exactly one item follows, matching the count
                    // of 1 that SaveDataStore writes for this id.
                    numb = br.ReadInt32();
                    pos += 4;
                    profile.SetTotalUses(BitConvert.ToInt32(bb.Decode(BitConvert.GetBytes(br.ReadInt32())), 0));
                    pos += 4;
                    break;

                case 2: //profile checksum

                    numb = br.ReadInt32();
                    pos += 4;
                    profile.SetCheckSum(BitConvert.ToInt32(bb.Decode(BitConvert.GetBytes(br.ReadInt32())), 0));
                    pos += 4;
                    break;

                case 3: //hd ID

                    numb = ReadItemCount(br);
                    pos += 4;
                    st = "";

                    for (i = 0; i < numb; i++)
                    {
                        st = st + BitConvert.ToChar(bb.Decode(BitConvert.GetBytes(br.ReadInt32())), 0).ToString();
                        pos += 4;
                    }

                    profile.SetHdId(st);
                    break;

                case 4: // CPU ID 

                    numb = ReadItemCount(br);
                    pos += 4;
                    st = "";

                    for (i = 0; i < numb; i++)
                    {
                        st = st + BitConvert.ToChar(bb.Decode(BitConvert.GetBytes(br.ReadInt32())), 0).ToString();
                        pos += 4;
                    }

                    profile.SetCpuId(st);
                    break;

                case 5: // MAC ID

                    numb = ReadItemCount(br);
                    pos += 4;
                    st = "";

                    for (i = 0; i < numb; i++)
                    {
                        st = st + BitConvert.ToChar(bb.Decode(BitConvert.GetBytes(br.ReadInt32())), 0).ToString();
                        pos += 4;
                    }

                    profile.SetMacId(st);
                    break;

                case 6: // sanity check

                    numb = br.ReadInt32();
                    pos += 4;
                    profile.SetSanityCheck(BitConvert.ToInt32(bb.Decode(BitConvert.GetBytes(br.ReadInt32())), 0));
                    pos += 4;
                    break;

                case 7: // dat version

                    numb = br.ReadInt32();  
                    pos += 4;
                    profile.SetDatVersion(BitConvert.ToInt32(bb.Decode(BitConvert.GetBytes(br.ReadInt32())), 0));
                    pos += 4;
                    break;

                case 8:	// checksum of all data

                    numb = br.ReadInt32();
                    pos += 4;
                    profile.SetFileCheck(BitConvert.ToInt32(bb.Decode(BitConvert.GetBytes(br.ReadInt32())), 0));
                    pos += 4;
                    break;

                case 17:	// user name

                    numb = ReadItemCount(br);
                    pos += 4;
                    st = "";

                    for (i = 0; i < numb; i++)
                    {
                        st = st + BitConvert.ToChar(bb.Decode(BitConvert.GetBytes(br.ReadInt32())), 0).ToString();
                        pos += 4;
                    }
                    profile.SetUsername(st);
                    break;

                case 19:	// date written

                    numb = br.ReadInt32();
                    pos += 4;
                    profile.SetDateWritten(BitConvert.ToInt32(bb.Decode(BitConvert.GetBytes(br.ReadInt32())), 0));
                    pos += 4;
                    break;

                case 22:		// domain

                    numb = ReadItemCount(br);
                    pos += 4;
                    st = "";

                    for (i = 0; i < numb; i++)
                    {
                        st = st + BitConvert.ToChar(bb.Decode(BitConvert.GetBytes(br.ReadInt32())), 0).ToString();
                        pos += 4;
                    }
                    profile.SetDomain(st);
                    break;

                // Ids not listed above, such as 18, 20 and 21, are skipped by their count. Their
                // items are read and dropped, which keeps the stream aligned on the next record.
                default:

                    numb = ReadItemCount(br);
                    pos += 4;

                    for (i = 0; i < numb; i++)
                    {
                        br.ReadInt32();
                        pos += 4;
                    }
                    break;

            }

            return pos;
        }

        /// <summary>
        /// Reads an item count and makes sure the remaining data can hold that many 4-byte items
        /// </summary>
        /// <param name="br">The binary reader</param>
        /// <returns>The item count</returns>
        private static int ReadItemCount(BinaryReader br)
        {
            int count = br.ReadInt32();
            Stream s = br.BaseStream;
            // Rejects a negative count, or one needing more 4-byte items than remain. Example:
            // with 20 bytes left, at most 5 items pass. On a stream that cannot seek, Length is
            // not available, so the bound is skipped and a short stream fails in ReadInt32
            // instead.
            if (count < 0 || (s.CanSeek && count > (s.Length - s.Position) / 4))
            {
                throw new InvalidDataException("Invalid item count in data store.");
            }
            return count;
        }

        /// <summary>
        /// Returns true if a conversion is needed for this version of Profile.Dat
        /// </summary>
        /// <returns>True if a conversion is needed</returns>
        public bool ConversionNeeded()
        {
            if (datFile.Equals(""))
            {
                message = "Dat file path is empty.";
                return false;
            }

            StreamReader sr = null;
            BinaryReader br = null;
            long l = -1;
            bool conversionNeeded = false;

            try
            {

                //Open File
                sr = new StreamReader(datFile);
                // Only sr.BaseStream is read. sr never reads text, so it does not buffer ahead or
                // move the stream position.
                br = new BinaryReader(sr.BaseStream);

                // In the 64-bit layout the first Int64 is the zero id of record 0. In the 32-bit
                // layout these 8 bytes hold id 0 and the data length, so they are nonzero unless
                // the data is empty. A file under 8 bytes throws EndOfStreamException.
                l = br.ReadInt64();

                if (l == 0)
                {
                    conversionNeeded = true;
                }
                else
                {
                    conversionNeeded = false;
                }

                try { br.Close(); }
                catch { }
                try { sr.Close(); }
                catch { }

                return conversionNeeded;

            }
            catch (Exception ex)
            {

                try { br.Close(); }
                catch { }
                try { sr.Close(); }
                catch { }

                throw ex;
            }

        }

        /// <summary>
        /// Converts the dat file format
        /// </summary>
        /// <returns>True if the operation was successful, otherwise false</returns>
        public bool ConvertDatFile()
        {

            if (datFile.Equals(""))
            {
                message = "Dat file path is empty.";
                return false;
            }

            StreamReader sr = null;
            BinaryReader br = null;
            long l = -1;
            pos = -1;
            long len = -1;

            StreamWriter swf = null;
            BinaryWriter bw = null;

            try
            {

                //Open File
                sr = new StreamReader(datFile);
                br = new BinaryReader(sr.BaseStream);
                pos = 0;
                len = sr.BaseStream.Length;

                //Open and Create New File
                swf = new StreamWriter(datFile + ".new", false);
                bw = new BinaryWriter(swf.BaseStream);

                //Read Each Int64 In File And Write An Int32
                while (pos < len)
                {
                    // Every Int64 becomes one Int32. A value outside the Int32 range throws
                    // OverflowException, and a length that is not a multiple of 8 ends in
                    // EndOfStreamException. Both happen before the original file is deleted.
                    l = br.ReadInt64();
                    pos += 8;
                    bw.Write(System.Convert.ToInt32(l));
                }

                try { br.Close(); }
                catch { }
                try { sr.Close(); }
                catch { }
                try { bw.Close(); }
                catch { }
                try { swf.Close(); }
                catch { }

                // File.Move does not overwrite, so the old file is deleted first. All four streams
                // are closed above, so the files can be renamed.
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
                try { br.Close(); }
                catch { }
                try { sr.Close(); }
                catch { }
                try { bw.Close(); }
                catch { }
                try { swf.Close(); }
                catch { }

                throw ex;
            }

        }

        /// <summary>
        /// Performs data reads out of the data store
        /// </summary>
        /// <param name="s">The stream object</param>
        /// <param name="length">The length of the stream</param>
        private void LoadDataStore(Stream s, long length)
        {
            BinaryReader br = new BinaryReader(s);
            int tmp = -1;

            pos = 0;

            // The loop ends once pos reaches length, so pos must count every byte ProcessDatObj
            // reads. A record cut short throws from ReadInt32 instead.
            while (pos < length)
            {
                tmp = br.ReadInt32();
                pos += 4;
                pos = ProcessDatObj(tmp, pos, br.BaseStream);
            }
        }

        /// <summary>
        /// Performs the systems data checks
        /// </summary>
        /// <returns>True if the checks pass, otherwise false</returns>
        private bool PerformDataStoreChecks()
        {

            MachineInfo mc = null;

            mc = new MachineInfo();
            char[] chars = null;
            // The checks run in this order and stop at the first mismatch, leaving its text in
            // message. Equals is ordinal here, so a difference in case also fails.
            mc = new MachineInfo();

            // check the data for errors
            if (!profile.GetMacId().Equals(mc.GetMacAddress()))
            {
                message = "MAC Address does not match.";
                return false;
            }

            if (!profile.GetHdId().Equals(mc.GetVolumeSerial("C")))
            {
                message = "Hd Id does not match.";
                return false;
            }

            if (!profile.GetCpuId().Equals(mc.GetCpuId()))
            {
                message = "Cpu Id does not match.";
                return false;
            }

            if (!profile.GetUsername().Equals(System.Environment.UserName))
            {
                message = "Username does not match.";
                return false;
            }

            if (profile.GetData().Length == 0)
            {
                message = "Profile data is empty.";
                return false;
            }

            if (!CheckVersion())
            {
                message = "Check version failed.";
                return false;
            }

            // convert all of the numbers in the checksum into an array values
            chars = profile.GetCheckSum().ToString().ToCharArray();
            profile.SetCheckSumArray(new int[chars.Length]);
            // Each digit becomes its character code, not its value: a checksum of 305 gives 51,
            // 48, 53. A negative checksum starts with 45 for the minus sign. This runs only when
            // every check has passed.
            for (i = 0; i < chars.Length; i++)
            {
                profile.SetCheckSumArrayIndex(i,System.Convert.ToInt32(chars[i]));
            }
            return true;
        }

        /// <summary>
        /// Check to see if the last modified time checks out
        /// </summary>
        /// <returns>True if time checks out</returns>
        public bool CheckLastModifiedTime(DateTime dt)
        {

            // dt is turned into the same day-month-hour-minute number that record 19 holds, so the
            // comparison is only to the minute.
            int j = GetDateWritten(dt);

            if (j != profile.GetDateWritten())
            {
                return false;
            }

            return true;

        }

        /// <summary>
        /// Reads the data store into memory
        /// </summary>
        /// <returns>True if the datastore is read successfully, otherwise false</returns>
        public bool ReadDataStore()
        {

            if (datFile.Equals(""))
            {
                message = "Dat file path is empty.";
                return false;
            }

            StreamReader sr = null;
            System.IO.FileInfo f = null;

            try
            {

                f = new FileInfo(datFile);

                //Open and read dat file
                sr = new StreamReader(datFile);
                LoadDataStore(sr.BaseStream, f.Length);

                try
                {
                    sr.Close();
                }
                catch
                {
                }

                // With checks skipped, this returns true without comparing any machine id, the
                // version or the sanity value.
                if (skipDataStoreChecks)
                {
                    return true;
                }
                else
                {
                    return PerformDataStoreChecks();
                }

            }
            catch (Exception ex)
            {

                try
                {
                    sr.Close();
                }
                catch
                {
                }

                throw ex;
            }

        }

        /// <summary>
        /// Sets the data store
        /// </summary>
        /// <param name="b">Byte array representation of the memory data store</param>
        /// <returns>True if the load was successful, otherwise false</returns>
        public bool SetDataStore(byte[] b)
        {

            MemoryStream ms = null;

            try
            {

                ms = new MemoryStream(b);
                LoadDataStore(ms, b.Length);

                try
                {
                    ms.Close();
                }
                catch
                {
                }

                // Like ReadDataStore, this honours skipDataStoreChecks, so a byte array can also
                // be loaded on another machine.
                if (skipDataStoreChecks)
                {
                    return true;
                }
                else
                {
                    return PerformDataStoreChecks();
                }

            }
            catch (Exception ex)
            {

                try
                {
                    ms.Close();
                }
                catch
                {
                }

                throw ex;
            }

        }

        /// <summary>
        /// Returns an integer representation of the current date written.
        /// </summary>
        /// <returns>Date Written</returns>
        private int GetDateWritten()
        {
            return GetDateWritten(DateTime.Now);
        }

        /// <summary>
        /// Returns an integer representation of the last date written
        /// </summary>
        /// <param name="dt">The date time object</param>
        /// <returns>Date Written</returns>
        private int GetDateWritten(DateTime dt)
        {
            string s = "";
            string s2 = "";
            int i = 0;

            // Builds the day, then month, hour and minute as two digits each; the day is not
            // padded. Example: 5 March 14:07 gives 5031407, and 31 December 23:59 gives 31122359,
            // which still fits in an int.
            i = dt.Day;
            s = i.ToString();
            s2 = s2 + s;	//currentDay

            i = dt.Month;
            s = i.ToString();
            if (i < 10)
            {
                s = "0" + s;
            }
            s2 = s2 + s;	//currentMonth

            i = dt.Hour;
            s = i.ToString();
            if (i < 10)
            {
                s = "0" + s;
            }
            s2 = s2 + s;	//currentHour

            i = dt.Minute;
            s = i.ToString();
            if (i < 10)
            {
                s = "0" + s;
            }
            s2 = s2 + s;	//currentMinute

            i = System.Convert.ToInt32(s2);

            return i;

        }

        /// <summary>
        /// Check the version of the data file
        /// </summary>
        /// <returns>True if datfile is compatable with this Profile.xml.NET distrobution</returns>
        private bool CheckVersion()
        {

            int version = profile.GetDatVersion();

            // A store written with another version number, such as 1121, fails here even when its
            // sanity value of 60680 matches.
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

        /// <summary>
        /// Serializes the data store to the file
        /// </summary>
        /// <param name="s">The stream object</param>
        public void SaveDataStore(Stream s)
        {

            MachineInfo mc = null;
            char[] chars = null;
            mc = new MachineInfo();

            BinaryWriter bw = new BinaryWriter(s);

            // Records are written in the layout ProcessDatObj reads: id, item count, items. The
            // order is 0, 1, 2, 3, 4, 5, 6, 7, 17, 22, 19. Fixed-size records always write a count
            // of 1.
            bw.Write(0);
            bw.Write(profile.GetData().Length);
            int i = profile.GetData().Length;

            for (int j =0; j < i; j++)
            {
                bw.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(profile.GetData()[j])), 0));
            }

            bw.Write(1);
            bw.Write(1);
            bw.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(profile.GetTotalUses())), 0));

            bw.Write(2);
            bw.Write(1);
            bw.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(profile.GetCheckSum())), 0));

            bw.Write(3);
            // These ids are read from this machine at save time, not taken from the profile.
            // Saving therefore binds the store to the current machine and user.
            chars = mc.GetVolumeSerial("c").ToCharArray();
            bw.Write(chars.Length);
            for (int j =0; j < chars.Length; j++)
            {
                bw.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(chars[j])), 0));
            }

            chars = mc.GetCpuId().ToCharArray();
            bw.Write(4);
            bw.Write(chars.Length);
            for (int j =0; j < chars.Length; j++)
            {
                bw.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(chars[j])), 0));
            }

            chars = mc.GetMacAddress().ToCharArray();
            bw.Write(5);
            bw.Write(chars.Length);
            for (int j =0; j < chars.Length; j++)
            {
                bw.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(chars[j])), 0));
            }

            bw.Write(6);
            bw.Write(1);
            bw.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(sanityCheck)), 0));

            bw.Write(7);
            bw.Write(1);
            bw.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(datVersion)), 0));

            bw.Write(17);
            bw.Write(System.Environment.UserName.Length);
            chars = System.Environment.UserName.ToCharArray();
            for (int j =0; j < chars.Length; j++)
            {
                bw.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(chars[j])), 0));
            }

            // The domain record uses id 22. Here it is read back by case 22; TheVaultDataStore has
            // no case for it and skips it.
            bw.Write(22);
            bw.Write(System.Environment.UserDomainName.Length);
            chars = System.Environment.UserDomainName.ToCharArray();
            for (int j =0; j < chars.Length; j++)
            {
                bw.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(chars[j])), 0));
            }

            bw.Write(19);
            bw.Write(1);
            // The date is written last and taken at the moment of writing, to the minute.
            bw.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(GetDateWritten())), 0));

        }

        /// <summary>
        /// Writes the data store to disk
        /// </summary>
        public void WriteDataStore()
        {

            if (datFile.Equals(""))
            {
                message = "Dat file path is empty.";
                return;
            }

            StreamWriter sw = null;
            BinaryWriter bw = null;

            try
            {

                // Serializes into a .tmp file first, so an exception while writing leaves the
                // existing dat file as it was.
                sw = new StreamWriter(datFile + ".tmp", false);
                bw = new BinaryWriter(sw.BaseStream);

                SaveDataStore(bw.BaseStream);

                try
                {
                    bw.Flush();
                    bw.Close();
                }
                catch
                {
                }
                // bw.Close() has already closed the stream that sw shares. The empty catch absorbs
                // any exception sw then throws on Flush or Close.
                try
                {
                    sw.Flush();
                    sw.Close();
                }
                catch { }

                // File.Move does not overwrite an existing file, hence the delete before the
                // rename.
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
                catch
                {
                }
                try
                {
                    sw.Close();
                }
                catch { }

                throw ex;
            }

        }

        /// <summary>
        /// Returns a byte[] representation of the memory data store
        /// </summary>
        /// <returns>Data store in a byte[]</returns>
		public byte[] GetDataStore()
		{
            MemoryStream ms = null;

            try
            {

                ms = new MemoryStream();
                SaveDataStore(ms);

                try
                {
                    ms.Close();
                }
                catch
                {
                }

                // MemoryStream.ToArray still works after Close, so the bytes can be taken here.
                return ms.ToArray();

            }
            catch (Exception ex)
            {

                try
                {
                    ms.Close();
                }
                catch
                {
                }

                throw ex;
            }

		}

    }
}
