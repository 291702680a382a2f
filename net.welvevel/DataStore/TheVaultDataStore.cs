using System;
using System.Text;
using System.IO;
using net.welvevel.Encryption;

namespace net.welvevel.DataStore
{
	/// <summary>
	/// Summary description for VaultDataStore.
	/// </summary>
	public class TheVaultDataStore : DataStore
	{
		private string datFile= "";
		private string message= "";
		private SimpleEncryptionRoutine bb;
		/// <summary>
		/// The loop counter is this shared field, so one instance must not be read or saved from
		/// two threads at once.
		/// </summary>
		private int i;
		/// <summary>
		/// Both constants are written into every saved store and must match on load, or
		/// CheckVersion rejects the store.
		/// </summary>
		private const int datVersion= 1121;
		private const int sanityCheck= 60680;
		private Profile profile;
		private long pos;
		private DataStoreState state;
		private bool skipDataStoreChecks= false;
		

		/*********************************************************************************
		* Constructor 
		* 
		* @param SimpleEncryptionRoutine BB
		* @param string DatFile
		* @param Profile P
		* 
		*/
		public TheVaultDataStore(SimpleEncryptionRoutine BB, string DatFile, Profile P)
		{
			bb= BB;
			datFile= DatFile;
			profile= P;
		}

		public TheVaultDataStore(SimpleEncryptionRoutine BB, Profile P)
		{
			// Without a path, only SetDataStore and GetDataStore do any work. The file methods set
			// message and return early.
			bb= BB;
			datFile= "";
			profile= P;
		}
		//--------------------End Constructor--------------------------------------

		/**********************************************************************
		* SetSkipDataStoreChecks
		* 
		* Sets the skipDataStoreChecks property
		* 
		* @param boolean val
		*/
		public void SetSkipDataStoreChecks(bool val)
		{
			skipDataStoreChecks= val;
		}
		
		/**********************************************************************
		* GetDataStoreChecks
		* 
		* Gets the skipDataStoreChecks property
		* 
		* @return bool
		*/
		public bool GetDataStoreChecks()
		{
			return skipDataStoreChecks;
		}

		/**********************************************************************
		* GetMessage
		* 
		* Gets the message property
		* 
		* @return string
		*/
		public string GetMessage()
		{
			return message;
		}

		/**********************************************************************
		* SetDataStoreState
		* 
		* Sets the state property
		* 
		*/
		public void SetDataStoreState(DataStoreState State)
		{
			state= State;
		}

		/**********************************************************************
		* GetDataStoreState
		* 
		* Gets the state property
		* 
		*/
		public DataStoreState GetDataStoreState()
		{
			return state;
		}

