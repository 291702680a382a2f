/*
 * Checks that every encoder a matrix builds from a wizard-made profile decodes what it encodes,
 * both as byte arrays and as streams, whole or step by step. The profile is made once by running
 * the program's wizard, and each matrix is asked for encoders at three positions. Further tests
 * compare the encoders of different profiles, of a profile with one changed character, and of Aes2
 * key sizes at and beyond their bounds.
 */
using System;
using System.IO;
using System.Linq;
using net.welvevel.DataStore;
using net.welvevel.Encryption;
using Xunit;

// The encoders that the matrices fill from a profile made by the setup wizard
public class EncoderTests
{
    /// <summary>
    /// Lazy, so the wizard runs only once, at the first Value, and every test shares that profile;
    /// no test may change it in place.
    /// </summary>
    static readonly Lazy<Profile> wizardProfile = new Lazy<Profile>(() => Ui.Profile());
    static readonly int[] Positions = { 0, 64, 127 };

    /// <summary>
    /// Any kind other than "rsa" or "aes", here "aes2", gives an Aes2ComplexMatrix.
    /// </summary>
    static ComplexEncryptionRoutineMatrix Complex(string kind, Profile p)
    {
        switch (kind)
        {
            case "rsa": return new RsaComplexMatrix(p);
            case "aes": return new AesComplexMatrix(p);
            default: return new Aes2ComplexMatrix(p);
        }
    }

    static byte[] Plain(int length)
    {
        byte[] b = new byte[length];
        // The fixed seed 7 makes each call with the same length return the same bytes.
        new Random(7).NextBytes(b);
        return b;
    }

    [Fact]
    public void RsaSimpleMatrixEncodersDecodeTheBlocksOfTheStores()
    {
        RsaSimpleMatrix m = new RsaSimpleMatrix(wizardProfile.Value);
        Assert.Equal(EncodeType.RSA, m.GetEncodeType());
        foreach (int pos in Positions)
        {
            SimpleEncryptionRoutine e = m.GetEncoder(pos);
            Assert.Equal(EncodeType.RSA, e.GetEncodeType());
            // Each value goes through encode, a round trip through an int, and decode, and must
            // come back unchanged.
            Assert.Equal('x', BitConvert.ToChar(e.Decode(BitConvert.GetBytes(BitConvert.ToInt32(e.Encode(BitConvert.GetBytes('x')), 0))), 0));
            Assert.Equal(60680, BitConvert.ToInt32(e.Decode(BitConvert.GetBytes(BitConvert.ToInt32(e.Encode(BitConvert.GetBytes(60680)), 0))), 0));
        }
    }

    [Theory]
    [InlineData("rsa")]
    [InlineData("aes")]
    [InlineData("aes2")]
    public void ComplexEncodersDecodeBytesAndStreamsWholeAndInSteps(string kind)
    {
        ComplexEncryptionRoutineMatrix m = Complex(kind, wizardProfile.Value);
        // 5000 bytes exceed the 4096-byte stream buffer, so encrypting makes two blocks of 4096
        // and 904 bytes, and the decrypt loop counts two steps.
        byte[] plain = Plain(5000);
        foreach (int pos in Positions)
        {
            ComplexEncryptionRoutine e = m.GetEncoder(pos);
            Assert.Equal(kind == "rsa" ? EncodeType.RSA : EncodeType.AES, e.GetEncodeType());
            Assert.Equal(m.GetEncodeType(), e.GetEncodeType());
            Assert.Equal(plain.Take(100), e.Decode(e.Encode(plain.Take(100).ToArray())));

            MemoryStream cipher = new MemoryStream();
            e.Encrypt(new MemoryStream(plain), cipher);
            Assert.NotEqual(plain, cipher.ToArray().Take(plain.Length));

            MemoryStream back = new MemoryStream();
            e.SetStreams(new MemoryStream(cipher.ToArray()), back);
            e.DecryptStart();
            int steps = 0;
            while (e.DecryptStep() > 0) steps++;
            e.DecryptEnd();
            Assert.True(steps > 1);
            Assert.Equal(plain, back.ToArray());

            // A stream encrypted step by step must be one that the whole Decrypt reads back.
            MemoryStream stepped = new MemoryStream();
            e.SetInStream(new MemoryStream(plain));
            e.SetOutStream(stepped);
            e.EncryptStart();
            while (e.EncryptStep() > 0) { }
            e.EncryptEnd();
            back = new MemoryStream();
            e.Decrypt(new MemoryStream(stepped.ToArray()), back);
            Assert.Equal(plain, back.ToArray());

            // A length prefix of -1 must make DecryptStep throw rather than allocate a block.
            e.SetStreams(new MemoryStream(BitConverter.GetBytes(-1)), new MemoryStream());
            Assert.Throws<EndOfStreamException>(() => e.DecryptStep());
        }
    }

