/*
 * Builds a fixed table of 128 AesComplex routines from a profile's character data and hands them
 * out by position. The constructor stores the profile and runs Init at once, so the table is
 * complete before GetEncoder can be called; GetEncodeType reports AES for every instance. Init
 * narrows each character to a byte, then for each entry i it sums a per-entry constant, byte i and
 * the product of the next three bytes, wrapping indices past 127 back to 0. It encodes that sum
 * with BitConvert.GetBytes and passes the result as both AesComplex arguments. The profile must
 * supply at least 128 characters, and characters after the first 128 do not affect any entry.
 */
using net.welvevel.DataStore;

namespace net.welvevel.Encryption
{
    /// <summary>
    /// The matrix is built once, in the constructor, and nothing in the class changes it
    /// afterwards. Two instances whose profiles share the same first 128 characters after byte
    /// narrowing therefore compute identical sums for every entry. Each slot depends only on four
    /// neighbouring bytes of the profile data.
    /// </summary>
    public class AesComplexMatrix : ComplexEncryptionRoutineMatrix
    {

        /// <summary>
        /// MAX is both the table length and the number of profile bytes that Init reads. The
        /// assignments in Init are written out one by one for indices 0 through 127, so changing
        /// MAX alone does not add or remove entries. A larger value leaves the extra slots null, so
        /// GetEncoder would return null for them. A smaller value makes the later assignments throw
        /// IndexOutOfRangeException.
        /// </summary>
        public const int MAX = 128;
        /// <summary>
        /// Holds the routines by position 0 through 127. Init allocates the array and fills every
        /// slot, and GetEncoder reads from it. Slot i is derived from profile bytes i, i+1, i+2 and
        /// i+3, with each index taken modulo 128.
        /// </summary>
        private AesComplex[] bbArray;

        /// <summary>
        /// Kept for the lifetime of the object, but Init is the only code in the class that reads
        /// it. Init reads it once, during construction.
        /// </summary>
        private Profile p;

        /// <summary>
        /// Initialised to AES and never reassigned in this class, so GetEncodeType returns AES for
        /// every instance regardless of the profile.
        /// </summary>
        private EncodeType type = EncodeType.AES;

        // Constructor.
        public AesComplexMatrix(Profile P)
        {
            // A null P is stored without a check. The call to p.GetData in Init then throws
            // NullReferenceException, and construction fails.
            this.p = P;
            // Init runs inside the constructor, so any exception it throws reaches the caller of
            // new. This includes a data array shorter than 128, which throws
            // IndexOutOfRangeException at the first out-of-range index. In that case the caller
            // never receives a reference to a partly filled matrix.
            Init();
        }

        public EncodeType GetEncodeType()
        {
            // Returns the field set at declaration. It does not depend on the profile or on the
            // contents of the table.
            return this.type;
        }

        public ComplexEncryptionRoutine GetEncoder(int pos)
        {
            // pos must lie in 0 through 127. Any other value, including a negative one, throws
            // IndexOutOfRangeException from the array access. Repeated calls with the same pos
            // return the same stored object, so every caller of a given position shares one
            // AesComplex instance.
            return bbArray[pos];
        }