		/*************************************************************************
		* ProcessDatObj
		* 
		* This functions reads the data store object.  I haven't used this in
		* a while, but from my notes I believe that 15 and 16 are reserved
		*
		* I also don't remember what this code is actually doing
		* except  when it reads a data block from the .dat file
		* having a length > 1 it splits them off
		*
		* @param int obj- object that was read from the .dat file
		* @param long pos- pos of the stream reader
		* @param Stream s- the stream
		* 
		* @return long pos
		*/
		private long ProcessDatObj(int obj, long pos, Stream s)
		{
			// The reader is left open, because closing it would close the stream that
			// LoadDataStore is still reading.
			BinaryReader r= new BinaryReader(s);
			int len=0;
			char[] ch;
			string _s;

			// Each record is an id, an item count, then that many 4-byte items. pos grows by 4 for
			// every Int32 read, so LoadDataStore knows where the data ends.
			switch (obj)
			{
				case 0:		len= ReadLength(r);
							pos+= 4;
							// ReadLength has already bounded len by the bytes left, so this array
							// can never be larger than the input.
							ch= new char[len];
							for (i=0; i<len; i++)
							{
								ch[i]= BitConvert.ToChar(bb.Decode(BitConvert.GetBytes(r.ReadInt32())),0);
								pos+= 4;
							}
							profile.SetData(ch);
							break;
				// The count is read but not used. Exactly one item follows, matching the count of
				// 1 that SaveDataStore writes for this id.
				case 1:		len= r.ReadInt32();
							pos+= 4;
							profile.SetTotalUses(BitConvert.ToInt32(bb.Decode(BitConvert.GetBytes(r.ReadInt32())),0));
							pos+= 4;
							break;

				case 2:		len= r.ReadInt32();
							pos+= 4;
							profile.SetCheckSum(BitConvert.ToInt32(bb.Decode(BitConvert.GetBytes(r.ReadInt32())),0));
							pos+= 4;
							break;

				case 3:		len= ReadLength(r);
							pos+= 4;
							_s= "";
							for (i=0; i<len; i++)
							{
								_s += BitConvert.ToChar(bb.Decode(BitConvert.GetBytes(r.ReadInt32())),0).ToString();
								pos+= 4;
							}
							profile.SetHdId(_s);
							break;

				case 4:		len= ReadLength(r);
							pos+= 4;
							_s= "";
							for (i=0; i<len; i++)
							{
								_s += BitConvert.ToChar(bb.Decode(BitConvert.GetBytes(r.ReadInt32())),0).ToString();
								pos+= 4;
							}
							profile.SetCpuId(_s);
							break;		

				case 5:		len= ReadLength(r);
							pos+= 4;
							_s= "";
							for (i=0; i<len; i++)
							{
								_s += BitConvert.ToChar(bb.Decode(BitConvert.GetBytes(r.ReadInt32())),0).ToString();
								pos+= 4;
							}
							profile.SetMacId(_s);
							break;
							
				case 6:		len= r.ReadInt32();
							pos+= 4;
							profile.SetSanityCheck(BitConvert.ToInt32(bb.Decode(BitConvert.GetBytes(r.ReadInt32())),0));
							pos+= 4;
							break;

				case 7:		len= r.ReadInt32();
							pos+= 4;
							profile.SetDatVersion(BitConvert.ToInt32(bb.Decode(BitConvert.GetBytes(r.ReadInt32())),0));
							pos+= 4;
							break;

				case 8:		len= r.ReadInt32();
							pos+= 4;
							profile.SetFileCheck(BitConvert.ToInt32(bb.Decode(BitConvert.GetBytes(r.ReadInt32())),0));
							pos+= 4;
							break;

				case 17:	len= ReadLength(r);
							pos+= 4;
							_s= "";
							for (i=0; i<len; i++)
							{
								_s+= BitConvert.ToChar(bb.Decode(BitConvert.GetBytes(r.ReadInt32())),0).ToString();
								pos+= 4;
							}
							profile.SetUsername(_s);
							break;

				case 18:	len= ReadLength(r);
							pos+= 4;
							_s= "";
							for (i=0; i<len; i++)
							{
								_s+= BitConvert.ToChar(bb.Decode(BitConvert.GetBytes(r.ReadInt32())),0).ToString();
								pos+= 4;
							}
							profile.SetUsbSerialNumber(_s);
							break;

				case 19:	len= r.ReadInt32();
							pos+= 4;
							profile.SetDateWritten(BitConvert.ToInt32(bb.Decode(BitConvert.GetBytes(r.ReadInt32())),0));
							pos+= 4;
							break;

				case 20:	len= ReadLength(r);
							pos+= 4;
							_s= "";
							for (i=0; i<len; i++)
							{
								_s=_s + BitConvert.ToChar(bb.Decode(BitConvert.GetBytes(r.ReadInt32())),0);
								pos+= 4;
							}
							profile.SetPinNbr(_s);
							break;

				// Unlisted ids share the case 21 body. Their items are read and dropped, which
				// keeps the stream in step for the next record.
				default:
				case 21:	len= ReadLength(r);
							pos+= 4;
							for (i=0; i<len; i++)
							{
								r.ReadInt32();
								pos+= 4;
							}
							break;
			}
			return pos;
		}
		//-------------------End ProcessDatObj-------------------------------

		private static int ReadLength(BinaryReader r)
		{
			// Rejects a negative count, or one needing more 4-byte items than remain. Example:
			// with 20 bytes left, at most 5 items pass. Reading Length needs a seekable stream.
			int len= r.ReadInt32();
			Stream bs= r.BaseStream;
			if (len < 0 || len > (bs.Length - bs.Position) / 4)
				throw new EndOfStreamException("Object length exceeds the remaining data.");
			return len;
		}

		/*********************************************************************
		* ConversionNeeded
		* 
		* This function checks to see if conversion of the data store file
		* from 64-bit to 32-bit is needed.
		* 
		* @return bool
		*/
		public bool ConversionNeeded()
		{
			FileStream fs= null;
			BinaryReader r= null;
			long obj= -1;
			bool conversion= false;
			
			if (datFile.Equals(""))
			{
				message= "Dat file path is empty.";
				return false;
			}

			try
			{
				fs= new FileStream(datFile, FileMode.Open, FileAccess.Read);
				r= new BinaryReader(fs);
				// In the 64-bit layout the first Int64 is the zero id of record 0. In the 32-bit
				// layout these 8 bytes hold id 0 and the data length, so they are nonzero unless
				// the data is empty. A file under 8 bytes throws EndOfStreamException.
				obj= r.ReadInt64();

				if (obj == 0)
				{
					conversion= true;
				}
				else
				{
					conversion= false;
				}

				try
				{
					r.Close();
				}
				catch{}
				try
				{
					fs.Close();
				}
				catch{}

				return conversion;
			}
			catch (Exception ex)
			{
				try
				{
					r.Close();
				}
				catch{}
				try
				{
					fs.Close();
				}
				catch{}

				throw ex;
			}
		}			

