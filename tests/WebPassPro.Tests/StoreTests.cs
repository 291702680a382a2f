using System;
using System.Collections.Generic;
using System.IO;
using net.welvevel.DataStore;
using net.welvevel.Encryption;
using Xunit;

// The data layer: machine-bound dat files written and read by the three stores
public class StoreTests
{
    /// <summary>
    /// A full 128-char profile with non-default uses, checksum and PIN, so a round trip shows every
    /// field.
    /// </summary>
    static Profile NewProfile()
    {
        Profile p = new Profile();
        p.SetData("k2R9bQ7xT4mW1nZ8cV5hY3jL6pF0sD2gA9uE4rK7tB1wN8qM5zX3vC6yH0iO2eJ9".PadRight(128, 'a').ToCharArray());
        p.SetTotalUses(42);
        p.SetCheckSum(123456789);
        p.SetPinNbr("1234");
        return p;
    }

    /// <summary>
    /// A new temp file per call, so tests never read each other's dat.
    /// </summary>
    static string Dat()
    {
        return Path.Combine(Path.GetTempPath(), "wpp-" + Guid.NewGuid().ToString("N") + ".dat");
    }

    /// <summary>
    /// The PIN and domain are left out here, because only some stores carry them.
    /// </summary>
    static void AssertSame(Profile expected, Profile read)
    {
        Assert.Equal(expected.GetData(), read.GetData());
        Assert.Equal(expected.GetTotalUses(), read.GetTotalUses());
        Assert.Equal(expected.GetCheckSum(), read.GetCheckSum());
    }

    // Rewrites one object of a dat: [type][count][count encoded values] ...
    internal static byte[] Rewrite(byte[] dat, int obj, params int[] values)
    {
        // Each replacement value is encoded as 4 bytes with the same key, as the stores expect.
        // Records of other types are copied unchanged. The input must be whole records or
        // ReadInt32 throws.
        SimpleEncryptionRoutine bb = Ui.Key();
        BinaryReader r = new BinaryReader(new MemoryStream(dat));
        MemoryStream ms = new MemoryStream();
        BinaryWriter w = new BinaryWriter(ms);
        while (r.BaseStream.Position < dat.Length)
        {
            int type = r.ReadInt32();
            int[] old = new int[r.ReadInt32()];
            for (int i = 0; i < old.Length; i++) old[i] = r.ReadInt32();
            w.Write(type);
            if (type != obj)
            {
                w.Write(old.Length);
                foreach (int v in old) w.Write(v);
                continue;
            }
            w.Write(values.Length);
            foreach (int v in values) w.Write(BitConvert.ToInt32(bb.Encode(BitConvert.GetBytes(v)), 0));
        }
        return ms.ToArray();
    }

    /// <summary>
    /// One int per char code, e.g. "ab" gives {97, 98}.
    /// </summary>
    internal static int[] Chars(string s)
    {
        return Array.ConvertAll(s.ToCharArray(), c => (int)c);
    }

    [Fact]
    public void WppDataStoreWritesAndReadsItsDat()
    {
        string dat = Dat();
        new WppDataStore(Ui.Key(), dat, NewProfile()).WriteDataStore();
        Profile read = new Profile();
        WppDataStore store = new WppDataStore(Ui.Key(), dat, read);
        Assert.True(store.ReadDataStore(), store.GetMessage());
        AssertSame(NewProfile(), read);
    }

    [Fact]
    public void Wpp2DataStoreWritesAndReadsItsDatAndItsDate()
    {
        string dat = Dat();
        new Wpp2DataStore(Ui.Key(), dat, NewProfile()).WriteDataStore();
        Profile read = new Profile();
        Wpp2DataStore store = new Wpp2DataStore(Ui.Key(), dat, read);
        Assert.True(store.ReadDataStore(), store.GetMessage());
        AssertSame(NewProfile(), read);
        Assert.Equal(Environment.UserDomainName, read.GetDomain());
        DateTime written = File.GetLastWriteTime(dat);
        // The check takes the file's real write time but refuses one 61 minutes earlier.
        Assert.True(store.CheckLastModifiedTime(written));
        Assert.False(store.CheckLastModifiedTime(written.AddMinutes(-61)));
    }

    [Fact]
    public void TheVaultDataStoreWritesAndReadsItsDatWithPinAndDate()
    {
        string dat = Dat();
        new TheVaultDataStore(Ui.Key(), dat, NewProfile()).WriteDataStore();
        Profile read = new Profile();
        read.SetDomain(Environment.UserDomainName);  // the vault checks the domain that its caller hands in
        TheVaultDataStore store = new TheVaultDataStore(Ui.Key(), dat, read);
        Assert.True(store.ReadDataStore(), store.GetMessage());
        AssertSame(NewProfile(), read);
        Assert.Equal("1234", read.GetPinNbr());
        DateTime written = File.GetLastWriteTime(dat);
        Assert.True(store.CheckLastModifiedTime(written));
        Assert.False(store.CheckLastModifiedTime(written.AddMinutes(-61)));

        // A dat written with an empty PIN is still refused on read, with the PIN message.
        Profile noPin = NewProfile();
        noPin.SetPinNbr("");
        new TheVaultDataStore(Ui.Key(), dat, noPin).WriteDataStore();
        read = new Profile();
        read.SetDomain(Environment.UserDomainName);
        store = new TheVaultDataStore(Ui.Key(), dat, read);
        Assert.False(store.ReadDataStore());
        Assert.Equal("Pin number does not match.", store.GetMessage());
    }