    [Fact]
    public void TwoProfilesGiveDifferentCipherText()
    {
        Profile other = Ui.Profile(new[] { "dora", "aunt may", "eve", "green", "mint", "fido", "9876", "5559876543", "jones" });
        byte[] plain = Plain(64);
        // AesComplex uses the same IV on every call, so different output for the same input shows
        // that the two profiles give different keys.
        Assert.NotEqual(new AesComplexMatrix(wizardProfile.Value).GetEncoder(0).Encode(plain), new AesComplexMatrix(other).GetEncoder(0).Encode(plain));
        byte[] cipher = new Aes2ComplexMatrix(wizardProfile.Value).GetEncoder(64).Encode(plain);
        byte[] decoded = null;
        // A wrong key may throw on the padding or yield other bytes; either way, decoded must not
        // equal plain.
        try { decoded = new Aes2ComplexMatrix(other).GetEncoder(64).Decode(cipher); } catch (Exception) { }
        Assert.NotEqual(plain, decoded);
    }

    [Fact]
    public void EachAes2EncoderKeysOnItsOwnThreeProfileCharacters()
    {
        // Cloned because GetData returns the shared profile's own array.
        char[] data = (char[])wizardProfile.Value.GetData().Clone();
        data[105]++;
        Profile other = new Profile();
        other.SetData(data);
        byte[] plain = Plain(64);
        byte[] cipher = new Aes2ComplexMatrix(wizardProfile.Value).GetEncoder(106).Encode(plain);
        // Only character 105 changed, so encoder 106 must still decode with the other profile.
        Assert.Equal(plain, new Aes2ComplexMatrix(other).GetEncoder(106).Decode(cipher));
    }

    [Fact]
    public void Aes2EncodesTheSameTextDifferentlyEachTimeAndDecodesBoth()
    {
        ComplexEncryptionRoutine e = new Aes2ComplexMatrix(wizardProfile.Value, 4, 16, 128).GetEncoder(127);
        byte[] plain = Plain(40);
        byte[] a = e.Encode(plain), b = e.Encode(plain);
        Assert.NotEqual(a, b);
        Assert.Equal(plain, e.Decode(a));
        Assert.Equal(plain, e.Decode(b));
    }

    [Fact]
    public void Aes2ComplexMatrixTakesKeySizesFrom64To256Only()
    {
        foreach (int size in new[] { 32, 257 })
        {
            Exception ex = Assert.Throws<Exception>(() => new Aes2ComplexMatrix(wizardProfile.Value, size));
            Assert.Equal("Invalid key size, 64, 128, 256 are permitted.", ex.Message);
        }
        // 512 as the last argument must throw too, while 64 and 192 below must build and
        // round-trip.
        Assert.Throws<Exception>(() => new Aes2ComplexMatrix(wizardProfile.Value, 4, 255, 512));
        byte[] plain = Plain(20);
        foreach (int size in new[] { 64, 192 })
        {
            ComplexEncryptionRoutine e = new Aes2ComplexMatrix(wizardProfile.Value, size).GetEncoder(0);
            Assert.Equal(plain, e.Decode(e.Encode(plain)));
        }
    }
}