		/*********************************************************************
		* ConvertDatFile
		* 
		* This function converts the data store from 64-bit to 32-bit.
		* 
		* @return bool
		*/
		public bool ConvertDatFile()
		{
			FileStream fs= null;
			BinaryReader r= null;
			long obj= -1;
			FileStream fn= null;
			BinaryWriter w= null;
			long end= -1;
			pos= -1;

			if (datFile.Equals(""))
			{
				message= "Dat file path is empty.";
				return false;
			}

			try
			{
				fs= new FileStream(datFile, FileMode.Open, FileAccess.Read);
				r= new BinaryReader(fs);
				pos= 0;
				end= fs.Length;

				fn= new FileStream(datFile + ".new", FileMode.Create, FileAccess.Write);
				w= new BinaryWriter(fn);

				// Every Int64 becomes one Int32, so the file halves in size. A value outside the
				// Int32 range throws OverflowException, and a length that is not a multiple of 8
				// ends in EndOfStreamException. Either one happens before the original file is
				// deleted.
				while (pos < end)
				{
					obj= r.ReadInt64();	// the id of the object
					pos+= 8;
	
					w.Write(Convert.ToInt32(obj));
				}
	
				try
				{
					r.Close();
				}
				catch{}
				try
				{
					fs.Close();
				}
				catch{}
				try
				{
					w.Close();
				}
				catch{}
				try
				{
					fn.Close();
				}
				catch{}

				// File.Move does not overwrite, so the old file is deleted first. Both streams are
				// already closed at this point, so the files can be renamed.
				if (File.Exists(datFile))
				{
					File.Delete(datFile);
				}

				if(File.Exists(datFile + ".new"))
				{
					File.Move(datFile + ".new", datFile);
				}

				return true;
			}
			catch (Exception ex)
			{
				try
				{
					r.Close();
				}
				catch{}
				try
				{
					fs.Close();
				}
				catch{}
				try
				{
					w.Close();
				}
				catch{}
				try
				{
					fn.Close();
				}
				catch{}

				throw ex;
			}
		}	
			
		/*********************************************************************
		* LoadDataStore
		* 
		* This functions loads the data store from the stream;
		* 
		* @param Stream s
		*/
		private void LoadDataStore(Stream s, long length)
		{
			BinaryReader r= new BinaryReader(s);

			int obj= -1;

			pos= 0;
			// The loop ends once pos reaches length, so pos must count every byte read. A record
			// cut short throws from ReadInt32 instead.
			while (pos < length)
			{
				obj= r.ReadInt32();	// the id of the object
				pos+= 4;

				// Process data store object.
				pos= ProcessDatObj(obj, pos, r.BaseStream);
			}
		}

		/*********************************************************************
		* PerformDataStoreChecks
		* 
		* This function checks the ids and totals uses of the data store
		* 
		*/
		private bool PerformDataStoreChecks()
		{	
			MachineInfo Info= null;
			Info= new MachineInfo();

			char[] ch= null;

			// The checks run in this order and stop at the first mismatch, leaving its text in
			// message. Equals is ordinal here, so a difference in case also fails.
			MachineInfo machineInfo= new MachineInfo();	// Load current machine ids

			// Check to see if mac addresses match.
			if (!profile.GetMacId().Equals(machineInfo.GetMacAddress()))
			{				
				message= "MAC Address does not match.";
				return false;
			}

			// Check to see if hd serial numbers match.
			if (!profile.GetHdId().Equals(machineInfo.GetVolumeSerial("C")))
			{
				message= "Hd Id does not match.";
				return false;
			}

			// Check to see if cpu ids match.
			if (!profile.GetCpuId().Equals(machineInfo.GetCpuId()))
			{
				message= "Cpu Id does not match.";
				return false;
			}

			// Check to see if user names match.
			if (!profile.GetUsername().Equals(Environment.UserName))
			{
				message= "Username does not match.";
				return false;
			}

			// Check to see if domain names match.
			if (!profile.GetDomain().Equals(Environment.UserDomainName))
			{
				message= "Domain does not match.";
				return false;
			}

			// Check to see if a pin number is set.
			if (profile.GetPinNbr().Equals(""))
			{
				message= "Pin number does not match.";
				return false;
			}

			if (profile.GetData().Length == 0)
			{
				message= "Profile data is empty.";
				return false;
			}

			if (!CheckVersion())
			{
				message= "Check version failed.";
				return false;
			}

			// Convert checksum to an integer array.
			ch= profile.GetCheckSum().ToString().ToCharArray();
			// Each digit becomes its character code, not its value: a checksum of 305 gives 51,
			// 48, 53. A negative checksum starts with 45 for the minus sign. This runs only when
			// every check has passed.
			profile.SetCheckSumArray(new int[ch.Length]);
			for (i=0; i<ch.Length; i++)	// Populate integer array.
				profile.SetCheckSumArrayIndex(i, Convert.ToInt32(ch[i]));

			return true;
		}

