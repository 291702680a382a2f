/*
 * Builds a table of 128 RsaSimple encoders whose arguments depend partly on a profile's character
 * data, and hands them out by position. The constructor stores the profile and runs Init at once.
 * Init turns the profile's characters into bytes and fills each slot k with an RsaSimple whose
 * first or second argument is a constant plus bytes[k]; the other three arguments are fixed
 * constants. After construction the table is only read: GetEncoder returns the encoder at an index
 * and GetEncodeType reports the routine kind. Two instances built from profiles whose first 128
 * characters give the same bytes receive identical constructor arguments in every slot.
 */
using net.welvevel.DataStore;

namespace net.welvevel.Encryption
{
    /// <summary>
    /// Has no public mutators. The profile reference and the encoder table are set during
    /// construction and never replaced, so an instance stays the same for its whole lifetime.
    /// </summary>
    public class RsaSimpleMatrix : SimpleEncryptionRoutineMatrix
    {
        /// <summary>
        /// Number of encoder slots and also the minimum number of profile characters Init reads.
        /// Valid GetEncoder positions run from 0 to MAX - 1.
        /// </summary>
        public const int MAX = 128;
        /// <summary>
        /// Encoder table indexed by position. It is assigned only in Init and read only by
        /// GetEncoder.
        /// </summary>
        private RsaSimple[] bbArray;
        /// <summary>
        /// Profile passed to the constructor. Init reads its character data to get one offset per
        /// slot.
        /// </summary>
        private Profile p;
        private EncodeType type = EncodeType.RSA;

        /// <param name="P">
        ///     the profile with the  seeds to use
        /// </param>
        public RsaSimpleMatrix(Profile P)
        {
            // The profile must be stored before Init runs, because Init reads the data through
            // this field. With the two lines swapped, Init would dereference a null field.
            p = P;
            // Init throws if P is null or if its data has fewer than MAX characters. The exception
            // leaves the constructor, so no partly filled matrix is ever returned.
            Init();
        }

        /// <summary>
        /// Returns the private type field, which nothing in the class reassigns. The result is
        /// therefore always EncodeType.RSA, whatever the profile holds.
        /// </summary>
        public EncodeType GetEncodeType()
        {
            return type;
        }

        /// <summary>
        /// Looks up the encoder in slot pos without a range check. A pos below 0 or above MAX - 1
        /// (127) makes the array access throw IndexOutOfRangeException.
        /// </summary>
        public SimpleEncryptionRoutine GetEncoder(int pos)
        {
            // Because bbArray is filled once and never rewritten, repeated calls with the same pos
            // return the element held in that slot.
            return bbArray[pos];
        }

