/*
 * Builds a fixed table of 128 Aes2Complex routines from a profile's character data, hands them out
 * by index and reports AES as its encoding type. Each constructor stores the profile and any
 * settings it takes, then calls Init. Init turns the profile's characters into bytes and builds
 * entry i from a sliding window of bytes i, i+1 and i+2, which wraps past index 127 back to 0.
 * Each entry gets two strings taken from its window, plus the shared salt-length bounds and key
 * size. Callers then pick an entry through GetEncoder.
 */
using System;
using net.welvevel.Encryption;
using net.welvevel.DataStore;

namespace net.welvevel.Encryption
{
    /// <summary>
    /// The table is built once per instance, inside the constructor. Init is private and only the
    /// constructors call it, so nothing in this class rebuilds or replaces the entries afterward. A
    /// given object therefore keeps the same 128 routines for its whole lifetime.
    /// </summary>
    public class Aes2ComplexMatrix:ComplexEncryptionRoutineMatrix
    {
        /// <summary>
        /// Sets the length of the table that Init allocates. Init fills indexes 0 through 127 one
        /// by one, so MAX has to stay 128. A smaller value makes Init throw
        /// IndexOutOfRangeException when it assigns past the end. A larger value leaves the extra
        /// slots null, and GetEncoder would return null for them.
        /// </summary>
        public const Int32 MAX = 128;
        /// <summary>
        /// Holds the routines, one per window start. Entry i was built from profile bytes i, i+1
        /// and i+2, taken modulo 128. GetEncoder hands out these same instances on every call.
        /// </summary>
        private Aes2Complex[] bbArray;
        /// <summary>
        /// Read only once, inside Init, through GetData. It is not used again after the table is
        /// built.
        /// </summary>
        private Profile p;
        /// <summary>
        /// No code in the class assigns this field after its initializer, so GetEncodeType always
        /// returns EncodeType.AES.
        /// </summary>
        private EncodeType type = EncodeType.AES;
        /// <summary>
        /// The defaults 4 and 255 are what the one-argument and key-size-only constructors pass to
        /// every entry. Only the four-argument constructor replaces them.
        /// </summary>
        private int minSaltLength = 4;
        private int maxSaltLength = 255;
        /// <summary>
        /// The default of 256 applies when the one-argument constructor is used. The other two
        /// constructors overwrite it, after their range check passes, before Init runs.
        /// </summary>
        private int keySize = 256;

        /// <summary>
        /// Uses all three defaults: salt lengths 4 to 255 and key size 256. P must be non-null,
        /// because Init calls P.GetData() right away and a null profile ends in a
        /// NullReferenceException.
        /// </summary>
        public Aes2ComplexMatrix(Profile P)
        {
            p = P;
            // Init has to run after p is assigned, because it reads the profile's data to build
            // every entry.
            Init();
        }

        /// <summary>
        /// The key size must lie between 64 and 256 inclusive. The two salt bounds are stored as
        /// given and passed on to all 128 entries.
        /// </summary>
        public Aes2ComplexMatrix(Profile P, int MinSaltLength, int MaxSaltLength, int KeySize)
        {
            // This is a range test, so any KeySize from 64 through 256 passes. For example, 64,
            // 100 and 256 are all accepted, while 63 and 257 throw. The exception comes before any
            // field is set, and Init is never reached.
            if(KeySize>256 || KeySize<64)
            {
                throw new Exception("Invalid key size, 64, 128, 256 are permitted.");
            }
            // All fields are assigned before Init, so that every entry is built with the values
            // passed in here rather than with the field defaults.
            p = P;
            minSaltLength = MinSaltLength;
            maxSaltLength = MaxSaltLength;
            keySize = KeySize;
            Init();
        }

        /// <summary>
        /// Same range rule for KeySize as the four-argument constructor. The salt lengths keep
        /// their defaults of 4 and 255.
        /// </summary>
        public Aes2ComplexMatrix(Profile P, int KeySize)
        {
            if (KeySize > 256 || KeySize < 64)
            {
                throw new Exception("Invalid key size, 64, 128, 256 are permitted.");
            }
            p = P;
            // Must come before Init, which reads keySize while it builds each entry.
            keySize = KeySize;
            Init();
        }


        /// <summary>
        /// Reports which encoding family the table's entries belong to. It always returns
        /// EncodeType.AES here.
        /// </summary>
        public EncodeType GetEncodeType()
        {
            return type;
        }

        /// <summary>
        /// Returns the stored instance at pos without copying it, so every caller asking for the
        /// same pos shares one object. The index is not checked: a pos below 0 or above 127 throws
        /// IndexOutOfRangeException from the array access.
        /// </summary>
        public ComplexEncryptionRoutine GetEncoder(int pos)
        {
            return bbArray[pos];
        }