		public bool CheckLastModifiedTime(DateTime dt)
		{
			// dt is turned into the same day-month-hour-minute number that record 19 holds, so the
			// comparison is only to the minute.
			int datewritten= GetDateWritten(dt);

			if (datewritten != profile.GetDateWritten())
				return false;
			
			return true;
		}

		/*********************************************************************
		* ReadDataStore
		* 
		* This function reads the data store from file;
		* 
		* @return boolean
		*/
		public bool ReadDataStore()
		{
			FileStream fs= null;	// used to read .dat file.
			FileInfo fi= null;		// used to get the length of .dat file.

			if (datFile.Equals(""))
			{
				message= "Dat file path is empty.";
				return false;
			}

			try
			{
				fi= new FileInfo(datFile);
				fs= new FileStream(datFile, FileMode.Open, FileAccess.Read);
				LoadDataStore(fs, fi.Length);
				
				try
				{
					fs.Close();
				}
				catch{}

				// With checks skipped, this returns true without comparing any machine id, the
				// version or the sanity value.
				if (skipDataStoreChecks)
					return true;
			
				return PerformDataStoreChecks();
			}
			catch (Exception ex)
			{
				try
				{
					fs.Close();
				}
				catch{}

				throw ex;
			}
		}
		//------------------End ReadDataStore------------------------------------

		/*********************************************************************
		* SetDataStore
		* 
		* This function sets the data store from a memory stream;
		*
		* @param byte[] b
		* 
		* @return boolean
		*/
		public bool SetDataStore(byte[] b)
		{
			MemoryStream ms= null;	// used to read the data store.

			try
			{
				ms= new MemoryStream(b);
				LoadDataStore(ms, b.Length);
				
				try
				{
					ms.Close();
				}
				catch{}
			
				// Unlike ReadDataStore, this always runs the checks, whatever skipDataStoreChecks
				// holds.
				return PerformDataStoreChecks();
			}
			catch (Exception ex)
			{
				try
				{
					ms.Close();
				}
				catch{}

				throw ex;
			}
		}
		//------------------End SetDataStore------------------------------------

		/*******************************************************************
		* GetDateWritten
		* 
		* This function generates the date numbers used when writing
		* newly modiifed data store.
		* 
		*/
		private int GetDateWritten()
		{
			return GetDateWritten(DateTime.Now);
		}

		private int GetDateWritten(DateTime dt)
		{
			string _x, _s= "";
			// Builds the day, then month, hour and minute as two digits each; the day is not
			// padded. Example: 5 March 14:07 gives 5031407, and 31 December 23:59 gives 31122359,
			// which still fits in an int.
			int j= dt.Day;
			
			_x= j.ToString();
			_s= _s + _x;

			j= dt.Month;
			_x= j.ToString();
			if (j < 10)
				_x= "0" + _x;
			_s= _s + _x;

			j= dt.Hour;
			_x= j.ToString();
			if (j < 10)
				_x= "0" + _x;
			_s= _s + _x;

			j= dt.Minute;
			_x= j.ToString();
			if (j < 10)
				_x= "0" + _x;
			_s= _s + _x;

			j= Convert.ToInt32(_s);

			return j;
		}

		/******************************************************************************
		* CheckVersion
		* 
		*/
		private bool CheckVersion()
		{
			int version= profile.GetDatVersion();
			
			// A store written with another version number, such as 1123, fails here even when its
			// sanity value matches.
			if (version == datVersion)
			{
				if (profile.GetSanityCheck() == sanityCheck)
					return true;
				else
					return false;
			}
			else
				return false;
		}