    /// <summary>
    /// Record 5 holds the MAC address, 3 the disk id, 17 the username and 7 the version. Changing
    /// any one of them fails its own check. With checks skipped, the same file reads in full.
    /// </summary>
    [Fact]
    public void ADatOfAnotherMachineUserOrVersionIsRefusedUnlessChecksAreSkipped()
    {
        byte[] dat = new WppDataStore(Ui.Key(), NewProfile()).GetDataStore();
        var cases = new List<Tuple<byte[], string>>
        {
            Tuple.Create(Rewrite(dat, 5, Chars("00:11:22:33:44:55")), "MAC Address does not match."),
            Tuple.Create(Rewrite(dat, 3, Chars("0BADF00D")), "Hd Id does not match."),
            Tuple.Create(Rewrite(dat, 17, Chars("someoneelse")), "Username does not match."),
            Tuple.Create(Rewrite(dat, 7, 1119), "Check version failed."),
        };
        foreach (var c in cases)
        {
            string file = Dat();
            File.WriteAllBytes(file, c.Item1);
            WppDataStore store = new WppDataStore(Ui.Key(), file, new Profile());
            Assert.False(store.ReadDataStore());
            Assert.Equal(c.Item2, store.GetMessage());

            Profile read = new Profile();
            store = new WppDataStore(Ui.Key(), file, read);
            store.SetSkipDataStoreChecks(true);
            Assert.True(store.ReadDataStore());
            AssertSame(NewProfile(), read);
        }
    }

    /// <summary>
    /// Bytes from GetDataStore load through SetDataStore. A store made without a path has no file
    /// to read.
    /// </summary>
    [Fact]
    public void GetDataStoreAndSetDataStoreRoundTrip()
    {
        byte[] bytes = new Wpp2DataStore(Ui.Key(), NewProfile()).GetDataStore();
        Profile read = new Profile();
        Wpp2DataStore store = new Wpp2DataStore(Ui.Key(), read);
        Assert.True(store.SetDataStore(bytes), store.GetMessage());
        AssertSame(NewProfile(), read);
        Assert.False(new Wpp2DataStore(Ui.Key(), read).ReadDataStore());
    }

    /// <summary>
    /// A leading record of type 9 with two values comes before the real data. Every store must step
    /// over it by its count.
    /// </summary>
    [Fact]
    public void EachStoreSkipsARecordOfATypeItDoesNotKnow()
    {
        var stores = new Func<Profile, net.welvevel.DataStore.DataStore>[]
        {
            p => new WppDataStore(Ui.Key(), p),
            p => new Wpp2DataStore(Ui.Key(), p),
            p => new TheVaultDataStore(Ui.Key(), p),
        };
        foreach (var store in stores)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(9); w.Write(2); w.Write(7); w.Write(7);
            w.Write(store(NewProfile()).GetDataStore());
            Profile read = new Profile();
            read.SetDomain(Environment.UserDomainName);
            Assert.True(store(read).SetDataStore(ms.ToArray()));
            AssertSame(NewProfile(), read);
        }
    }

    /// <summary>
    /// A freshly written dat needs no conversion. Its widened form does, and after ConvertDatFile
    /// it reads as before.
    /// </summary>
    [Fact]
    public void AnOld64BitDatIsConvertedAndThenReads()
    {
        string dat = Dat();
        new WppDataStore(Ui.Key(), dat, NewProfile()).WriteDataStore();
        WppDataStore store = new WppDataStore(Ui.Key(), dat, new Profile());
        Assert.False(store.ConversionNeeded());

        File.WriteAllBytes(dat, To64Bit(File.ReadAllBytes(dat)));
        Profile read = new Profile();
        store = new WppDataStore(Ui.Key(), dat, read);
        Assert.True(store.ConversionNeeded());
        Assert.True(store.ConvertDatFile());
        Assert.False(store.ConversionNeeded());
        Assert.True(store.ReadDataStore(), store.GetMessage());
        AssertSame(NewProfile(), read);
    }

    public static byte[] To64Bit(byte[] dat)
    {
        MemoryStream ms = new MemoryStream();
        BinaryWriter w = new BinaryWriter(ms);
        // The length must be a multiple of 4. Each int is sign-extended to 8 bytes, e.g. -1
        // becomes eight 0xFF bytes, so the file doubles in size.
        for (int i = 0; i < dat.Length; i += 4) w.Write((long)BitConverter.ToInt32(dat, i));
        return ms.ToArray();
    }

    [Fact]
    public void BitConvertCarriesFloatsAndDoubles()
    {
        Assert.Equal(1.5f, BitConvert.ToFloat(BitConvert.GetBytes(1.5f), 0));
        Assert.Equal(-2.25e10, BitConvert.ToDouble(BitConvert.GetBytes(-2.25e10), 0));
        byte[] buffer = new byte[16];
        // Offsets 3 and 5 check that reads need not start on an aligned index.
        BitConvert.GetBytes(2.75f).CopyTo(buffer, 3);
        Assert.Equal(2.75f, BitConvert.ToFloat(buffer, 3));
        BitConvert.GetBytes(-6.5).CopyTo(buffer, 5);
        Assert.Equal(-6.5, BitConvert.ToDouble(buffer, 5));
    }
}