        /// <summary>
        /// Allocates the table and fills it from the profile data, using a three-byte window per
        /// entry. Only bytes 0 to 127 are read, so GetData must return at least 128 characters, or
        /// the first access past the end throws IndexOutOfRangeException. Characters past index 127
        /// are converted but feed no entry. Each byte index k feeds three entries: k, k-1 and k-2,
        /// modulo 128. For example, byte 5 feeds entries 3, 4 and 5, so changing one profile
        /// character changes three entries.
        /// </summary>
        private void Init()
        {
            // Allocated fresh on each call, so the table never holds entries from an earlier
            // profile.
            bbArray = new Aes2Complex[MAX];
            // This is the only read of the profile. Everything below depends on the char values it
            // returns, taken in order.
            char[] data = p.GetData();
            byte[] bytes = new byte[data.Length];
            // Builds a byte copy so that the window arithmetic and string building below work on
            // values from 0 to 255.
            for (int i = 0; i < data.Length; i++)
            {
                // In C#'s default unchecked context, the cast keeps only the low 8 bits of each
                // char. For example, a char of 65 becomes byte 65, and a char of 321 (0x141) also
                // becomes 65 (0x41). Characters above 255 therefore collapse onto the same bytes
                // as lower ones.
                bytes[i] = (byte)data[i];
            }

            // Both string arguments depend on the same window, but in different ways. In the
            // first, the left operand is already a string, so each byte is appended as decimal
            // text in order: bytes 65, 66 and 67 append "656667". In the second, the parentheses
            // force an int sum before any concatenation: the same bytes give 198, so that argument
            // starts with "198". The sum ranges from 0 to 765. Dropping those parentheses would
            // turn the sum into digit concatenation.
            bbArray[0] = new Aes2Complex("23399,55339,1294877261,2433829,"+bytes[0]+bytes[1]+bytes[2], (bytes[0] + bytes[1] + bytes[2]) + "57454405ABCDFGH", minSaltLength, maxSaltLength, keySize);
            // The window moves one byte per entry. Entry 1 reads bytes 1, 2 and 3, so it shares
            // two bytes with entry 0 and two with entry 2.
            bbArray[1] = new Aes2Complex("883,1350743,1192706069,1806899" + bytes[1]+bytes[2]+bytes[3], (bytes[1] + bytes[2] + bytes[3]) + "13388155abcdefg", minSaltLength, maxSaltLength, keySize);
            bbArray[2] = new Aes2Complex("701,2292463,1607016563,2234009" + bytes[2] + bytes[3] + bytes[4], (bytes[2] + bytes[3] + bytes[4]) + "30374989ABCDFGh", minSaltLength, maxSaltLength, keySize);
            bbArray[3] = new Aes2Complex("3119,213589,666184091,2538377" + bytes[3] + bytes[4] + bytes[5], (bytes[3] + bytes[4] + bytes[5]) + "4648057abcdefgh", minSaltLength, maxSaltLength, keySize);
            bbArray[4] = new Aes2Complex("8011,468191,3750678101,494873" + bytes[4] + bytes[5] + bytes[6], (bytes[4] + bytes[5] + bytes[6]) + "903037ABCDEFGHI", minSaltLength, maxSaltLength, keySize);
            bbArray[5] = new Aes2Complex("701,1731721,1213936421,523519" + bytes[5] + bytes[6] + bytes[7], (bytes[5] + bytes[6] + bytes[7]) + "9519079ABCDEFGH", minSaltLength, maxSaltLength, keySize);
            bbArray[6] = new Aes2Complex("2334281,607,1416908567,129281" + bytes[6] + bytes[7] + bytes[8], (bytes[6] + bytes[7] + bytes[8]) + "8980001abcdefgh", minSaltLength, maxSaltLength, keySize);
            bbArray[7] = new Aes2Complex("5233,432401,2262754433,1981883" + bytes[7] + bytes[8] + bytes[9], (bytes[7] + bytes[8] + bytes[9]) + "2259747abcdefgh", minSaltLength, maxSaltLength, keySize);
            // Every entry follows the same shape: fixed leading text plus the window digits, then
            // the window sum plus fixed trailing text, then the three shared settings. Editing any
            // literal changes only that one entry.
            bbArray[8] = new Aes2Complex("281,314603,88403443,1735469" + bytes[8] + bytes[9] + bytes[10], (bytes[8] + bytes[9] + bytes[10]) + "8502069ABCDEFGH", minSaltLength, maxSaltLength, keySize);
            bbArray[9] = new Aes2Complex("1153,709769,818363657,296117" + bytes[9] + bytes[10] + bytes[11], (bytes[9] + bytes[10] + bytes[11]) + "8375837abcdefgh", minSaltLength, maxSaltLength, keySize);
            bbArray[10] = new Aes2Complex("22679,38201,866360479,1433573" + bytes[10] + bytes[11] + bytes[12], (bytes[10] + bytes[11] + bytes[12]) + "58723437ABCDEFG", minSaltLength, maxSaltLength, keySize);
            bbArray[11] = new Aes2Complex("6899,278191,1919239709,769729" + bytes[11] + bytes[12] + bytes[13], (bytes[11] + bytes[12] + bytes[13]) + "99080009abcdefg", minSaltLength, maxSaltLength, keySize);
            bbArray[12] = new Aes2Complex("198997,7877,1567499369,1692461" + bytes[12] + bytes[13] + bytes[14], (bytes[12] + bytes[13] + bytes[14]) + "56854137ABCDEFG", minSaltLength, maxSaltLength, keySize);
            bbArray[13] = new Aes2Complex("65687,2957,194236459,2641459" + bytes[13] + bytes[14] + bytes[15], (bytes[13] + bytes[14] + bytes[15]) + "2785283abcdefgh", minSaltLength, maxSaltLength, keySize);
            bbArray[14] = new Aes2Complex("2113109,1699,3590172191,150707" + bytes[14] + bytes[15] + bytes[16], (bytes[14] + bytes[15] + bytes[16]) + "82306851ABCDEFG", minSaltLength, maxSaltLength, keySize);
            bbArray[15] = new Aes2Complex("198139,13751,2724609389,1435457" + bytes[15] + bytes[16] + bytes[17], (bytes[15] + bytes[16] + bytes[17]) + "84987593ABCDEFG", minSaltLength, maxSaltLength, keySize);
            bbArray[16] = new Aes2Complex("751,1284659,964778909,1589207" + bytes[16] + bytes[17] + bytes[18], (bytes[16] + bytes[17] + bytes[18]) + "10523093abcdefg", minSaltLength, maxSaltLength, keySize);
            bbArray[17] = new Aes2Complex("1080557,2861,3091473577,1775243" + bytes[17] + bytes[18] + bytes[19], (bytes[17] + bytes[18] + bytes[19]) + "75354887ABCDEFG", minSaltLength, maxSaltLength, keySize);
            bbArray[18] = new Aes2Complex("631537,5479,3460191223,818099" + bytes[18] + bytes[19] + bytes[20], (bytes[18] + bytes[19] + bytes[20]) + "08531691ABCDEFG", minSaltLength, maxSaltLength, keySize);
            bbArray[19] = new Aes2Complex("5413,358441,1940241133,47419" + bytes[19] + bytes[20] + bytes[21], (bytes[19] + bytes[20] + bytes[21]) + "30817659abcdefg", minSaltLength, maxSaltLength, keySize);
            bbArray[20] = new Aes2Complex("2749,406591,1117718659,1587577" + bytes[20] + bytes[21] + bytes[22], (bytes[20] + bytes[21] + bytes[22]) + "50959173ABCDEFG", minSaltLength, maxSaltLength, keySize);
            bbArray[21] = new Aes2Complex("628753,227,142726931,757241" + bytes[21] + bytes[22] + bytes[23], (bytes[21] + bytes[22] + bytes[23]) + "2422617abcdefgh", minSaltLength, maxSaltLength, keySize);
            bbArray[22] = new Aes2Complex("23977,101611,2436326947,1468403" + bytes[22] + bytes[23] + bytes[24], (bytes[22] + bytes[23] + bytes[24]) + "5359507abcdefgh", minSaltLength, maxSaltLength, keySize);
            bbArray[23] = new Aes2Complex("883577,1013,895063501,2092897" + bytes[23] + bytes[24] + bytes[25], (bytes[23] + bytes[24] + bytes[25]) + "20450289ABCDEFG", minSaltLength, maxSaltLength, keySize);
            bbArray[24] = new Aes2Complex("523,148439,77633597,500887" + bytes[24] + bytes[25] + bytes[26], (bytes[24] + bytes[25] + bytes[26]) + "4384951abcdefgh", minSaltLength, maxSaltLength, keySize);
            bbArray[25] = new Aes2Complex("157259,24859,3909301481,1074329" + bytes[25] + bytes[26] + bytes[27], (bytes[25] + bytes[26] + bytes[27]) + "770103205ABCDEF", minSaltLength, maxSaltLength, keySize);
            bbArray[26] = new Aes2Complex("281,368233,103473473,2519977" + bytes[26] + bytes[27] + bytes[28], (bytes[26] + bytes[27] + bytes[28]) + "1319913abcdefgh", minSaltLength, maxSaltLength, keySize);
            bbArray[27] = new Aes2Complex("393137,9743,3830333791,1038187" + bytes[27] + bytes[28] + bytes[29], (bytes[27] + bytes[28] + bytes[29]) + "80470883ABCDEFG", minSaltLength, maxSaltLength, keySize);
            // The last three arguments are the same three fields in every entry, so all 128
            // routines share one salt-length range and one key size.
            bbArray[28] = new Aes2Complex("8609,157483,1355771147,1300237" + bytes[28] + bytes[29] + bytes[30], (bytes[28] + bytes[29] + bytes[30]) + "13760677abcdefg", minSaltLength, maxSaltLength, keySize);
            bbArray[29] = new Aes2Complex("19843,59387,1178416241,77711" + bytes[29] + bytes[30] + bytes[31], (bytes[29] + bytes[30] + bytes[31]) + "13252939ABCDEFG", minSaltLength, maxSaltLength, keySize);
            bbArray[30] = new Aes2Complex("9901,329801,3265359701,1501207" + bytes[30] + bytes[31] + bytes[32], (bytes[30] + bytes[31] + bytes[32]) + "5404943abcdefgh", minSaltLength, maxSaltLength, keySize);
            bbArray[31] = new Aes2Complex("2280413,229,522214577,760129" + bytes[31] + bytes[32] + bytes[33], (bytes[31] + bytes[32] + bytes[33]) + "5939293ABCDEFGH", minSaltLength, maxSaltLength, keySize);
            bbArray[32] = new Aes2Complex("1043177,2707,2823880139,2513047" + bytes[32] + bytes[33] + bytes[34], (bytes[32] + bytes[33] + bytes[34]) + "95271967abcdefg", minSaltLength, maxSaltLength, keySize);
            bbArray[33] = new Aes2Complex("56633,33503,1897375399,507119" + bytes[33] + bytes[34] + bytes[35], (bytes[33] + bytes[34] + bytes[35]) + "94388111ABCDEFG", minSaltLength, maxSaltLength, keySize);
            bbArray[34] = new Aes2Complex("2157151,1879,4053286729,402277" + bytes[34] + bytes[35] + bytes[36], (bytes[34] + bytes[35] + bytes[36]) + "02883513abcdefg", minSaltLength, maxSaltLength, keySize);
            bbArray[35] = new Aes2Complex("1610561,577,929293697,2014357" + bytes[35] + bytes[36] + bytes[37], (bytes[35] + bytes[36] + bytes[37]) + "348093ABCDEFGHI", minSaltLength, maxSaltLength, keySize);
            bbArray[36] = new Aes2Complex("5897,55931,329825107,350423" + bytes[36] + bytes[37] + bytes[38], (bytes[36] + bytes[37] + bytes[38]) + "5331007abcdefgh", minSaltLength, maxSaltLength, keySize);
            bbArray[37] = new Aes2Complex("12517,225697,2825049349,62939" + bytes[37] + bytes[38] + bytes[39], (bytes[37] + bytes[38] + bytes[39]) + "9287923ABCDEFGH", minSaltLength, maxSaltLength, keySize);
            bbArray[38] = new Aes2Complex("1753,945899,1658160947,2450933" + bytes[38] + bytes[39] + bytes[40], (bytes[38] + bytes[39] + bytes[40]) + "57483517abcdefg", minSaltLength, maxSaltLength, keySize);
            bbArray[39] = new Aes2Complex("2291909,199,456089891,2586289" + bytes[39] + bytes[40] + bytes[41], (bytes[39] + bytes[40] + bytes[41]) + "27811041acbdfre", minSaltLength, maxSaltLength, keySize);
            bbArray[40] = new Aes2Complex("5081,315547,1603294307,2660557" + bytes[40] + bytes[41] + bytes[42], (bytes[40] + bytes[41] + bytes[42]) + "90654573ASFDDSF", minSaltLength, maxSaltLength, keySize);
            bbArray[41] = new Aes2Complex("4973,393977,1959247621,1211537" + bytes[41] + bytes[42] + bytes[43], (bytes[41] + bytes[42] + bytes[43]) + "535601RTYYHGJKU", minSaltLength, maxSaltLength, keySize);
            bbArray[42] = new Aes2Complex("360091,10903,3926072173,1809953" + bytes[42] + bytes[43] + bytes[44], (bytes[42] + bytes[43] + bytes[44]) + "47738527uyiuikj", minSaltLength, maxSaltLength, keySize);
            bbArray[43] = new Aes2Complex("20441,179429,3667708189,2654879" + bytes[43] + bytes[44] + bytes[45], (bytes[43] + bytes[44] + bytes[45]) + "69511879qweuyjh", minSaltLength, maxSaltLength, keySize);
            bbArray[44] = new Aes2Complex("20411,69073,1409849003,1518379" + bytes[44] + bytes[45] + bytes[46], (bytes[44] + bytes[45] + bytes[46]) + "02714419AQTRYUJ", minSaltLength, maxSaltLength, keySize);
            bbArray[45] = new Aes2Complex("733,738109,541033897,141803" + bytes[45] + bytes[46] + bytes[47], (bytes[45] + bytes[46] + bytes[47]) + "319067qwrtrtgcQ", minSaltLength, maxSaltLength, keySize);
            bbArray[46] = new Aes2Complex("3019,1216147,3671547793,494093" + bytes[46] + bytes[47] + bytes[48], (bytes[46] + bytes[47] + bytes[48]) + "22637073werRTYh", minSaltLength, maxSaltLength, keySize);
            bbArray[47] = new Aes2Complex("4289,453347,1944405283,2733947" + bytes[47] + bytes[48] + bytes[49], (bytes[47] + bytes[48] + bytes[49]) + "73456307wrretRT", minSaltLength, maxSaltLength, keySize);
            bbArray[48] = new Aes2Complex("421,1496237,629915777,941663" + bytes[48] + bytes[49] + bytes[50], (bytes[48] + bytes[49] + bytes[50]) + "4247167asewrtgf", minSaltLength, maxSaltLength, keySize);
            bbArray[49] = new Aes2Complex("197161,8779,1730876419,217361" + bytes[49] + bytes[50] + bytes[51], (bytes[49] + bytes[50] + bytes[51]) + "7493161ASWEFDsd", minSaltLength, maxSaltLength, keySize);
            bbArray[50] = new Aes2Complex("1110401,3499,3885293099,573977" + bytes[50] + bytes[51] + bytes[52], (bytes[50] + bytes[51] + bytes[52]) + "03750313asdADFE", minSaltLength, maxSaltLength, keySize);
            bbArray[51] = new Aes2Complex("277,2397127,664004179,436091" + bytes[51] + bytes[52] + bytes[53], (bytes[51] + bytes[52] + bytes[53]) + "0380367ASDEERTN", minSaltLength, maxSaltLength, keySize);
            bbArray[52] = new Aes2Complex("1871917,1801,3371322517,1627147" + bytes[52] + bytes[53] + bytes[54], (bytes[52] + bytes[53] + bytes[54]) + "56775483ytuiybn", minSaltLength, maxSaltLength, keySize);
            bbArray[53] = new Aes2Complex("27733,141551,3925633883,829613" + bytes[53] + bytes[54] + bytes[55], (bytes[53] + bytes[54] + bytes[55]) + "8846377AWERFDVC", minSaltLength, maxSaltLength, keySize);
            bbArray[54] = new Aes2Complex("520837,1789,931777393,1074061" + bytes[54] + bytes[55] + bytes[56], (bytes[54] + bytes[55] + bytes[56]) + "7709677DDFgfghD", minSaltLength, maxSaltLength, keySize);
            bbArray[55] = new Aes2Complex("2417,1411937,3412651729,515087" + bytes[55] + bytes[56] + bytes[57], (bytes[55] + bytes[56] + bytes[57]) + "10600879ASDWEsd", minSaltLength, maxSaltLength, keySize);
            bbArray[56] = new Aes2Complex("23857,16477,393091789,1524547" + bytes[56] + bytes[57] + bytes[58], (bytes[56] + bytes[57] + bytes[58]) + "1063355sdderyyf", minSaltLength, maxSaltLength, keySize);
            bbArray[57] = new Aes2Complex("2253179,613,1381198727,854129" + bytes[57] + bytes[58] + bytes[59], (bytes[57] + bytes[58] + bytes[59]) + "03399177asdfert", minSaltLength, maxSaltLength, keySize);
            bbArray[58] = new Aes2Complex("20939,83267,1743527713,1274011" + bytes[58] + bytes[59] + bytes[60], (bytes[58] + bytes[59] + bytes[60]) + "93821827wereett", minSaltLength, maxSaltLength, keySize);
            bbArray[59] = new Aes2Complex("1029337,2239,2304685543,1593071" + bytes[59] + bytes[60] + bytes[61], (bytes[59] + bytes[60] + bytes[61]) + "30955855QWELKJV", minSaltLength, maxSaltLength, keySize);
            bbArray[60] = new Aes2Complex("757,1312603,993640471,1550827" + bytes[60] + bytes[61] + bytes[62], (bytes[60] + bytes[61] + bytes[62]) + "6353351kjkjlkJK", minSaltLength, maxSaltLength, keySize);
            bbArray[61] = new Aes2Complex("4943,89393,441869599,888457" + bytes[61] + bytes[62] + bytes[63], (bytes[61] + bytes[62] + bytes[63]) + "91072201ASWQRPV", minSaltLength, maxSaltLength, keySize);
            // Entry 62 is the first whose window reaches byte 64, the midpoint of the 128 bytes
            // read.
            bbArray[62] = new Aes2Complex("135173,22343,3020170339,1474079" + bytes[62] + bytes[63] + bytes[64], (bytes[62] + bytes[63] + bytes[64]) + "78404923qweERFf", minSaltLength, maxSaltLength, keySize);
            bbArray[63] = new Aes2Complex("1607,1287623,2069210161,2230597" + bytes[63] + bytes[64] + bytes[65], (bytes[63] + bytes[64] + bytes[65]) + "78918241qwQWEDs", minSaltLength, maxSaltLength, keySize);
            bbArray[64] = new Aes2Complex("1061,2037911,2162223571,694901" + bytes[64] + bytes[65] + bytes[66], (bytes[64] + bytes[65] + bytes[66]) + "32210941asdweSD", minSaltLength, maxSaltLength, keySize);
            bbArray[65] = new Aes2Complex("27509,51473,1415970757,1990463" + bytes[65] + bytes[66] + bytes[67], (bytes[65] + bytes[66] + bytes[67]) + "06817167poyikhN", minSaltLength, maxSaltLength, keySize);
            bbArray[66] = new Aes2Complex("9533,451901,4307972233,2252161" + bytes[66] + bytes[67] + bytes[68], (bytes[66] + bytes[67] + bytes[68]) + "9016241QOIEKJDS", minSaltLength, maxSaltLength, keySize);
            bbArray[67] = new Aes2Complex("1856989,2143,3979527427,595303" + bytes[67] + bytes[68] + bytes[69], (bytes[67] + bytes[68] + bytes[69]) + "6783771FFDEEfdf", minSaltLength, maxSaltLength, keySize);
            bbArray[68] = new Aes2Complex("21067,77899,1641098233,258521" + bytes[68] + bytes[69] + bytes[70], (bytes[68] + bytes[69] + bytes[70]) + "39963159!@ereDF", minSaltLength, maxSaltLength, keySize);
            bbArray[69] = new Aes2Complex("399499,647,258475853,1624331" + bytes[69] + bytes[70] + bytes[71], (bytes[69] + bytes[70] + bytes[71]) + "1910693^&*GFSer", minSaltLength, maxSaltLength, keySize);
            bbArray[70] = new Aes2Complex("230387,10169,2342805403,2434583" + bytes[70] + bytes[71] + bytes[72], (bytes[70] + bytes[71] + bytes[72]) + "88335623#!@!WEw", minSaltLength, maxSaltLength, keySize);
            bbArray[71] = new Aes2Complex("65633,61381,4028619173,885793" + bytes[71] + bytes[72] + bytes[73], (bytes[71] + bytes[72] + bytes[73]) + "31805377@!#WEWX", minSaltLength, maxSaltLength, keySize);
            bbArray[72] = new Aes2Complex("391021,4751,1857740771,2497633" + bytes[72] + bytes[73] + bytes[74], (bytes[72] + bytes[73] + bytes[74]) + "236297LKDFDdfdF", minSaltLength, maxSaltLength, keySize);
            bbArray[73] = new Aes2Complex("80909,42433,3433211597,149803" + bytes[73] + bytes[74] + bytes[75], (bytes[73] + bytes[74] + bytes[75]) + "93467907ASDF$%^", minSaltLength, maxSaltLength, keySize);
            bbArray[74] = new Aes2Complex("32261,93787,3025662407,1124561" + bytes[74] + bytes[75] + bytes[76], (bytes[74] + bytes[75] + bytes[76]) + "144027901wer$%^", minSaltLength, maxSaltLength, keySize);
            bbArray[75] = new Aes2Complex("561419,2203,1236806057,2538307" + bytes[75] + bytes[76] + bytes[77], (bytes[75] + bytes[76] + bytes[77]) + "60135399456tr$e", minSaltLength, maxSaltLength, keySize);
            bbArray[76] = new Aes2Complex("1338581,1201,1607635781,342191" + bytes[76] + bytes[77] + bytes[78], (bytes[76] + bytes[77] + bytes[78]) + "1759711WERfdd44", minSaltLength, maxSaltLength, keySize);
            bbArray[77] = new Aes2Complex("941,1234067,1161257047,2171593" + bytes[77] + bytes[78] + bytes[79], (bytes[77] + bytes[78] + bytes[79]) + "15635737werERR6", minSaltLength, maxSaltLength, keySize);
            bbArray[78] = new Aes2Complex("1877177,953,1788949681,1266107" + bytes[78] + bytes[79] + bytes[80], (bytes[78] + bytes[79] + bytes[80]) + "6018819ERTDdsdf", minSaltLength, maxSaltLength, keySize);
            bbArray[79] = new Aes2Complex("4987,82261,410235607,1934657" + bytes[79] + bytes[80] + bytes[81], (bytes[79] + bytes[80] + bytes[81]) + "2353$%^trwASDE#", minSaltLength, maxSaltLength, keySize);
            bbArray[80] = new Aes2Complex("844927,1873,1582548271,1538917" + bytes[80] + bytes[81] + bytes[82], (bytes[80] + bytes[81] + bytes[82]) + "42522653#$%REDF", minSaltLength, maxSaltLength, keySize);
            bbArray[81] = new Aes2Complex("1193,25423,30329639,611879" + bytes[81] + bytes[82] + bytes[83], (bytes[81] + bytes[82] + bytes[83]) + "2774359ASDE#$%T", minSaltLength, maxSaltLength, keySize);
            // Each index's second string starts with a sum of three bytes, so different windows
            // can begin their second argument with the same number. Only the fixed trailing text
            // keeps those entries apart.
            bbArray[82] = new Aes2Complex("153269,25423,3896557787,1435417" + bytes[82] + bytes[83] + bytes[84], (bytes[82] + bytes[83] + bytes[84]) + "377150385ERrD#$", minSaltLength, maxSaltLength, keySize);
            bbArray[83] = new Aes2Complex("337,1083749,365223413,1867039" + bytes[83] + bytes[84] + bytes[85], (bytes[83] + bytes[84] + bytes[85]) + "7463983$%^ytrRE", minSaltLength, maxSaltLength, keySize);
            bbArray[84] = new Aes2Complex("70099,51229,3591101671,2736043" + bytes[84] + bytes[85] + bytes[86], (bytes[84] + bytes[85] + bytes[86]) + "24773987)(*&^6r", minSaltLength, maxSaltLength, keySize);
            bbArray[85] = new Aes2Complex("13999,10337,144707663,2080357" + bytes[85] + bytes[86] + bytes[87], (bytes[85] + bytes[86] + bytes[87]) + "5957901ertFDD$%", minSaltLength, maxSaltLength, keySize);
            bbArray[86] = new Aes2Complex("787,170627,134283449,727409" + bytes[86] + bytes[87] + bytes[88], (bytes[86] + bytes[87] + bytes[88]) + "9468423#$%reDFD", minSaltLength, maxSaltLength, keySize);
            bbArray[87] = new Aes2Complex("248089,5897,1462980833,1748459" + bytes[87] + bytes[88] + bytes[89], (bytes[87] + bytes[88] + bytes[89]) + "3593939wercvbnT", minSaltLength, maxSaltLength, keySize);
            bbArray[88] = new Aes2Complex("94253,21023,1981480819,337427" + bytes[88] + bytes[89] + bytes[90], (bytes[88] + bytes[89] + bytes[90]) + "51770071TRYhfdr", minSaltLength, maxSaltLength, keySize);
            bbArray[89] = new Aes2Complex("10079,318181,3206946299,2199203" + bytes[89] + bytes[90] + bytes[91], (bytes[89] + bytes[90] + bytes[91]) + "94067387ertRESF", minSaltLength, maxSaltLength, keySize);
            bbArray[90] = new Aes2Complex("738581,229,169135049,394271" + bytes[90] + bytes[91] + bytes[92], (bytes[90] + bytes[91] + bytes[92]) + "0149791ERTT#$%F", minSaltLength, maxSaltLength, keySize);
            bbArray[91] = new Aes2Complex("6397,268049,1714709453,1020631" + bytes[91] + bytes[92] + bytes[93], (bytes[91] + bytes[92] + bytes[93]) + "5065271DFREer34", minSaltLength, maxSaltLength, keySize);
            bbArray[92] = new Aes2Complex("625589,6271,3923068619,997637" + bytes[92] + bytes[93] + bytes[94], (bytes[92] + bytes[93] + bytes[94]) + "451548553ERFDer", minSaltLength, maxSaltLength, keySize);
            bbArray[93] = new Aes2Complex("226433,17209,3896685497,2699" + bytes[93] + bytes[94] + bytes[95], (bytes[93] + bytes[94] + bytes[95]) + "19977891ERTertf", minSaltLength, maxSaltLength, keySize);
            bbArray[94] = new Aes2Complex("97651,12697,1239874747,394813" + bytes[94] + bytes[95] + bytes[96], (bytes[94] + bytes[95] + bytes[96]) + "5325677$%^trEDG", minSaltLength, maxSaltLength, keySize);
            bbArray[95] = new Aes2Complex("173291,1721,298233811,816857" + bytes[95] + bytes[96] + bytes[97], (bytes[95] + bytes[96] + bytes[97]) + "99233erTFSwE#$@", minSaltLength, maxSaltLength, keySize);
            bbArray[96] = new Aes2Complex("144311,25603,3694794533,1716389" + bytes[96] + bytes[97] + bytes[98], (bytes[96] + bytes[97] + bytes[98]) + "48751199$%^&trG", minSaltLength, maxSaltLength, keySize);
            bbArray[97] = new Aes2Complex("23,2736533,62940259,1617433" + bytes[97] + bytes[98] + bytes[99], (bytes[97] + bytes[98] + bytes[99]) + "4349789erttg$%R", minSaltLength, maxSaltLength, keySize);
            bbArray[98] = new Aes2Complex("2711,1468163,3980189893,781301" + bytes[98] + bytes[99] + bytes[100], (bytes[98] + bytes[99] + bytes[100]) + "186887081ERTfd$", minSaltLength, maxSaltLength, keySize);
            bbArray[99] = new Aes2Complex("1289,93337,120311393,1877891" + bytes[99] + bytes[100] + bytes[101], (bytes[99] + bytes[100] + bytes[101]) + "4705195&^hfRTfd", minSaltLength, maxSaltLength, keySize);
            // The window sum comes first in the second argument, so its digit count varies. For
            // example, bytes 0, 0 and 9 give "9", while 255, 255 and 255 give "765". The trailing
            // text then starts at a different offset from entry to entry.
            bbArray[100] = new Aes2Complex("105653,36083,3812277199,100646" + bytes[100] + bytes[101] + bytes[102], (bytes[100] + bytes[101] + bytes[102]) + "00927363hgjuTYT", minSaltLength, maxSaltLength, keySize);
            bbArray[101] = new Aes2Complex("2087,427883,892991821,896299" + bytes[101] + bytes[102] + bytes[103], (bytes[101] + bytes[102] + bytes[103]) + "61099345#$eerFD", minSaltLength, maxSaltLength, keySize);
            bbArray[102] = new Aes2Complex("23753,77719,1846059407,1249411" + bytes[102] + bytes[103] + bytes[104], (bytes[102] + bytes[103] + bytes[104]) + "12095491@#$REfd", minSaltLength, maxSaltLength, keySize);
            bbArray[103] = new Aes2Complex("686971,4111,2824137781,1388669" + bytes[103] + bytes[104] + bytes[105], (bytes[103] + bytes[104] + bytes[105]) + "4929949%^&*UTGD", minSaltLength, maxSaltLength, keySize);
            bbArray[104] = new Aes2Complex("239431,6173,1478007563,632503" + bytes[104] + bytes[105] + bytes[106], (bytes[104] + bytes[105] + bytes[106]) + "37747027ret$$3W", minSaltLength, maxSaltLength, keySize);
            bbArray[105] = new Aes2Complex("818687,2903,2376648361,2690293" + bytes[105] + bytes[106] + bytes[107], (bytes[105] + bytes[106] + bytes[107]) + "104929673ERR$%$", minSaltLength, maxSaltLength, keySize);
            bbArray[106] = new Aes2Complex("11,233917,2573087,1005679" + bytes[106] + bytes[107] + bytes[108], (bytes[106] + bytes[107] + bytes[108]) + "153039ERERre^ty", minSaltLength, maxSaltLength, keySize);
            bbArray[107] = new Aes2Complex("36931,114329,4222284299,132316" + bytes[107] + bytes[108] + bytes[109], (bytes[107] + bytes[108] + bytes[109]) + "274608609we43#4", minSaltLength, maxSaltLength, keySize);
            bbArray[108] = new Aes2Complex("40361,14071,567919631,843173" + bytes[108] + bytes[109] + bytes[110], (bytes[108] + bytes[109] + bytes[110]) + "465831734EWer34", minSaltLength, maxSaltLength, keySize);
            bbArray[109] = new Aes2Complex("5413,358441,1940241133,47419" + bytes[109] + bytes[110] + bytes[111], (bytes[109] + bytes[110] + bytes[111]) + "30817659$%^trfD", minSaltLength, maxSaltLength, keySize);
            bbArray[110] = new Aes2Complex("492617,5443,2681314331,489869" + bytes[110] + bytes[111] + bytes[112], (bytes[110] + bytes[111] + bytes[112]) + "73673053wereFtt", minSaltLength, maxSaltLength, keySize);
            bbArray[111] = new Aes2Complex("908861,2503,2274879083,683699" + bytes[111] + bytes[112] + bytes[113], (bytes[111] + bytes[112] + bytes[113]) + "9671585967YU675", minSaltLength, maxSaltLength, keySize);
            bbArray[112] = new Aes2Complex("5381,199819,1075226039,21319" + bytes[112] + bytes[113] + bytes[114], (bytes[112] + bytes[113] + bytes[114]) + "34207419^&*uygf", minSaltLength, maxSaltLength, keySize);
            bbArray[113] = new Aes2Complex("1798963,163,293230969,142169" + bytes[113] + bytes[114] + bytes[115], (bytes[113] + bytes[114] + bytes[115]) + "1980871ryGFr#re", minSaltLength, maxSaltLength, keySize);
            bbArray[114] = new Aes2Complex("1419251,983,1395123733,2098423" + bytes[114] + bytes[115] + bytes[116], (bytes[114] + bytes[115] + bytes[116]) + "9619987e546ythf", minSaltLength, maxSaltLength, keySize);
            bbArray[115] = new Aes2Complex("28297,2411,68224067,1672753" + bytes[115] + bytes[116] + bytes[117], (bytes[115] + bytes[116] + bytes[117]) + "78630176788&^6Y", minSaltLength, maxSaltLength, keySize);
            bbArray[116] = new Aes2Complex("9817,226741,2225916397,1972079" + bytes[116] + bytes[117] + bytes[118], (bytes[116] + bytes[117] + bytes[118]) + "47487799#$%refe", minSaltLength, maxSaltLength, keySize);
            bbArray[117] = new Aes2Complex("13003,109609,1425245827,116964" + bytes[117] + bytes[118] + bytes[119], (bytes[117] + bytes[118] + bytes[119]) + "6812391qwerfsaD", minSaltLength, maxSaltLength, keySize);
            bbArray[118] = new Aes2Complex("115061,32803,3774345983,138866" + bytes[118] + bytes[119] + bytes[120], (bytes[118] + bytes[119] + bytes[120]) + "2537549e454REre", minSaltLength, maxSaltLength, keySize);
            bbArray[119] = new Aes2Complex("833299,3943,3285697957,1484281" + bytes[119] + bytes[120] + bytes[121], (bytes[119] + bytes[120] + bytes[121]) + "537384514556TRf", minSaltLength, maxSaltLength, keySize);
            bbArray[120] = new Aes2Complex("91411,33343,3047916973,1386263" + bytes[120] + bytes[121] + bytes[122], (bytes[120] + bytes[121] + bytes[122]) + "686557TTRFeBVNy", minSaltLength, maxSaltLength, keySize);
            bbArray[121] = new Aes2Complex("146669,15131,2219248639,340819" + bytes[121] + bytes[122] + bytes[123], (bytes[121] + bytes[122] + bytes[123]) + "3805233967&^%$Y", minSaltLength, maxSaltLength, keySize);
            bbArray[122] = new Aes2Complex("859,2492279,2140867661,2280547" + bytes[122] + bytes[123] + bytes[124], (bytes[122] + bytes[123] + bytes[124]) + "43457557678UYGR", minSaltLength, maxSaltLength, keySize);
            bbArray[123] = new Aes2Complex("76493,41017,3137513381,2024551" + bytes[123] + bytes[124] + bytes[125], (bytes[123] + bytes[124] + bytes[125]) + "9888025545$#%^Y", minSaltLength, maxSaltLength, keySize);
            // Entry 124 reads bytes 124, 125 and 126. Like every entry from 0 to 125, its window
            // lies inside indexes 0 to 127 with no wrap.
            bbArray[124] = new Aes2Complex("11,2017,22187,1172021" + bytes[124] + bytes[125] + bytes[126], (bytes[124] + bytes[125] + bytes[126]) + "3815ty^$%$ReRGt", minSaltLength, maxSaltLength, keySize);
            // Entry 125 is the last one whose window stays in order. It reads byte 127, the
            // highest index Init touches, which is why GetData must supply at least 128
            // characters.
            bbArray[125] = new Aes2Complex("19,678541,12892279,1218433" + bytes[125] + bytes[126] + bytes[127], (bytes[125] + bytes[126] + bytes[127]) + "367377gthyjO*9i", minSaltLength, maxSaltLength, keySize);
            // Here the window wraps: entry 126 reads bytes 126, 127 and then 0. With bytes 10, 20
            // and 30 at those indexes, the first argument gains "102030" and the second starts
            // with "60".
            bbArray[126] = new Aes2Complex("383,1217651,466360333,2113873" + bytes[126] + bytes[127] + bytes[0], (bytes[126] + bytes[127] + bytes[0]) + "27919287cbnmju^", minSaltLength, maxSaltLength, keySize);
            // This is the last wrapped entry, reading bytes 127, 0 and 1. Together with entries 0
            // and 126, it is one of the three entries that byte 0 feeds. It also completes all 128
            // slots, so no index from 0 to 127 is left null after Init returns.
            bbArray[127] = new Aes2Complex("364349,1237,450699713,1185677" + bytes[127] + bytes[0] + bytes[1], (bytes[127] + bytes[0] + bytes[1]) + "5909693rt56TRtr", minSaltLength, maxSaltLength, keySize);

        }
    }
}