		public void SaveDataStore(Stream s)
		{
			MachineInfo info= null;
			info= new MachineInfo();

			char[] ch;

			BinaryWriter w= new BinaryWriter(s);
			
			// Records are written in the layout ProcessDatObj reads: id, item count, items.
			// Fixed-size records always write a count of 1.
			w.Write(0);
			w.Write(profile.GetData().Length);
			int len= profile.GetData().Length;
			for (i=0; i<len; i++)
				w.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(profile.GetData()[i])),0));

			w.Write(1);	// Save total uses
			w.Write(1);
			w.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(profile.GetTotalUses())),0));

			w.Write(2);	// Save checksum
			w.Write(1);
			w.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(profile.GetCheckSum())),0));

			w.Write(3);	// Save hd serial number
			// These ids are read from this machine at save time, not taken from the profile.
			// Saving therefore binds the store to the current machine and user.
			ch= info.GetVolumeSerial("c").ToCharArray();
			w.Write(ch.Length);
			for (i=0; i<ch.Length; i++)
				w.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(ch[i])),0));
			
			ch= info.GetCpuId().ToCharArray();
			w.Write(4);	// Save cpu id
			w.Write(ch.Length);
			for (i=0; i<ch.Length; i++)
				w.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(ch[i])),0));

			ch= info.GetMacAddress().ToCharArray(); // Save mac address
			w.Write(5);
			w.Write(ch.Length);
			for (i=0; i<ch.Length; i++)
				w.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(ch[i])),0));

			w.Write(6); // Save the sanity check
			w.Write(1);
			w.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(sanityCheck)),0));
			
			w.Write(7); // Save the version
			w.Write(1);
			w.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(datVersion)),0));

			w.Write(17); // Save current user name
			w.Write(Environment.UserName.Length); // Save current user name
			ch= Environment.UserName.ToCharArray(); // Save current user name
			for (i=0; i<ch.Length; i++)
				w.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(ch[i])),0));

			ch= profile.GetPinNbr().ToCharArray();	// Save pin number
			w.Write(20);
			w.Write(ch.Length);
			for (i=0; i<ch.Length; i++)
				w.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(ch[i])),0));

			// With under 5 seconds left in the minute, this waits for the next minute, because the
			// stamp is only kept to the minute. Example: at second 57 it sleeps 3 seconds; at
			// second 55 it does not wait.
			if (60 - DateTime.Now.Second < 5)
			{
				System.Threading.Thread.Sleep((60 - DateTime.Now.Second) * 1000);
			}

			// The date is written last, after any wait, so it holds the minute in which the save
			// ends.
			w.Write(19); // Save date written
			w.Write(1);
			int datewritten= GetDateWritten();
			w.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(datewritten)),0));
		}
		//------------------End SaveDataStore------------------------------------

		/****************************************************************************
		* WriteDataStore
		* 
		* This function wraps the SaveDataStore(Stream s)
		* 
		*/
		public void WriteDataStore()
		{
			FileStream fs= null;		// used to write .dat file.
			BinaryWriter w= null;

			if (datFile.Equals(""))
			{
				message= "Dat file path is empty.";
				return;
			}
			
			try
			{
				// Serializes into a .tmp file first, so an exception while writing leaves the
				// existing dat file as it was.
				fs= new FileStream(datFile + ".tmp", FileMode.Create, FileAccess.Write);
				w= new BinaryWriter(fs);
			
				SaveDataStore(w.BaseStream);
					
				try
				{
					w.Flush();
					w.Close();
				}
				catch{}
				// w.Close() has already closed fs. The empty catch absorbs the exception fs.Flush
				// throws on a closed stream.
				try
				{
					fs.Flush();
					fs.Close();
				}
				catch{}

				if (File.Exists(datFile))
				{
					File.Delete(datFile);
				}

				File.Move(datFile + ".tmp",datFile); 	
			}
			catch (Exception ex)
			{
				try
				{
					w.Close();
				}
				catch{}
				try
				{
					fs.Close();
				}
				catch{}

				throw ex;
			}
		}
		//-----------------End WriteDataStore-------------------------------

		/**********************************************************
		* GetDataStore
		* 
		* Used to save a data store to memory
		* 
		* @return byte[]
		* 
		*/
		public byte[] GetDataStore()
		{
			MemoryStream ms= null;		// used to hold the data store.

			try
			{
				ms= new MemoryStream();

				SaveDataStore(ms);	
	
				try
				{
					ms.Close();
				}
				catch{}	
	
				// MemoryStream.ToArray still works after Close, so the bytes can be taken here.
				return ms.ToArray();
			}
			catch (Exception ex)
			{
				try
				{
					ms.Close();
				}
				catch{}

				throw ex;
			}
		}

	}
}