        /// <summary>
        /// Fills all MAX slots in one pass. It is private and called only from the constructor, so
        /// the table is built exactly once per instance.
        /// </summary>
        private void Init()
        {
            // The table length is tied to MAX, and every index from 0 to 127 is assigned below.
            // GetEncoder therefore never returns an unassigned element for a valid index.
            bbArray = new RsaSimple[MAX];
            // Throws NullReferenceException if the profile was null. The length is not checked
            // here, so data shorter than MAX only fails later, at the first bytes[k] that does not
            // exist.
            char[] data = p.GetData();
            // Holds one byte per character, so it has the same length as data. Characters past
            // index 127 are converted but never used.
            byte[] bytes = new byte[data.Length];
            // In the default unchecked context the cast keeps only the low 8 bits of each UTF-16
            // char, so every byte lies in 0–255. For example, 'A' (65) stays 65, and U+0141 (321)
            // also becomes 321 & 0xFF = 65. Different characters can therefore give the same slot
            // arguments.
            for (int i = 0; i < data.Length; ++i)
                bytes[i] = (byte) data[i];


            // Slot k always takes bytes[k], and the byte is added to exactly one of the first two
            // arguments. Here it goes to the second: with bytes[0] = 65 the call receives 23399,
            // 55339 + 65 = 55404, and the three fixed values.
            bbArray[0] = new RsaSimple(23399L, (55339 + bytes[0]), 1294877261L, 2433829L, 357454405L);
            // Here the offset goes to the first argument. With bytes[1] = 65 it becomes 883 + 65 =
            // 948. Over the full byte range 0–255 it spans 883 to 1138.
            bbArray[1] = new RsaSimple((883 + bytes[1]), 1350743L, 1192706069L, 1806899L, 413388155L);
            bbArray[2] = new RsaSimple((701 + bytes[2]), 2292463L, 1607016563L, 2234009L, 730374989L);
            bbArray[3] = new RsaSimple((3119 + bytes[3]), 213589L, 666184091L, 2538377L, 14648057L);
            bbArray[4] = new RsaSimple((5897 + bytes[4]), 55931L, 329825107L, 350423L, 35331007L);
            bbArray[5] = new RsaSimple((701 + bytes[5]), 1731721L, 1213936421L, 523519L, 39519079L);
            bbArray[6] = new RsaSimple(2334281L, (607 + bytes[6]), 1416908567L, 129281L, 98980001L);
            bbArray[7] = new RsaSimple((364349 + bytes[7]), 1237L, 450699713L, 1185677L, 65909693L);
            bbArray[8] = new RsaSimple((281 + bytes[8]), 314603L, 88403443L, 1735469L, 28502069L);
            bbArray[9] = new RsaSimple((1153 + bytes[9]), 709769L, 818363657L, 296117L, 38375837L);
            bbArray[10] = new RsaSimple(22679L, (38201 + bytes[10]), 866360479L, 1433573L, 358723437L);
            bbArray[11] = new RsaSimple((6899 + bytes[11]), 278191L, 1919239709L, 769729L, 899080009L);
            bbArray[12] = new RsaSimple(198997L, (7877 + bytes[12]), 1567499369L, 1692461L, 256854137L);
            bbArray[13] = new RsaSimple(65687L, (2957 + bytes[13]), 194236459L, 2641459L, 62785283L);
            bbArray[14] = new RsaSimple(21067L, (77899 + bytes[14]), 1641098233L, 258521L, 239963159L);
            bbArray[15] = new RsaSimple(21067L, (77899 + bytes[15]), 1641098233L, 258521L, 239963159L);
            bbArray[16] = new RsaSimple((751 + bytes[16]), 1284659L, 964778909L, 1589207L, 310523093L);
            bbArray[17] = new RsaSimple(4289L, (453347 + bytes[17]), 1944405283L, 2733947L, 273456307L);
            bbArray[18] = new RsaSimple(20411L, (69073 + bytes[18]), 1409849003L, 1518379L, 602714419L);
            bbArray[19] = new RsaSimple((5413 + bytes[19]), 358441L, 1940241133L, 47419L, 130817659L);
            bbArray[20] = new RsaSimple((2749 + bytes[20]), 406591L, 1117718659L, 1587577L, 150959173L);
            bbArray[21] = new RsaSimple(628753L, (227 + bytes[21]), 142726931L, 757241L, 52422617L);
            bbArray[22] = new RsaSimple((4973 + bytes[22]), 393977L, 1959247621L, 1211537L, 7535601L);
            bbArray[23] = new RsaSimple(883577L, (1013 + bytes[23]), 895063501L, 2092897L, 120450289L);
            bbArray[24] = new RsaSimple((523 + bytes[24]), 148439L, 77633597L, 500887L, 34384951L);
            bbArray[25] = new RsaSimple(1753L, (945899 + bytes[25]), 1658160947L, 2450933L, 157483517L);
            bbArray[26] = new RsaSimple((281 + bytes[26]), 368233L, 103473473L, 2519977L, 11319913L);
            bbArray[27] = new RsaSimple(19843L, (59387 + bytes[27]), 1178416241L, 77711L, 113252939L);
            bbArray[28] = new RsaSimple((8609 + bytes[28]), 157483L, 1355771147L, 1300237L, 313760677L);
            // Uses the same constants as slot 27, but the offset moves to the first argument. With
            // a byte b above 0, slot 27 gets (19843, 59387 + b) and this slot gets (19843 + b,
            // 59387), so the two differ. If both bytes are 0, both slots get (19843, 59387).
            bbArray[29] = new RsaSimple((19843 + bytes[29]), 59387L, 1178416241L, 77711L, 113252939L);
            bbArray[30] = new RsaSimple((198997 + bytes[30]), 7877L, 1567499369L, 1692461L, 256854137L);
            bbArray[31] = new RsaSimple(2280413L, (229 + bytes[31]), 522214577L, 760129L, 35939293L);
            bbArray[32] = new RsaSimple(883L, (1350743 + bytes[32]), 1192706069L, 1806899L, 413388155L);
            bbArray[33] = new RsaSimple(56633L, (33503 + bytes[33]), 1897375399L, 507119L, 594388111L);
            bbArray[34] = new RsaSimple(23399L, (55339 + bytes[34]), 1294877261L, 2433829L, 357454405L);
            bbArray[35] = new RsaSimple(1610561L, (577 + bytes[35]), 929293697L, 2014357L, 7348093L);
            bbArray[36] = new RsaSimple((5897 + bytes[36]), 55931L, 329825107L, 350423L, 35331007L);
            bbArray[37] = new RsaSimple((27509 + bytes[37]), 51473L, 1415970757L, 1990463L, 106817167L);
            bbArray[38] = new RsaSimple((1753 + bytes[38]), 945899L, 1658160947L, 2450933L, 157483517L);
            bbArray[39] = new RsaSimple(2291909L, (199 + bytes[39]), 456089891L, 2586289L, 127811041L);
            bbArray[40] = new RsaSimple((5081 + bytes[40]), 315547L, 1603294307L, 2660557L, 790654573L);
            bbArray[41] = new RsaSimple((4973 + bytes[41]), 393977L, 1959247621L, 1211537L, 7535601L);
            bbArray[42] = new RsaSimple(844927L, (1873 + bytes[42]), 1582548271L, 1538917L, 242522653L);
            bbArray[43] = new RsaSimple((787 + bytes[43]), 170627L, 134283449L, 727409L, 29468423L);
            bbArray[44] = new RsaSimple((20411 + bytes[44]), 69073L, 1409849003L, 1518379L, 602714419L);
            bbArray[45] = new RsaSimple((733 + bytes[45]), 738109L, 541033897L, 141803L, 9319067L);
            bbArray[46] = new RsaSimple((21067 + bytes[46]), 77899L, 1641098233L, 258521L, 239963159L);
            bbArray[47] = new RsaSimple((4289 + bytes[47]), 453347L, 1944405283L, 2733947L, 273456307L);
            bbArray[48] = new RsaSimple((421 + bytes[48]), 1496237L, 629915777L, 941663L, 14247167L);
            bbArray[49] = new RsaSimple(197161L, (8779 + bytes[49]), 1730876419L, 217361L, 47493161L);
            bbArray[50] = new RsaSimple(20939L, (83267 + bytes[50]), 1743527713L, 1274011L, 693821827L);
            bbArray[51] = new RsaSimple((277 + bytes[51]), 2397127L, 664004179L, 436091L, 20380367L);
            bbArray[52] = new RsaSimple(20411L, (69073 + bytes[52]), 1409849003L, 1518379L, 602714419L);
            bbArray[53] = new RsaSimple((4973 + bytes[53]), 393977L, 1959247621L, 1211537L, 7535601L);
            bbArray[54] = new RsaSimple(520837L, (1789 + bytes[54]), 931777393L, 1074061L, 67709677L);
            bbArray[55] = new RsaSimple((561419 + bytes[55]), 2203L, 1236806057L, 2538307L, 160135399L);
            bbArray[56] = new RsaSimple(23857L, (16477 + bytes[56]), 393091789L, 1524547L, 21063355L);
            bbArray[57] = new RsaSimple(2253179L, (613 + bytes[57]), 1381198727L, 854129L, 203399177L);
            bbArray[58] = new RsaSimple((20939 + bytes[58]), 83267L, 1743527713L, 1274011L, 693821827L);
            bbArray[59] = new RsaSimple(27509L, (51473 + bytes[59]), 1415970757L, 1990463L, 106817167L);
            bbArray[60] = new RsaSimple((757 + bytes[60]), 1312603L, 993640471L, 1550827L, 26353351L);
            bbArray[61] = new RsaSimple((4943 + bytes[61]), 89393L, 441869599L, 888457L, 191072201L);
            bbArray[62] = new RsaSimple(1753L, (945899 + bytes[62]), 1658160947L, 2450933L, 157483517L);
            bbArray[63] = new RsaSimple((1607 + bytes[63]), 1287623L, 2069210161L, 2230597L, 778918241L);
            bbArray[64] = new RsaSimple((23399 + bytes[64]), 55339L, 1294877261L, 2433829L, 357454405L);
            // With a small base the profile byte dominates. This first argument ranges from 11 to
            // 266, so it can change by a factor of more than twenty depending on bytes[106].
            bbArray[65] = new RsaSimple((27509 + bytes[65]), 51473L, 1415970757L, 1990463L, 106817167L);
            bbArray[66] = new RsaSimple((2334281 + bytes[66]), 607L, 1416908567L, 129281L, 98980001L);
            bbArray[67] = new RsaSimple(2749L, (406591 + bytes[67]), 1117718659L, 1587577L, 150959173L);
            bbArray[68] = new RsaSimple((21067 + bytes[68]), 77899L, 1641098233L, 258521L, 239963159L);
            bbArray[69] = new RsaSimple(399499L, (647 + bytes[69]), 258475853L, 1624331L, 61910693L);
            bbArray[70] = new RsaSimple(7649L, (131779 + bytes[70]), 1007977571L, 2597297L, 409348721L);
            bbArray[71] = new RsaSimple(1630021L, (617 + bytes[71]), 1005722957L, 2313601L, 15280081L);
            bbArray[72] = new RsaSimple(391021L, (4751 + bytes[72]), 1857740771L, 2497633L, 5236297L);
            bbArray[73] = new RsaSimple(7649L, (131779 + bytes[73]), 1007977571L, 2597297L, 409348721L);
            bbArray[74] = new RsaSimple((1044739 + bytes[74]), 1669L, 1743669391L, 2638297L, 219523321L);
            bbArray[75] = new RsaSimple(561419L, (2203 + bytes[75]), 1236806057L, 2538307L, 160135399L);
            bbArray[76] = new RsaSimple(1338581L, (1201 + bytes[76]), 1607635781L, 342191L, 71759711L);
            bbArray[77] = new RsaSimple((941 + bytes[77]), 1234067L, 1161257047L, 2171593L, 215635737L);
            bbArray[78] = new RsaSimple(1877177L, (953 + bytes[78]), 1788949681L, 1266107L, 16018819L);
            bbArray[79] = new RsaSimple((4987 + bytes[79]), 82261L, 410235607L, 1934657L, 42353L);
            bbArray[80] = new RsaSimple(844927L, (1873 + bytes[80]), 1582548271L, 1538917L, 242522653L);
            bbArray[81] = new RsaSimple((1193 + bytes[81]), 25423L, 30329639L, 611879L, 12774359L);
            bbArray[82] = new RsaSimple(13003L, (109609 + bytes[82]), 1425245827L, 1169647L, 16812391L);
            bbArray[83] = new RsaSimple((337 + bytes[83]), 1083749L, 365223413L, 1867039L, 67463983L);
            bbArray[84] = new RsaSimple(1419251L, (983 + bytes[84]), 1395123733L, 2098423L, 69619987L);
            bbArray[85] = new RsaSimple(13999L, (10337 + bytes[85]), 144707663L, 2080357L, 45957901L);
            bbArray[86] = new RsaSimple((787 + bytes[86]), 170627L, 134283449L, 727409L, 29468423L);
            bbArray[87] = new RsaSimple(248089L, (5897 + bytes[87]), 1462980833L, 1748459L, 33593939L);
            bbArray[88] = new RsaSimple(94253L, (21023 + bytes[88]), 1981480819L, 337427L, 251770071L);
            bbArray[89] = new RsaSimple((1289 + bytes[89]), 93337L, 120311393L, 1877891L, 14705195L);
            bbArray[90] = new RsaSimple(738581L, (229 + bytes[90]), 169135049L, 394271L, 10149791L);
            bbArray[91] = new RsaSimple((6397 + bytes[91]), 268049L, 1714709453L, 1020631L, 55065271L);
            bbArray[92] = new RsaSimple(97651L, (12697 + bytes[92]), 1239874747L, 394813L, 25325677L);
            bbArray[93] = new RsaSimple(6397L, (268049 + bytes[93]), 1714709453L, 1020631L, 55065271L);
            bbArray[94] = new RsaSimple(97651L, (12697 + bytes[94]), 1239874747L, 394813L, 25325677L);
            bbArray[95] = new RsaSimple(173291L, (1721 + bytes[95]), 298233811L, 816857L, 499233L);
            bbArray[96] = new RsaSimple(738581L, (229 + bytes[96]), 169135049L, 394271L, 10149791L);
            // Another small base: the first argument runs from 23 (byte 0) to 278 (byte 255),
            // while the second stays at 2736533.
            bbArray[97] = new RsaSimple((23 + bytes[97]), 2736533L, 62940259L, 1617433L, 14349789L);
            bbArray[98] = new RsaSimple((94253 + bytes[98]), 21023L, 1981480819L, 337427L, 251770071L);
            bbArray[99] = new RsaSimple((1289 + bytes[99]), 93337L, 120311393L, 1877891L, 14705195L);
            bbArray[100] = new RsaSimple(248089L, (5897 + bytes[100]), 1462980833L, 1748459L, 33593939L);
            bbArray[101] = new RsaSimple((2087 + bytes[101]), 427883L, 892991821L, 896299L, 761099L);
            bbArray[102] = new RsaSimple((23753 + bytes[102]), 77719L, 1846059407L, 1249411L, 312095491L);
            bbArray[103] = new RsaSimple(787L, (170627 + bytes[103]), 134283449L, 727409L, 29468423L);
            bbArray[104] = new RsaSimple(239431L, (6173 + bytes[104]), 1478007563L, 632503L, 337747027L);
            bbArray[105] = new RsaSimple(13999L, (10337 + bytes[105]), 144707663L, 2080357L, 45957901L);
            bbArray[106] = new RsaSimple((11 + bytes[106]), 233917L, 2573087L, 1005679L, 1153039L);
            bbArray[107] = new RsaSimple((844927 + bytes[107]), 1873L, 1582548271L, 1538917L, 242522653L);
            bbArray[108] = new RsaSimple(40361L, (14071 + bytes[108]), 567919631L, 843173L, 44658317L);
            bbArray[109] = new RsaSimple((5413 + bytes[109]), 358441L, 1940241133L, 47419L, 130817659L);
            bbArray[110] = new RsaSimple(1877177L, (953 + bytes[110]), 1788949681L, 1266107L, 16018819L);
            bbArray[111] = new RsaSimple(941L, (1234067 + bytes[111]), 1161257047L, 2171593L, 215635737L);
            bbArray[112] = new RsaSimple((5381 + bytes[112]), 199819L, 1075226039L, 21319L, 134207419L);
            bbArray[113] = new RsaSimple(1798963L, (163 + bytes[113]), 293230969L, 142169L, 41980871L);
            bbArray[114] = new RsaSimple(1419251L, (983 + bytes[114]), 1395123733L, 2098423L, 69619987L);
            bbArray[115] = new RsaSimple(28297L, (2411 + bytes[115]), 68224067L, 1672753L, 27863017L);
            bbArray[116] = new RsaSimple((1338581 + bytes[116]), 1201L, 1607635781L, 342191L, 71759711L);
            bbArray[117] = new RsaSimple((13003 + bytes[117]), 109609L, 1425245827L, 1169647L, 16812391L);
            bbArray[118] = new RsaSimple(561419L, (2203 + bytes[118]), 1236806057L, 2538307L, 160135399L);
            bbArray[119] = new RsaSimple(391021L, (4751 + bytes[119]), 1857740771L, 2497633L, 5236297L);
            bbArray[120] = new RsaSimple(21067L, (77899 + bytes[120]), 1641098233L, 258521L, 239963159L);
            bbArray[121] = new RsaSimple(27509L, (51473 + bytes[121]), 1415970757L, 1990463L, 106817167L);
            bbArray[122] = new RsaSimple((859 + bytes[122]), 2492279L, 2140867661L, 2280547L, 943457557L);
            bbArray[123] = new RsaSimple(20939L, (83267 + bytes[123]), 1743527713L, 1274011L, 693821827L);
            bbArray[124] = new RsaSimple((4289 + bytes[124]), 453347L, 1944405283L, 2733947L, 273456307L);
            bbArray[125] = new RsaSimple((19 + bytes[125]), 678541L, 12892279L, 1218433L, 1367377L);
            bbArray[126] = new RsaSimple((383 + bytes[126]), 1217651L, 466360333L, 2113873L, 127919287L);
            // The last slot reads bytes[127], which is why data must hold at least MAX characters.
            // With exactly 128 characters every character feeds one slot. For example, bytes[127]
            // = 0 leaves the second argument at 1237, and bytes[127] = 255 raises it to 1492.
            bbArray[127] = new RsaSimple(364349L, (1237 + bytes[127]), 450699713L, 1185677L, 65909693L);
        }
    }
}
