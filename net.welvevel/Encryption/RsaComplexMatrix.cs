/*
 * Builds a fixed table of 128 RsaComplex encoders from constants mixed with the profile's data and
 * hands them out by index. The constructor stores the profile and runs Init once; Init turns each
 * data character into a byte and adds byte k to one of the first two constructor arguments of
 * entry k. The table is built only at construction, so later changes to the profile data do not
 * change the encoders. GetEncoder returns the stored entry itself, and GetEncodeType always
 * reports RSA.
 */
namespace net.welvevel.Encryption
{
    // This is the default matrix that is used when encoding and decoding RSA keys
    public class RsaComplexMatrix : ComplexEncryptionRoutineMatrix 
    {
        /// <summary>
        /// Sets the table size and therefore the number of data characters Init needs; valid
        /// GetEncoder positions run from 0 to MAX - 1.
        /// </summary>
        public const int MAX = 128;
        // The array of rsa objects
        private RsaComplex[] bbArray;
        /// <summary>
        /// Profile whose data seeds the table; it has to be stored before Init runs, which the
        /// constructor's order ensures.
        /// </summary>
        private net.welvevel.DataStore.Profile p;
        /// <summary>
        /// Never reassigned, so GetEncodeType always returns RSA.
        /// </summary>
        private EncodeType type = EncodeType.RSA;
        public RsaComplexMatrix(net.welvevel.DataStore.Profile P)
        {
            p = P;
            // Init reads the profile data, so a profile with fewer than 128 data characters makes
            // construction throw IndexOutOfRangeException at the first missing byte.
            Init();
        }
        public EncodeType GetEncodeType()
        {
            return type;
        }
        public ComplexEncryptionRoutine GetEncoder(int pos)
        {
            // There is no range check: positions below 0 or above 127 throw
            // IndexOutOfRangeException, and every caller asking for the same position receives the
            // same object.
            return bbArray[pos];
        }
        private void  Init()
        {
            bbArray = new RsaComplex[MAX];
            char[] data = p.GetData();
            // The array has the data's length, not MAX, so characters beyond the first 128 are
            // copied but no entry uses them.
            byte[] bytes = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                // In the default unchecked context the cast keeps only the low 8 bits: 'A' (65)
                // stays 65, and U+0141 (321) also becomes 65, so data strings that differ only
                // above the low byte give the same table.
                bytes[i] = (byte)data[i];
            }