        private void Init()
        {
            // A fresh array is allocated on each call, and its slots stay null until the
            // assignments below fill them. Init is called only from the constructor, so this
            // happens once per instance.
            bbArray = new AesComplex[MAX];
            // The profile supplies the characters that drive every entry. Only indices 0 through
            // 127 are read below, so data.Length must be at least 128.
            char[] data = p.GetData();

            // Sized to the whole data array, even though only the first 128 positions are read.
            // Any longer tail is copied into this array but never used.
            byte[] bytes = new byte[data.Length];

            for (int i = 0; i < data.Length; i++)
            {
                // The cast keeps the low 8 bits of each character, unless the build enables
                // overflow checking. For example, 'A' (65) becomes 65, and U+0141 (321) also
                // becomes 65. Characters that differ only above their low byte therefore produce
                // the same inputs for every entry.
                bytes[i] = (byte)data[i];
            }

            // Entry 0 adds its constant, byte 0 and the product of bytes 1, 2 and 3. With data
            // starting "ABCD", the bytes are 65, 66, 67 and 68. The product is 66 * 67 * 68 =
            // 300696, so the sum is 1294877261 + 65 + 300696 = 1295178022. The same expression is
            // written and evaluated once per constructor argument, so both arguments receive the
            // encoding of the same value.
            bbArray[0] = new AesComplex(BitConvert.GetBytes(1294877261L + bytes[0] + bytes[1] * bytes[2] * bytes[3]), BitConvert.GetBytes(1294877261L + bytes[0] + bytes[1] * bytes[2] * bytes[3]));
            // Each later line moves the four-byte window one place to the right. Byte k is the
            // added term of entry k and a factor in entries k-1, k-2 and k-3, modulo 128. For
            // example, byte 3 feeds entries 0, 1 and 2 as a factor and entry 3 as the added term.
            // Changing one profile character therefore changes four slots.
            bbArray[1] = new AesComplex(BitConvert.GetBytes(1192706069L + bytes[1] + bytes[2] * bytes[3] * bytes[4]), BitConvert.GetBytes(1192706069L + bytes[1] + bytes[2] * bytes[3] * bytes[4]));
            // A zero byte among the three factors makes the product 0. A zero byte comes from a
            // NUL character or from any character whose low 8 bits are zero, such as U+0100 (256).
            // For example, if byte 4 is 0, this entry reduces to 1607016563 + byte 2, and bytes 3
            // and 5 no longer affect it. The same holds for entries 3 and 4, which also use byte 4
            // as a factor.
            bbArray[2] = new AesComplex(BitConvert.GetBytes(1607016563L + bytes[2] + bytes[3] * bytes[4] * bytes[5]), BitConvert.GetBytes(1607016563L + bytes[2] + bytes[3] * bytes[4] * bytes[5]));
            bbArray[3] = new AesComplex(BitConvert.GetBytes(666184091L + bytes[3] + bytes[4] * bytes[5] * bytes[6]), BitConvert.GetBytes(666184091L + bytes[3] + bytes[4] * bytes[5] * bytes[6]));
            bbArray[4] = new AesComplex(BitConvert.GetBytes(329825107L + bytes[4] + bytes[5] * bytes[6] * bytes[7]), BitConvert.GetBytes(329825107L + bytes[4] + bytes[5] * bytes[6] * bytes[7]));
            bbArray[5] = new AesComplex(BitConvert.GetBytes(1213936421L + bytes[5] + bytes[6] * bytes[7] * bytes[8]), BitConvert.GetBytes(1213936421L + bytes[5] + bytes[6] * bytes[7] * bytes[8]));
            bbArray[6] = new AesComplex(BitConvert.GetBytes(1416908567L + bytes[6] + bytes[7] * bytes[8] * bytes[9]), BitConvert.GetBytes(1416908567L + bytes[6] + bytes[7] * bytes[8] * bytes[9]));
            bbArray[7] = new AesComplex(BitConvert.GetBytes(450699713L + bytes[7] + bytes[8] * bytes[9] * bytes[10]), BitConvert.GetBytes(450699713L + bytes[7] + bytes[8] * bytes[9] * bytes[10]));
            bbArray[8] = new AesComplex(BitConvert.GetBytes(88403443L + bytes[8] + bytes[9] * bytes[10] * bytes[11]), BitConvert.GetBytes(88403443L + bytes[8] + bytes[9] * bytes[10] * bytes[11]));
            bbArray[9] = new AesComplex(BitConvert.GetBytes(818363657L + bytes[9] + bytes[10] * bytes[11] * bytes[12]), BitConvert.GetBytes(818363657L + bytes[9] + bytes[10] * bytes[11] * bytes[12]));
            bbArray[10] = new AesComplex(BitConvert.GetBytes(866360479L + bytes[10] + bytes[11] * bytes[12] * bytes[13]), BitConvert.GetBytes(866360479L + bytes[10] + bytes[11] * bytes[12] * bytes[13]));
            bbArray[11] = new AesComplex(BitConvert.GetBytes(1919239709L + bytes[11] + bytes[12] * bytes[13] * bytes[14]), BitConvert.GetBytes(1919239709L + bytes[11] + bytes[12] * bytes[13] * bytes[14]));
            bbArray[12] = new AesComplex(BitConvert.GetBytes(1567499369L + bytes[12] + bytes[13] * bytes[14] * bytes[15]), BitConvert.GetBytes(1567499369L + bytes[12] + bytes[13] * bytes[14] * bytes[15]));
            bbArray[13] = new AesComplex(BitConvert.GetBytes(194236459L + bytes[13] + bytes[14] * bytes[15] * bytes[16]), BitConvert.GetBytes(194236459L + bytes[13] + bytes[14] * bytes[15] * bytes[16]));
            bbArray[14] = new AesComplex(BitConvert.GetBytes(1641098233L + bytes[14] + bytes[15] * bytes[16] * bytes[17]), BitConvert.GetBytes(1641098233L + bytes[14] + bytes[15] * bytes[16] * bytes[17]));
            // Constants are not distinct across entries. The one used here also appears at entries
            // 14, 46, 68 and 120, so entries that share a constant differ only through their byte
            // terms. For entries 14 and 15, if bytes 14 through 18 all equal x, both sums become
            // 1641098233 + x + x * x * x.
            bbArray[15] = new AesComplex(BitConvert.GetBytes(1641098233L + bytes[15] + bytes[16] * bytes[17] * bytes[18]), BitConvert.GetBytes(1641098233L + bytes[15] + bytes[16] * bytes[17] * bytes[18]));
            bbArray[16] = new AesComplex(BitConvert.GetBytes(964778909L + bytes[16] + bytes[17] * bytes[18] * bytes[19]), BitConvert.GetBytes(964778909L + bytes[16] + bytes[17] * bytes[18] * bytes[19]));
            bbArray[17] = new AesComplex(BitConvert.GetBytes(1944405283L + bytes[17] + bytes[18] * bytes[19] * bytes[20]), BitConvert.GetBytes(1944405283L + bytes[17] + bytes[18] * bytes[19] * bytes[20]));
            bbArray[18] = new AesComplex(BitConvert.GetBytes(1409849003L + bytes[18] + bytes[19] * bytes[20] * bytes[21]), BitConvert.GetBytes(1409849003L + bytes[18] + bytes[19] * bytes[20] * bytes[21]));
            bbArray[19] = new AesComplex(BitConvert.GetBytes(1940241133L + bytes[19] + bytes[20] * bytes[21] * bytes[22]), BitConvert.GetBytes(1940241133L + bytes[19] + bytes[20] * bytes[21] * bytes[22]));
            bbArray[20] = new AesComplex(BitConvert.GetBytes(1117718659L + bytes[20] + bytes[21] * bytes[22] * bytes[23]), BitConvert.GetBytes(1117718659L + bytes[20] + bytes[21] * bytes[22] * bytes[23]));
            bbArray[21] = new AesComplex(BitConvert.GetBytes(142726931L + bytes[21] + bytes[22] * bytes[23] * bytes[24]), BitConvert.GetBytes(142726931L + bytes[21] + bytes[22] * bytes[23] * bytes[24]));
            bbArray[22] = new AesComplex(BitConvert.GetBytes(1959247621L + bytes[22] + bytes[23] * bytes[24] * bytes[25]), BitConvert.GetBytes(1959247621L + bytes[22] + bytes[23] * bytes[24] * bytes[25]));
            bbArray[23] = new AesComplex(BitConvert.GetBytes(895063501L + bytes[23] + bytes[24] * bytes[25] * bytes[26]), BitConvert.GetBytes(895063501L + bytes[23] + bytes[24] * bytes[25] * bytes[26]));
            bbArray[24] = new AesComplex(BitConvert.GetBytes(77633597L + bytes[24] + bytes[25] * bytes[26] * bytes[27]), BitConvert.GetBytes(77633597L + bytes[24] + bytes[25] * bytes[26] * bytes[27]));
            bbArray[25] = new AesComplex(BitConvert.GetBytes(1658160947L + bytes[25] + bytes[26] * bytes[27] * bytes[28]), BitConvert.GetBytes(1658160947L + bytes[25] + bytes[26] * bytes[27] * bytes[28]));
            bbArray[26] = new AesComplex(BitConvert.GetBytes(103473473L + bytes[26] + bytes[27] * bytes[28] * bytes[29]), BitConvert.GetBytes(103473473L + bytes[26] + bytes[27] * bytes[28] * bytes[29]));
            bbArray[27] = new AesComplex(BitConvert.GetBytes(1178416241L + bytes[27] + bytes[28] * bytes[29] * bytes[30]), BitConvert.GetBytes(1178416241L + bytes[27] + bytes[28] * bytes[29] * bytes[30]));
            bbArray[28] = new AesComplex(BitConvert.GetBytes(1355771147L + bytes[28] + bytes[29] * bytes[30] * bytes[31]), BitConvert.GetBytes(1355771147L + bytes[28] + bytes[29] * bytes[30] * bytes[31]));
            bbArray[29] = new AesComplex(BitConvert.GetBytes(1178416241L + bytes[29] + bytes[30] * bytes[31] * bytes[32]), BitConvert.GetBytes(1178416241L + bytes[29] + bytes[30] * bytes[31] * bytes[32]));
            bbArray[30] = new AesComplex(BitConvert.GetBytes(1567499369L + bytes[30] + bytes[31] * bytes[32] * bytes[33]), BitConvert.GetBytes(1567499369L + bytes[30] + bytes[31] * bytes[32] * bytes[33]));
            bbArray[31] = new AesComplex(BitConvert.GetBytes(522214577L + bytes[31] + bytes[32] * bytes[33] * bytes[34]), BitConvert.GetBytes(522214577L + bytes[31] + bytes[32] * bytes[33] * bytes[34]));
            // This constant also appears at entry 1. Entry 1 uses bytes 1 through 4 and this entry
            // uses bytes 32 through 35, so the two slots share no byte inputs.
            bbArray[32] = new AesComplex(BitConvert.GetBytes(1192706069L + bytes[32] + bytes[33] * bytes[34] * bytes[35]), BitConvert.GetBytes(1192706069L + bytes[32] + bytes[33] * bytes[34] * bytes[35]));
            bbArray[33] = new AesComplex(BitConvert.GetBytes(1897375399L + bytes[33] + bytes[34] * bytes[35] * bytes[36]), BitConvert.GetBytes(1897375399L + bytes[33] + bytes[34] * bytes[35] * bytes[36]));
            // The constant here also appears at entries 0 and 64. The three slots draw on disjoint
            // byte windows: 0 through 3, 34 through 37 and 64 through 67.
            bbArray[34] = new AesComplex(BitConvert.GetBytes(1294877261L + bytes[34] + bytes[35] * bytes[36] * bytes[37]), BitConvert.GetBytes(1294877261L + bytes[34] + bytes[35] * bytes[36] * bytes[37]));
            bbArray[35] = new AesComplex(BitConvert.GetBytes(929293697L + bytes[35] + bytes[36] * bytes[37] * bytes[38]), BitConvert.GetBytes(929293697L + bytes[35] + bytes[36] * bytes[37] * bytes[38]));
            bbArray[36] = new AesComplex(BitConvert.GetBytes(329825107L + bytes[36] + bytes[37] * bytes[38] * bytes[39]), BitConvert.GetBytes(329825107L + bytes[36] + bytes[37] * bytes[38] * bytes[39]));
            bbArray[37] = new AesComplex(BitConvert.GetBytes(1415970757L + bytes[37] + bytes[38] * bytes[39] * bytes[40]), BitConvert.GetBytes(1415970757L + bytes[37] + bytes[38] * bytes[39] * bytes[40]));
            bbArray[38] = new AesComplex(BitConvert.GetBytes(1658160947L + bytes[38] + bytes[39] * bytes[40] * bytes[41]), BitConvert.GetBytes(1658160947L + bytes[38] + bytes[39] * bytes[40] * bytes[41]));
            bbArray[39] = new AesComplex(BitConvert.GetBytes(456089891L + bytes[39] + bytes[40] * bytes[41] * bytes[42]), BitConvert.GetBytes(456089891L + bytes[39] + bytes[40] * bytes[41] * bytes[42]));
            bbArray[40] = new AesComplex(BitConvert.GetBytes(1603294307L + bytes[40] + bytes[41] * bytes[42] * bytes[43]), BitConvert.GetBytes(1603294307L + bytes[40] + bytes[41] * bytes[42] * bytes[43]));
            bbArray[41] = new AesComplex(BitConvert.GetBytes(1959247621L + bytes[41] + bytes[42] * bytes[43] * bytes[44]), BitConvert.GetBytes(1959247621L + bytes[41] + bytes[42] * bytes[43] * bytes[44]));
            bbArray[42] = new AesComplex(BitConvert.GetBytes(1582548271L + bytes[42] + bytes[43] * bytes[44] * bytes[45]), BitConvert.GetBytes(1582548271L + bytes[42] + bytes[43] * bytes[44] * bytes[45]));
            bbArray[43] = new AesComplex(BitConvert.GetBytes(134283449L + bytes[43] + bytes[44] * bytes[45] * bytes[46]), BitConvert.GetBytes(134283449L + bytes[43] + bytes[44] * bytes[45] * bytes[46]));
            bbArray[44] = new AesComplex(BitConvert.GetBytes(1409849003L + bytes[44] + bytes[45] * bytes[46] * bytes[47]), BitConvert.GetBytes(1409849003L + bytes[44] + bytes[45] * bytes[46] * bytes[47]));
            bbArray[45] = new AesComplex(BitConvert.GetBytes(541033897L + bytes[45] + bytes[46] * bytes[47] * bytes[48]), BitConvert.GetBytes(541033897L + bytes[45] + bytes[46] * bytes[47] * bytes[48]));
            bbArray[46] = new AesComplex(BitConvert.GetBytes(1641098233L + bytes[46] + bytes[47] * bytes[48] * bytes[49]), BitConvert.GetBytes(1641098233L + bytes[46] + bytes[47] * bytes[48] * bytes[49]));
            bbArray[47] = new AesComplex(BitConvert.GetBytes(1944405283L + bytes[47] + bytes[48] * bytes[49] * bytes[50]), BitConvert.GetBytes(1944405283L + bytes[47] + bytes[48] * bytes[49] * bytes[50]));
            bbArray[48] = new AesComplex(BitConvert.GetBytes(629915777L + bytes[48] + bytes[49] * bytes[50] * bytes[51]), BitConvert.GetBytes(629915777L + bytes[48] + bytes[49] * bytes[50] * bytes[51]));
            bbArray[49] = new AesComplex(BitConvert.GetBytes(1730876419L + bytes[49] + bytes[50] * bytes[51] * bytes[52]), BitConvert.GetBytes(1730876419L + bytes[49] + bytes[50] * bytes[51] * bytes[52]));
            bbArray[50] = new AesComplex(BitConvert.GetBytes(1743527713L + bytes[50] + bytes[51] * bytes[52] * bytes[53]), BitConvert.GetBytes(1743527713L + bytes[50] + bytes[51] * bytes[52] * bytes[53]));
            bbArray[51] = new AesComplex(BitConvert.GetBytes(664004179L + bytes[51] + bytes[52] * bytes[53] * bytes[54]), BitConvert.GetBytes(664004179L + bytes[51] + bytes[52] * bytes[53] * bytes[54]));
            bbArray[52] = new AesComplex(BitConvert.GetBytes(1409849003L + bytes[52] + bytes[53] * bytes[54] * bytes[55]), BitConvert.GetBytes(1409849003L + bytes[52] + bytes[53] * bytes[54] * bytes[55]));
            bbArray[53] = new AesComplex(BitConvert.GetBytes(1959247621L + bytes[53] + bytes[54] * bytes[55] * bytes[56]), BitConvert.GetBytes(1959247621L + bytes[53] + bytes[54] * bytes[55] * bytes[56]));
            bbArray[54] = new AesComplex(BitConvert.GetBytes(931777393L + bytes[54] + bytes[55] * bytes[56] * bytes[57]), BitConvert.GetBytes(931777393L + bytes[54] + bytes[55] * bytes[56] * bytes[57]));
            bbArray[55] = new AesComplex(BitConvert.GetBytes(1236806057L + bytes[55] + bytes[56] * bytes[57] * bytes[58]), BitConvert.GetBytes(1236806057L + bytes[55] + bytes[56] * bytes[57] * bytes[58]));
            bbArray[56] = new AesComplex(BitConvert.GetBytes(393091789L + bytes[56] + bytes[57] * bytes[58] * bytes[59]), BitConvert.GetBytes(393091789L + bytes[56] + bytes[57] * bytes[58] * bytes[59]));
            bbArray[57] = new AesComplex(BitConvert.GetBytes(1381198727L + bytes[57] + bytes[58] * bytes[59] * bytes[60]), BitConvert.GetBytes(1381198727L + bytes[57] + bytes[58] * bytes[59] * bytes[60]));
            bbArray[58] = new AesComplex(BitConvert.GetBytes(1743527713L + bytes[58] + bytes[59] * bytes[60] * bytes[61]), BitConvert.GetBytes(1743527713L + bytes[58] + bytes[59] * bytes[60] * bytes[61]));
            bbArray[59] = new AesComplex(BitConvert.GetBytes(1415970757L + bytes[59] + bytes[60] * bytes[61] * bytes[62]), BitConvert.GetBytes(1415970757L + bytes[59] + bytes[60] * bytes[61] * bytes[62]));
            bbArray[60] = new AesComplex(BitConvert.GetBytes(993640471L + bytes[60] + bytes[61] * bytes[62] * bytes[63]), BitConvert.GetBytes(993640471L + bytes[60] + bytes[61] * bytes[62] * bytes[63]));
            bbArray[61] = new AesComplex(BitConvert.GetBytes(441869599L + bytes[61] + bytes[62] * bytes[63] * bytes[64]), BitConvert.GetBytes(441869599L + bytes[61] + bytes[62] * bytes[63] * bytes[64]));
            bbArray[62] = new AesComplex(BitConvert.GetBytes(1658160947L + bytes[62] + bytes[63] * bytes[64] * bytes[65]), BitConvert.GetBytes(1658160947L + bytes[62] + bytes[63] * bytes[64] * bytes[65]));
            // Each byte-by-byte product is computed in int, because byte operands are promoted
            // before multiplication. The largest possible product, 255 * 255 * 255 = 16581375,
            // fits in an int. The addition to the long constant then widens it.
            bbArray[63] = new AesComplex(BitConvert.GetBytes(2069210161L + bytes[63] + bytes[64] * bytes[65] * bytes[66]), BitConvert.GetBytes(2069210161L + bytes[63] + bytes[64] * bytes[65] * bytes[66]));
            bbArray[64] = new AesComplex(BitConvert.GetBytes(1294877261L + bytes[64] + bytes[65] * bytes[66] * bytes[67]), BitConvert.GetBytes(1294877261L + bytes[64] + bytes[65] * bytes[66] * bytes[67]));
            bbArray[65] = new AesComplex(BitConvert.GetBytes(1415970757L + bytes[65] + bytes[66] * bytes[67] * bytes[68]), BitConvert.GetBytes(1415970757L + bytes[65] + bytes[66] * bytes[67] * bytes[68]));
            bbArray[66] = new AesComplex(BitConvert.GetBytes(1416908567L + bytes[66] + bytes[67] * bytes[68] * bytes[69]), BitConvert.GetBytes(1416908567L + bytes[66] + bytes[67] * bytes[68] * bytes[69]));
            bbArray[67] = new AesComplex(BitConvert.GetBytes(1117718659L + bytes[67] + bytes[68] * bytes[69] * bytes[70]), BitConvert.GetBytes(1117718659L + bytes[67] + bytes[68] * bytes[69] * bytes[70]));
            bbArray[68] = new AesComplex(BitConvert.GetBytes(1641098233L + bytes[68] + bytes[69] * bytes[70] * bytes[71]), BitConvert.GetBytes(1641098233L + bytes[68] + bytes[69] * bytes[70] * bytes[71]));
            bbArray[69] = new AesComplex(BitConvert.GetBytes(258475853L + bytes[69] + bytes[70] * bytes[71] * bytes[72]), BitConvert.GetBytes(258475853L + bytes[69] + bytes[70] * bytes[71] * bytes[72]));
            bbArray[70] = new AesComplex(BitConvert.GetBytes(1007977571L + bytes[70] + bytes[71] * bytes[72] * bytes[73]), BitConvert.GetBytes(1007977571L + bytes[70] + bytes[71] * bytes[72] * bytes[73]));
            bbArray[71] = new AesComplex(BitConvert.GetBytes(1005722957L + bytes[71] + bytes[72] * bytes[73] * bytes[74]), BitConvert.GetBytes(1005722957L + bytes[71] + bytes[72] * bytes[73] * bytes[74]));
            bbArray[72] = new AesComplex(BitConvert.GetBytes(1857740771L + bytes[72] + bytes[73] * bytes[74] * bytes[75]), BitConvert.GetBytes(1857740771L + bytes[72] + bytes[73] * bytes[74] * bytes[75]));
            bbArray[73] = new AesComplex(BitConvert.GetBytes(1007977571L + bytes[73] + bytes[74] * bytes[75] * bytes[76]), BitConvert.GetBytes(1007977571L + bytes[73] + bytes[74] * bytes[75] * bytes[76]));
            bbArray[74] = new AesComplex(BitConvert.GetBytes(1743669391L + bytes[74] + bytes[75] * bytes[76] * bytes[77]), BitConvert.GetBytes(1743669391L + bytes[74] + bytes[75] * bytes[76] * bytes[77]));
            bbArray[75] = new AesComplex(BitConvert.GetBytes(1236806057L + bytes[75] + bytes[76] * bytes[77] * bytes[78]), BitConvert.GetBytes(1236806057L + bytes[75] + bytes[76] * bytes[77] * bytes[78]));
            bbArray[76] = new AesComplex(BitConvert.GetBytes(1607635781L + bytes[76] + bytes[77] * bytes[78] * bytes[79]), BitConvert.GetBytes(1607635781L + bytes[76] + bytes[77] * bytes[78] * bytes[79]));
            bbArray[77] = new AesComplex(BitConvert.GetBytes(1161257047L + bytes[77] + bytes[78] * bytes[79] * bytes[80]), BitConvert.GetBytes(1161257047L + bytes[77] + bytes[78] * bytes[79] * bytes[80]));
            bbArray[78] = new AesComplex(BitConvert.GetBytes(1788949681L + bytes[78] + bytes[79] * bytes[80] * bytes[81]), BitConvert.GetBytes(1788949681L + bytes[78] + bytes[79] * bytes[80] * bytes[81]));
            bbArray[79] = new AesComplex(BitConvert.GetBytes(410235607L + bytes[79] + bytes[80] * bytes[81] * bytes[82]), BitConvert.GetBytes(410235607L + bytes[79] + bytes[80] * bytes[81] * bytes[82]));
            bbArray[80] = new AesComplex(BitConvert.GetBytes(1582548271L + bytes[80] + bytes[81] * bytes[82] * bytes[83]), BitConvert.GetBytes(1582548271L + bytes[80] + bytes[81] * bytes[82] * bytes[83]));
            bbArray[81] = new AesComplex(BitConvert.GetBytes(30329639L + bytes[81] + bytes[82] * bytes[83] * bytes[84]), BitConvert.GetBytes(30329639L + bytes[81] + bytes[82] * bytes[83] * bytes[84]));
            bbArray[82] = new AesComplex(BitConvert.GetBytes(1425245827L + bytes[82] + bytes[83] * bytes[84] * bytes[85]), BitConvert.GetBytes(1425245827L + bytes[82] + bytes[83] * bytes[84] * bytes[85]));
            bbArray[83] = new AesComplex(BitConvert.GetBytes(365223413L + bytes[83] + bytes[84] * bytes[85] * bytes[86]), BitConvert.GetBytes(365223413L + bytes[83] + bytes[84] * bytes[85] * bytes[86]));
            bbArray[84] = new AesComplex(BitConvert.GetBytes(1395123733L + bytes[84] + bytes[85] * bytes[86] * bytes[87]), BitConvert.GetBytes(1395123733L + bytes[84] + bytes[85] * bytes[86] * bytes[87]));
            bbArray[85] = new AesComplex(BitConvert.GetBytes(144707663L + bytes[85] + bytes[86] * bytes[87] * bytes[88]), BitConvert.GetBytes(144707663L + bytes[85] + bytes[86] * bytes[87] * bytes[88]));
            bbArray[86] = new AesComplex(BitConvert.GetBytes(134283449L + bytes[86] + bytes[87] * bytes[88] * bytes[89]), BitConvert.GetBytes(134283449L + bytes[86] + bytes[87] * bytes[88] * bytes[89]));
            bbArray[87] = new AesComplex(BitConvert.GetBytes(1462980833L + bytes[87] + bytes[88] * bytes[89] * bytes[90]), BitConvert.GetBytes(1462980833L + bytes[87] + bytes[88] * bytes[89] * bytes[90]));
            bbArray[88] = new AesComplex(BitConvert.GetBytes(1981480819L + bytes[88] + bytes[89] * bytes[90] * bytes[91]), BitConvert.GetBytes(1981480819L + bytes[88] + bytes[89] * bytes[90] * bytes[91]));
            bbArray[89] = new AesComplex(BitConvert.GetBytes(120311393L + bytes[89] + bytes[90] * bytes[91] * bytes[92]), BitConvert.GetBytes(120311393L + bytes[89] + bytes[90] * bytes[91] * bytes[92]));
            bbArray[90] = new AesComplex(BitConvert.GetBytes(169135049L + bytes[90] + bytes[91] * bytes[92] * bytes[93]), BitConvert.GetBytes(169135049L + bytes[90] + bytes[91] * bytes[92] * bytes[93]));
            bbArray[91] = new AesComplex(BitConvert.GetBytes(1714709453L + bytes[91] + bytes[92] * bytes[93] * bytes[94]), BitConvert.GetBytes(1714709453L + bytes[91] + bytes[92] * bytes[93] * bytes[94]));
            bbArray[92] = new AesComplex(BitConvert.GetBytes(1239874747L + bytes[92] + bytes[93] * bytes[94] * bytes[95]), BitConvert.GetBytes(1239874747L + bytes[92] + bytes[93] * bytes[94] * bytes[95]));
            bbArray[93] = new AesComplex(BitConvert.GetBytes(1714709453L + bytes[93] + bytes[94] * bytes[95] * bytes[96]), BitConvert.GetBytes(1714709453L + bytes[93] + bytes[94] * bytes[95] * bytes[96]));
            bbArray[94] = new AesComplex(BitConvert.GetBytes(1239874747L + bytes[94] + bytes[95] * bytes[96] * bytes[97]), BitConvert.GetBytes(1239874747L + bytes[94] + bytes[95] * bytes[96] * bytes[97]));
            bbArray[95] = new AesComplex(BitConvert.GetBytes(298233811L + bytes[95] + bytes[96] * bytes[97] * bytes[98]), BitConvert.GetBytes(298233811L + bytes[95] + bytes[96] * bytes[97] * bytes[98]));
            bbArray[96] = new AesComplex(BitConvert.GetBytes(169135049L + bytes[96] + bytes[97] * bytes[98] * bytes[99]), BitConvert.GetBytes(169135049L + bytes[96] + bytes[97] * bytes[98] * bytes[99]));
            bbArray[97] = new AesComplex(BitConvert.GetBytes(62940259L + bytes[97] + bytes[98] * bytes[99] * bytes[100]), BitConvert.GetBytes(62940259L + bytes[97] + bytes[98] * bytes[99] * bytes[100]));
            bbArray[98] = new AesComplex(BitConvert.GetBytes(1981480819L + bytes[98] + bytes[99] * bytes[100] * bytes[101]), BitConvert.GetBytes(1981480819L + bytes[98] + bytes[99] * bytes[100] * bytes[101]));
            bbArray[99] = new AesComplex(BitConvert.GetBytes(120311393L + bytes[99] + bytes[100] * bytes[101] * bytes[102]), BitConvert.GetBytes(120311393L + bytes[99] + bytes[100] * bytes[101] * bytes[102]));
            bbArray[100] = new AesComplex(BitConvert.GetBytes(1462980833L + bytes[100] + bytes[101] * bytes[102] * bytes[103]), BitConvert.GetBytes(1462980833L + bytes[100] + bytes[101] * bytes[102] * bytes[103]));
            bbArray[101] = new AesComplex(BitConvert.GetBytes(892991821L + bytes[101] + bytes[102] * bytes[103] * bytes[104]), BitConvert.GetBytes(892991821L + bytes[101] + bytes[102] * bytes[103] * bytes[104]));
            bbArray[102] = new AesComplex(BitConvert.GetBytes(1846059407L + bytes[102] + bytes[103] * bytes[104] * bytes[105]), BitConvert.GetBytes(1846059407L + bytes[102] + bytes[103] * bytes[104] * bytes[105]));
            bbArray[103] = new AesComplex(BitConvert.GetBytes(134283449L + bytes[103] + bytes[104] * bytes[105] * bytes[106]), BitConvert.GetBytes(134283449L + bytes[103] + bytes[104] * bytes[105] * bytes[106]));
            bbArray[104] = new AesComplex(BitConvert.GetBytes(1478007563L + bytes[104] + bytes[105] * bytes[106] * bytes[107]), BitConvert.GetBytes(1478007563L + bytes[104] + bytes[105] * bytes[106] * bytes[107]));
            bbArray[105] = new AesComplex(BitConvert.GetBytes(144707663L + bytes[105] + bytes[106] * bytes[107] * bytes[108]), BitConvert.GetBytes(144707663L + bytes[105] + bytes[106] * bytes[107] * bytes[108]));
            bbArray[106] = new AesComplex(BitConvert.GetBytes(2573087L + bytes[106] + bytes[107] * bytes[108] * bytes[109]), BitConvert.GetBytes(2573087L + bytes[106] + bytes[107] * bytes[108] * bytes[109]));
            bbArray[107] = new AesComplex(BitConvert.GetBytes(1582548271L + bytes[107] + bytes[108] * bytes[109] * bytes[110]), BitConvert.GetBytes(1582548271L + bytes[107] + bytes[108] * bytes[109] * bytes[110]));
            bbArray[108] = new AesComplex(BitConvert.GetBytes(567919631L + bytes[108] + bytes[109] * bytes[110] * bytes[111]), BitConvert.GetBytes(567919631L + bytes[108] + bytes[109] * bytes[110] * bytes[111]));
            bbArray[109] = new AesComplex(BitConvert.GetBytes(1940241133L + bytes[109] + bytes[110] * bytes[111] * bytes[112]), BitConvert.GetBytes(1940241133L + bytes[109] + bytes[110] * bytes[111] * bytes[112]));
            bbArray[110] = new AesComplex(BitConvert.GetBytes(1788949681L + bytes[110] + bytes[111] * bytes[112] * bytes[113]), BitConvert.GetBytes(1788949681L + bytes[110] + bytes[111] * bytes[112] * bytes[113]));
            bbArray[111] = new AesComplex(BitConvert.GetBytes(1161257047L + bytes[111] + bytes[112] * bytes[113] * bytes[114]), BitConvert.GetBytes(1161257047L + bytes[111] + bytes[112] * bytes[113] * bytes[114]));
            bbArray[112] = new AesComplex(BitConvert.GetBytes(1075226039L + bytes[112] + bytes[113] * bytes[114] * bytes[115]), BitConvert.GetBytes(1075226039L + bytes[112] + bytes[113] * bytes[114] * bytes[115]));
            bbArray[113] = new AesComplex(BitConvert.GetBytes(293230969L + bytes[113] + bytes[114] * bytes[115] * bytes[116]), BitConvert.GetBytes(293230969L + bytes[113] + bytes[114] * bytes[115] * bytes[116]));
            bbArray[114] = new AesComplex(BitConvert.GetBytes(1395123733L + bytes[114] + bytes[115] * bytes[116] * bytes[117]), BitConvert.GetBytes(1395123733L + bytes[114] + bytes[115] * bytes[116] * bytes[117]));
            bbArray[115] = new AesComplex(BitConvert.GetBytes(68224067L + bytes[115] + bytes[116] * bytes[117] * bytes[118]), BitConvert.GetBytes(68224067L + bytes[115] + bytes[116] * bytes[117] * bytes[118]));
            bbArray[116] = new AesComplex(BitConvert.GetBytes(1607635781L + bytes[116] + bytes[117] * bytes[118] * bytes[119]), BitConvert.GetBytes(1607635781L + bytes[116] + bytes[117] * bytes[118] * bytes[119]));
            bbArray[117] = new AesComplex(BitConvert.GetBytes(1425245827L + bytes[117] + bytes[118] * bytes[119] * bytes[120]), BitConvert.GetBytes(1425245827L + bytes[117] + bytes[118] * bytes[119] * bytes[120]));
            bbArray[118] = new AesComplex(BitConvert.GetBytes(1236806057L + bytes[118] + bytes[119] * bytes[120] * bytes[121]), BitConvert.GetBytes(1236806057L + bytes[118] + bytes[119] * bytes[120] * bytes[121]));
            bbArray[119] = new AesComplex(BitConvert.GetBytes(1857740771L + bytes[119] + bytes[120] * bytes[121] * bytes[122]), BitConvert.GetBytes(1857740771L + bytes[119] + bytes[120] * bytes[121] * bytes[122]));
            bbArray[120] = new AesComplex(BitConvert.GetBytes(1641098233L + bytes[120] + bytes[121] * bytes[122] * bytes[123]), BitConvert.GetBytes(1641098233L + bytes[120] + bytes[121] * bytes[122] * bytes[123]));
            bbArray[121] = new AesComplex(BitConvert.GetBytes(1415970757L + bytes[121] + bytes[122] * bytes[123] * bytes[124]), BitConvert.GetBytes(1415970757L + bytes[121] + bytes[122] * bytes[123] * bytes[124]));
            // This entry has the largest constant in the table. With every byte at 255, the sum is
            // 2140867661 + 255 + 16581375 = 2157449291. That exceeds int.MaxValue (2147483647),
            // and the long literal suffix keeps the value exact. Dropping the L from any constant
            // would move that addition into int arithmetic.
            bbArray[122] = new AesComplex(BitConvert.GetBytes(2140867661L + bytes[122] + bytes[123] * bytes[124] * bytes[125]), BitConvert.GetBytes(2140867661L + bytes[122] + bytes[123] * bytes[124] * bytes[125]));
            bbArray[123] = new AesComplex(BitConvert.GetBytes(1743527713L + bytes[123] + bytes[124] * bytes[125] * bytes[126]), BitConvert.GetBytes(1743527713L + bytes[123] + bytes[124] * bytes[125] * bytes[126]));
            // Entry 124 is the last one whose four indices, 124 through 127, all stay inside the
            // 128-byte window without wrapping. Index 127 is the highest position read anywhere in
            // Init, which is why the profile needs at least 128 characters.
            bbArray[124] = new AesComplex(BitConvert.GetBytes(1944405283L + bytes[124] + bytes[125] * bytes[126] * bytes[127]), BitConvert.GetBytes(1944405283L + bytes[124] + bytes[125] * bytes[126] * bytes[127]));
            // The window wraps from here on. Entry 125 uses bytes 125, 126 and 127, followed by
            // byte 0 as its last factor. This gives byte 0 a factor role alongside its added-term
            // role in entry 0.
            bbArray[125] = new AesComplex(BitConvert.GetBytes(12892279L + bytes[125] + bytes[126] * bytes[127] * bytes[0]), BitConvert.GetBytes(12892279L + bytes[125] + bytes[126] * bytes[127] * bytes[0]));
            // Entry 126 wraps two places. It adds byte 126 and multiplies bytes 127, 0 and 1.
            bbArray[126] = new AesComplex(BitConvert.GetBytes(466360333L + bytes[126] + bytes[127] * bytes[0] * bytes[1]), BitConvert.GetBytes(466360333L + bytes[126] + bytes[127] * bytes[0] * bytes[1]));
            // Entry 127 adds byte 127 and multiplies bytes 0, 1 and 2. This closes the ring: like
            // every other byte, each of bytes 0 through 3 feeds exactly four entries.
            bbArray[127] = new AesComplex(BitConvert.GetBytes(450699713L + bytes[127] + bytes[0] * bytes[1] * bytes[2]), BitConvert.GetBytes(450699713L + bytes[127] + bytes[0] * bytes[1] * bytes[2]));
        }
    }
}