            // Each entry gets five constants, with one data byte added to the first or the second
            // argument. The byte adds 0 to 255, so entry 0's second argument ranges from 55339 to
            // 55594; for example, data[0] = 'B' (66) gives 55405.
            bbArray[0] = new RsaComplex(23399, 55339 + bytes[0], 1294877261, 2433829, 357454405);
            // Here the byte goes to the first argument: data[1] = 'B' (66) gives 883 + 66 = 949.
            bbArray[1] = new RsaComplex(883 + bytes[1], 1350743, 1192706069, 1806899, 413388155);
            bbArray[2] = new RsaComplex(701 + bytes[2], 2292463, 1607016563, 2234009, 730374989);
            bbArray[3] = new RsaComplex(3119 + bytes[3], 213589, 666184091, 2538377, 14648057);
            bbArray[4] = new RsaComplex(5897 + bytes[4], 55931, 329825107, 350423, 35331007);
            bbArray[5] = new RsaComplex(701 + bytes[5], 1731721, 1213936421, 523519, 39519079);
            bbArray[6] = new RsaComplex(2334281, 607 + bytes[6], 1416908567, 129281, 98980001);
            bbArray[7] = new RsaComplex(364349 + bytes[7], 1237, 450699713, 1185677, 65909693);
            bbArray[8] = new RsaComplex(281 + bytes[8], 314603, 88403443, 1735469, 28502069);
            bbArray[9] = new RsaComplex(1153 + bytes[9], 709769, 818363657, 296117, 38375837);
            bbArray[10] = new RsaComplex(22679, 38201 + bytes[10], 866360479, 1433573, 358723437);
            bbArray[11] = new RsaComplex(6899 + bytes[11], 278191, 1919239709, 769729, 899080009);
            // Entry 12 adds its byte to the second argument; entry 30 uses the same five constants
            // but adds its byte to the first.
            bbArray[12] = new RsaComplex(198997, 7877 + bytes[12], 1567499369, 1692461, 256854137);
            bbArray[13] = new RsaComplex(65687, 2957 + bytes[13], 194236459, 2641459, 62785283);
            bbArray[14] = new RsaComplex(21067, 77899 + bytes[14], 1641098233, 258521, 239963159);
            // Entries 14 and 15 use the same constants with the byte in the second argument, so
            // their arguments differ only when data[14] and data[15] differ.
            bbArray[15] = new RsaComplex(21067, 77899 + bytes[15], 1641098233, 258521, 239963159);
            bbArray[16] = new RsaComplex(751 + bytes[16], 1284659, 964778909, 1589207, 310523093);
            bbArray[17] = new RsaComplex(4289, 453347 + bytes[17], 1944405283, 2733947, 273456307);
            bbArray[18] = new RsaComplex(20411, 69073 + bytes[18], 1409849003, 1518379, 602714419);
            bbArray[19] = new RsaComplex(5413 + bytes[19], 358441, 1940241133, 47419, 130817659);
            bbArray[20] = new RsaComplex(2749 + bytes[20], 406591, 1117718659, 1587577, 150959173);
            bbArray[21] = new RsaComplex(628753, 227 + bytes[21], 142726931, 757241, 52422617);
            bbArray[22] = new RsaComplex(4973 + bytes[22], 393977, 1959247621, 1211537, 7535601);
            bbArray[23] = new RsaComplex(883577, 1013 + bytes[23], 895063501, 2092897, 120450289);
            bbArray[24] = new RsaComplex(523 + bytes[24], 148439, 77633597, 500887, 34384951);
            bbArray[25] = new RsaComplex(1753, 945899 + bytes[25], 1658160947, 2450933, 157483517);
            bbArray[26] = new RsaComplex(281 + bytes[26], 368233, 103473473, 2519977, 11319913);
            bbArray[27] = new RsaComplex(19843, 59387 + bytes[27], 1178416241, 77711, 113252939);
            bbArray[28] = new RsaComplex(8609 + bytes[28], 157483, 1355771147, 1300237, 313760677);
            // Same constants as entry 27, but the byte is added to the first argument instead of
            // the second, so the two entries have equal arguments only when both bytes are zero.
            bbArray[29] = new RsaComplex(19843 + bytes[29], 59387, 1178416241, 77711, 113252939);
            bbArray[30] = new RsaComplex(198997 + bytes[30], 7877, 1567499369, 1692461, 256854137);
            bbArray[31] = new RsaComplex(2280413, 229 + bytes[31], 522214577, 760129, 35939293);
            // Mirrors entry 1: the same constants, with the byte moved from the first argument to
            // the second.
            bbArray[32] = new RsaComplex(883, 1350743 + bytes[32], 1192706069, 1806899, 413388155);
            bbArray[33] = new RsaComplex(56633, 33503 + bytes[33], 1897375399, 507119, 594388111);
            // Repeats entry 0's pattern exactly, so entries 0 and 34 differ only through data[0]
            // and data[34].
            bbArray[34] = new RsaComplex(23399, 55339 + bytes[34], 1294877261, 2433829, 357454405);
            bbArray[35] = new RsaComplex(1610561, 577 + bytes[35], 929293697, 2014357, 7348093);
            // Repeats entry 4's pattern exactly, with the byte in the first argument, so the two
            // differ only through data[4] and data[36].
            bbArray[36] = new RsaComplex(5897 + bytes[36], 55931, 329825107, 350423, 35331007);
            bbArray[37] = new RsaComplex(27509 + bytes[37], 51473, 1415970757, 1990463, 106817167);
            bbArray[38] = new RsaComplex(1753 + bytes[38], 945899, 1658160947, 2450933, 157483517);
            bbArray[39] = new RsaComplex(2291909, 199 + bytes[39], 456089891, 2586289, 127811041);
            bbArray[40] = new RsaComplex(5081 + bytes[40], 315547, 1603294307, 2660557, 790654573);
            bbArray[41] = new RsaComplex(4973 + bytes[41], 393977, 1959247621, 1211537, 7535601);
            bbArray[42] = new RsaComplex(844927, 1873 + bytes[42], 1582548271, 1538917, 242522653);
            bbArray[43] = new RsaComplex(787 + bytes[43], 170627, 134283449, 727409, 29468423);
            bbArray[44] = new RsaComplex(20411 + bytes[44], 69073, 1409849003, 1518379, 602714419);
            bbArray[45] = new RsaComplex(733 + bytes[45], 738109, 541033897, 141803, 9319067);
            bbArray[46] = new RsaComplex(21067 + bytes[46], 77899, 1641098233, 258521, 239963159);
            bbArray[47] = new RsaComplex(4289 + bytes[47], 453347, 1944405283, 2733947, 273456307);
            bbArray[48] = new RsaComplex(421 + bytes[48], 1496237, 629915777, 941663, 14247167);
            bbArray[49] = new RsaComplex(197161, 8779 + bytes[49], 1730876419, 217361, 47493161);
            bbArray[50] = new RsaComplex(20939, 83267 + bytes[50], 1743527713, 1274011, 693821827);
            bbArray[51] = new RsaComplex(277 + bytes[51], 2397127, 664004179, 436091, 20380367);
            bbArray[52] = new RsaComplex(20411, 69073 + bytes[52], 1409849003, 1518379, 602714419);
            bbArray[53] = new RsaComplex(4973 + bytes[53], 393977, 1959247621, 1211537, 7535601);
            bbArray[54] = new RsaComplex(520837, 1789 + bytes[54], 931777393, 1074061, 67709677);
            bbArray[55] = new RsaComplex(561419 + bytes[55], 2203, 1236806057, 2538307, 160135399);
            bbArray[56] = new RsaComplex(23857, 16477 + bytes[56], 393091789, 1524547, 21063355);
            bbArray[57] = new RsaComplex(2253179, 613 + bytes[57], 1381198727, 854129, 203399177);
            bbArray[58] = new RsaComplex(20939 + bytes[58], 83267, 1743527713, 1274011, 693821827);
            bbArray[59] = new RsaComplex(27509, 51473 + bytes[59], 1415970757, 1990463, 106817167);
            bbArray[60] = new RsaComplex(757 + bytes[60], 1312603, 993640471, 1550827, 26353351);
            bbArray[61] = new RsaComplex(4943 + bytes[61], 89393, 441869599, 888457, 191072201);
            bbArray[62] = new RsaComplex(1753, 945899 + bytes[62], 1658160947, 2450933, 157483517);
            bbArray[63] = new RsaComplex(1607 + bytes[63], 1287623, 2069210161, 2230597, 778918241);
            // Same constants as entries 0 and 34, but this one adds its byte to the first
            // argument.
            bbArray[64] = new RsaComplex(23399 + bytes[64], 55339, 1294877261, 2433829, 357454405);
            bbArray[65] = new RsaComplex(27509 + bytes[65], 51473, 1415970757, 1990463, 106817167);
            bbArray[66] = new RsaComplex(2334281 + bytes[66], 607, 1416908567, 129281, 98980001);
            bbArray[67] = new RsaComplex(2749, 406591 + bytes[67], 1117718659, 1587577, 150959173);
            bbArray[68] = new RsaComplex(21067 + bytes[68], 77899, 1641098233, 258521, 239963159);
            bbArray[69] = new RsaComplex(399499, 647 + bytes[69], 258475853, 1624331, 61910693);
            bbArray[70] = new RsaComplex(7649, 131779 + bytes[70], 1007977571, 2597297, 409348721);
            bbArray[71] = new RsaComplex(1630021, 617 + bytes[71], 1005722957, 2313601, 15280081);
            bbArray[72] = new RsaComplex(391021, 4751 + bytes[72], 1857740771, 2497633, 5236297);
            bbArray[73] = new RsaComplex(7649, 131779 + bytes[73], 1007977571, 2597297, 409348721);
            bbArray[74] = new RsaComplex(1044739 + bytes[74], 1669, 1743669391, 2638297, 219523321);
            bbArray[75] = new RsaComplex(561419, 2203 + bytes[75], 1236806057, 2538307, 160135399);
            bbArray[76] = new RsaComplex(1338581, 1201 + bytes[76], 1607635781, 342191, 71759711);
            bbArray[77] = new RsaComplex(941 + bytes[77], 1234067, 1161257047, 2171593, 215635737);
            bbArray[78] = new RsaComplex(1877177, 953 + bytes[78], 1788949681, 1266107, 16018819);
            bbArray[79] = new RsaComplex(4987 + bytes[79], 82261, 410235607, 1934657, 42353);
            bbArray[80] = new RsaComplex(844927, 1873 + bytes[80], 1582548271, 1538917, 242522653);
            bbArray[81] = new RsaComplex(1193 + bytes[81], 25423, 30329639, 611879, 12774359);
            bbArray[82] = new RsaComplex(13003, 109609 + bytes[82], 1425245827, 1169647, 16812391);
            bbArray[83] = new RsaComplex(337 + bytes[83], 1083749, 365223413, 1867039, 67463983);
            bbArray[84] = new RsaComplex(1419251, 983 + bytes[84], 1395123733, 2098423, 69619987);
            bbArray[85] = new RsaComplex(13999, 10337 + bytes[85], 144707663, 2080357, 45957901);
            bbArray[86] = new RsaComplex(787 + bytes[86], 170627, 134283449, 727409, 29468423);
            bbArray[87] = new RsaComplex(248089, 5897 + bytes[87], 1462980833, 1748459, 33593939);
            bbArray[88] = new RsaComplex(94253, 21023 + bytes[88], 1981480819, 337427, 251770071);
            bbArray[89] = new RsaComplex(1289 + bytes[89], 93337, 120311393, 1877891, 14705195);
            bbArray[90] = new RsaComplex(738581, 229 + bytes[90], 169135049, 394271, 10149791);
            bbArray[91] = new RsaComplex(6397 + bytes[91], 268049, 1714709453, 1020631, 55065271);
            bbArray[92] = new RsaComplex(97651, 12697 + bytes[92], 1239874747, 394813, 25325677);
            bbArray[93] = new RsaComplex(6397, 268049 + bytes[93], 1714709453, 1020631, 55065271);
            bbArray[94] = new RsaComplex(97651, 12697 + bytes[94], 1239874747, 394813, 25325677);
            bbArray[95] = new RsaComplex(173291, 1721 + bytes[95], 298233811, 816857, 499233);
            bbArray[96] = new RsaComplex(738581, 229 + bytes[96], 169135049, 394271, 10149791);
            bbArray[97] = new RsaComplex(23 + bytes[97], 2736533, 62940259, 1617433, 14349789);
            bbArray[98] = new RsaComplex(94253 + bytes[98], 21023, 1981480819, 337427, 251770071);
            bbArray[99] = new RsaComplex(1289 + bytes[99], 93337, 120311393, 1877891, 14705195);
            bbArray[100] = new RsaComplex(248089, 5897 + bytes[100], 1462980833, 1748459, 33593939);
            bbArray[101] = new RsaComplex(2087 + bytes[101], 427883, 892991821, 896299, 761099);
            bbArray[102] = new RsaComplex(23753 + bytes[102], 77719, 1846059407, 1249411, 312095491);
            bbArray[103] = new RsaComplex(787, 170627 + bytes[103], 134283449, 727409, 29468423);
            bbArray[104] = new RsaComplex(239431, 6173 + bytes[104], 1478007563, 632503, 337747027);
            bbArray[105] = new RsaComplex(13999, 10337 + bytes[105], 144707663, 2080357, 45957901);
            // The first argument here ranges from 11 to 266 depending on data[106].
            bbArray[106] = new RsaComplex(11 + bytes[106], 233917, 2573087, 1005679, 1153039);
            bbArray[107] = new RsaComplex(844927 + bytes[107], 1873, 1582548271, 1538917, 242522653);
            bbArray[108] = new RsaComplex(40361, 14071 + bytes[108], 567919631, 843173, 44658317);
            bbArray[109] = new RsaComplex(5413 + bytes[109], 358441, 1940241133, 47419, 130817659);
            bbArray[110] = new RsaComplex(1877177, 953 + bytes[110], 1788949681, 1266107, 16018819);
            bbArray[111] = new RsaComplex(941, 1234067 + bytes[111], 1161257047, 2171593, 215635737);
            bbArray[112] = new RsaComplex(5381 + bytes[112], 199819, 1075226039, 21319, 134207419);
            bbArray[113] = new RsaComplex(1798963, 163 + bytes[113], 293230969, 142169, 41980871);
            bbArray[114] = new RsaComplex(1419251, 983 + bytes[114], 1395123733, 2098423, 69619987);
            bbArray[115] = new RsaComplex(28297, 2411 + bytes[115], 68224067, 1672753, 27863017);
            bbArray[116] = new RsaComplex(1338581 + bytes[116], 1201, 1607635781, 342191, 71759711);
            bbArray[117] = new RsaComplex(13003 + bytes[117], 109609, 1425245827, 1169647, 16812391);
            bbArray[118] = new RsaComplex(561419, 2203 + bytes[118], 1236806057, 2538307, 160135399);
            bbArray[119] = new RsaComplex(391021, 4751 + bytes[119], 1857740771, 2497633, 5236297);
            bbArray[120] = new RsaComplex(21067, 77899 + bytes[120], 1641098233, 258521, 239963159);
            bbArray[121] = new RsaComplex(27509, 51473 + bytes[121], 1415970757, 1990463, 106817167);
            bbArray[122] = new RsaComplex(859 + bytes[122], 2492279, 2140867661, 2280547, 943457557);
            bbArray[123] = new RsaComplex(20939, 83267 + bytes[123], 1743527713, 1274011, 693821827);
            bbArray[124] = new RsaComplex(4289 + bytes[124], 453347, 1944405283, 2733947, 273456307);
            // The first argument here ranges from 19 to 274 depending on data[125].
            bbArray[125] = new RsaComplex(19 + bytes[125], 678541, 12892279, 1218433, 1367377);
            bbArray[126] = new RsaComplex(383 + bytes[126], 1217651, 466360333, 2113873, 127919287);
            // The last entry reads data[127], the highest index used, which is why the data needs
            // at least 128 characters.
            bbArray[127] = new RsaComplex(364349, 1237 + bytes[127], 450699713, 1185677, 65909693);
        }
    }
}
