/*
 * Derives a fixed-length password from a name string and the profile's character data.
 * generatePassword turns the type and cycle into an output length and a starting offset.
 * encodeData picks that many characters from the lowercased name by striding through it, and
 * scrambleData maps each picked character to a character of the profile data through a
 * per-position lookup table. The index a table reads is a slot number plus an offset built from
 * the caller's offset, one decimal digit of the profile checksum and the shared lenOffset, and
 * getChar folds it back into the data's length. generatePassword must set lenOffset before the
 * translate methods run, and scrambleData resets and then refills the three character-class flags.
 * With force on, scrambleData retries positions from the fourth onward with a growing offset until
 * the output holds an uppercase letter, a lowercase letter and a number character.
 */
using System;

namespace net.welvevel.WebPassProCore
{
    /// <summary>
    /// Keeps one profile, the option flags and lenOffset between calls. Every generatePassword call
    /// rewrites lenOffset, and every scrambleData call rewrites the three class flags, so these
    /// fields always describe the most recent call rather than a fixed configuration.
    /// </summary>
    public class WebPassPro3PasswordGenerator
    {
        /// <summary>
        /// Name length minus 3, set at the start of generatePassword and added to the offset in
        /// every translate method. A 7-character name gives 4, so every slot is read four places
        /// further on; a 2-character name gives -1, which lowers every slot index by one.
        /// </summary>
        private int lenOffset;

        /// <summary>
        /// Character-class flags. scrambleData sets all three to false when it starts and then
        /// marks them as it appends characters, so values stored through the setters never reach
        /// that method. Without force they stay false afterward; after a forced run each one tells
        /// whether the result holds an uppercase letter, a lowercase letter or a Char.IsNumber
        /// character.
        /// </summary>
        private bool uppercase = false;
        private bool lowercase = false;
        private bool number = false;
        /// <summary>
        /// When true, scrambleData retries positions from the fourth onward until all three classes
        /// appear. Unlike the other three flags, scrambleData only reads this one and never resets
        /// it, so it stays in effect for every later call until changed.
        /// </summary>
        private bool force = false;

        /// <summary>
        /// Source of both the character data that getChar indexes and the checksum whose digits
        /// shift each translate method's offset. Every output character reads it, so it must be set
        /// before generatePassword runs.
        /// </summary>
        private DataStore.Profile p;

        /// <summary>
        /// Only stores the profile; the flags start false and lenOffset stays 0 until
        /// generatePassword sets it. No null check is made here, so a missing profile only fails
        /// once getChar or a translate method reads it.
        /// </summary>
        public WebPassPro3PasswordGenerator(DataStore.Profile P)
        {
            p = P;
        }
        /// <summary>
        /// The setters and getters below are plain field access. Of the values set here, only the
        /// one from SetForce survives into scrambleData, because that method clears the other three
        /// first.
        /// </summary>
        public void SetUpperCase(bool val)
        {
            uppercase = val;
        }
        public void SetLowerCase(bool val)
        {
            lowercase = val;
        }
        public void SetNumber(bool val)
        {
            number = val;
        }
        public void SetForce(bool val)
        {
            force = val;
        }

        /// <summary>
        /// Swapping the profile changes both the data and the checksum seen by the next
        /// generatePassword call, so one instance can serve several profiles in turn.
        /// </summary>
        public void SetProfile(DataStore.Profile P)
        {
            this.p = P;
        }
        /// <summary>
        /// GetUpperCase, GetLowerCase and GetNumber read back what the last scrambleData call
        /// recorded, which need not be what the setters stored.
        /// </summary>
        public bool GetUpperCase()
        {
            return uppercase;
        }
        public bool GetLowerCase()
        {
            return lowercase;
        }
        public bool GetNumber()
        {
            return number;
        }
        public bool GetForce()
        {
            return force;
        }
        public DataStore.Profile GetProfile()
        {
            return p;
        }

        /// <summary>
        /// Reads one character of the profile data and folds an index at or past the end back into
        /// range. With a 100-character data string, pos 130 gives index 30 and pos 250 gives index
        /// 50. An index below the length, including a negative one, is passed on unchanged. An
        /// empty data string turns the modulo into a division by zero.
        /// </summary>
        private char getChar(int pos)
        {
            int a = this.p.GetData().Length;
            if (pos >= a)
            {
                pos = pos % a;
            }

            return p.GetData()[pos];
        }
        /// <summary>
        /// Builds len characters by striding through the lowercased name in steps of a third of its
        /// length, restarting one place further along each time the stride runs past the end. For
        /// "example" (7 characters, step 2) and len 7 the indices are 0, 2, 4, 6, then 1, 3, 5,
        /// which gives "eapexml". Characters repeat once len exceeds what the strides cover.
        /// </summary>
        private char[] encodeData(int len, string name)
        {
            // Lowercasing here means the translate tables need entries only for lowercase letters;
            // an uppercase letter in the name maps the same way as its lowercase form.
            char[] data = name.ToLower().ToCharArray();

            // The output is exactly len characters whatever the name length, because the loop
            // below fills every slot.
            char[] returnData = new char[len];

            int num = 0;
            
            
            // Step size. For names shorter than 3 characters it is 0, so i never moves and every
            // slot gets the first character. An empty name has no data[0], so the first read
            // throws.
            int rev = data.Length / 3;
            int i = 0;

            int i2 = 0;
            num = 0;
            for (; num < len; num++)
            {
                // For any non-empty name, i is a valid index here, because the wrap logic below
                // always brings it back under data.Length before the next read.
                returnData[num] = data[i];
                i += rev;
                // After i passes the end, i2 counts the passes begun so far and becomes the next
                // start. The second pass therefore begins at index 1, the third at index 2, and so
                // on.
                if (i >= data.Length)
                {
                    i2++;
                    i = i2;
                    // i2 is never reset, so once it reaches the name length every later wrap
                    // starts again at index 0.
                    if (i >= data.Length)
                        i = 0;
                }
            }

            return returnData;
        }
        /// <summary>
        /// Turns the first num encoded characters into password characters. Position i uses its own
        /// translate method and the running offset off. Positions 0 to 7 use translateOne to
        /// translateEight, and positions 8 to 15 reuse those same eight with fixed extra offsets.
        /// fin must hold at least num characters. The characters are joined in position order, one
        /// per input character.
        /// </summary>
        public string scrambleData(int num, int off, char[] fin)
        {
            string returnData = "";
            string temp = "";
            // Resets the class flags so they describe only this result. The forced branch below
            // relies on starting with all three false.
            uppercase = false;
            lowercase = false;
            number = false;
            for (int i = 0; i < num; i++)
            {
                // Only positions 0 to 15 have a case; for a higher i, temp would keep the previous
                // position's character. generatePassword asks for at most 12 positions.
                switch (i)
                {
                    case 0: temp = "" + this.translateOne(fin[i],off); break;
                    case 1: temp = "" + this.translateTwo(fin[i],off); break;
                    case 2: temp = "" + this.translateThree(fin[i],off); break;
                    case 3: temp = "" + this.translateFour(fin[i], off); break;
                    case 4: temp = "" + this.translateFive(fin[i], off); break;
                    case 5: temp = "" + this.translateSix(fin[i], off); break;
                    case 6: temp = "" + this.translateSeven(fin[i], off); break;
                    case 7: temp = "" + this.translateEight(fin[i], off); break;
                    case 8: temp = "" + this.translateNine(fin[i], off); break;
                    case 9: temp = "" + this.translateTen(fin[i], off); break;
                    case 10: temp = "" + this.translateEleven(fin[i], off); break;
                    case 11: temp = "" + this.translateTwelve(fin[i], off); break;
                    case 12: temp = "" + this.translateThirteen(fin[i], off); break;
                    case 13: temp = "" + this.translateFourteen(fin[i], off); break;
                    case 14: temp = "" + this.translateFifteen(fin[i], off); break;
                    case 15: temp = "" + this.translateSixteen(fin[i], off); break;
                }

                // Forced mode. Positions 0 to 2 are always accepted and only classified. From
                // position 3 on, while a class is still missing, the translated character must
                // belong to the first missing class, checked in the order uppercase, lowercase,
                // number.
                if (this.force)
                {
                    // Because positions 0 to 2 skip forcing, a six-character password has only
                    // positions 3, 4 and 5 in which to pick up the classes still missing.
                    if (i >2)
                    {
                        // While any class is missing, the character is checked against the first
                        // missing one. Once all three are present this test fails, and the
                        // character falls through to the plain classification below.
                        if (!uppercase || !lowercase || !number)
                        {
                            if (!uppercase)
                            {
                                // Char.IsUpper(string, int) tests the single character in temp;
                                // symbols, spaces and digits all fail this test and trigger a
                                // retry.
                                if (!Char.IsUpper(temp, 0))
                                {
                                    // Retry. i-- cancels the loop's i++, so the same position is
                                    // translated again, and off++ moves its slot one place on. The
                                    // raised off is kept for every later position too, so one
                                    // retry shifts the rest of the password. For example, if
                                    // position 3 gives 'k' while uppercase is missing, it is
                                    // redone with off + 1; if that gives 'R', 'R' is kept and
                                    // positions 4 onward also use off + 1.
                                    i--;
                                    off++;
                                    continue;
                                }
                                else
                                {
                                    // Accepting a wanted character marks only that one class; the
                                    // next position then looks for the next missing class in
                                    // order.
                                    uppercase = true;
                                    returnData = returnData + temp;
                                    continue;
                                }
                            }
                            else if (!lowercase)
                            {
                                if (!Char.IsLower(temp, 0))
                                {
                                    // Same retry as for uppercase: the position is redone with off
                                    // one higher, and the increase carries on to every later
                                    // position.
                                    i--;
                                    off++;
                                    
                                    continue;
                                }
                                else
                                {
                                    lowercase = true;
                                    returnData = returnData + temp;
                                    continue;
                                }
                            }
                            else if (!number)
                            {
                                // Char.IsNumber accepts any Unicode number character, not only '0'
                                // to '9', so such a character in the profile data also satisfies
                                // this step.
                                if (!Char.IsNumber(temp, 0))
                                {
                                    i--;
                                    off++;
                                    continue;
                                }
                                else
                                {
                                    number = true;
                                    returnData = returnData + temp;
                                    continue;
                                }
                            }
                            else
                            {
                                returnData = returnData + temp;
                                continue;
                            }
                        }                        
                    }
                    // Reached for positions 0 to 2, and for later positions once all three classes
                    // are present. Recording the class here lets forcing from position 3 look only
                    // for what the first three lacked. A symbol or space sets no flag. For
                    // example, if the first three characters are 'a', '7', 'b', lowercase and
                    // number are set, and position 3 is retried until it is uppercase.
                    if (Char.IsUpper(temp, 0))
                        uppercase = true;
                    else if (Char.IsLower(temp, 0))
                        lowercase = true;
                    else if (Char.IsNumber(temp, 0))
                        number = true;
                    returnData = returnData + temp;
                }
                else
                {
                    // Without force no flag is set, so all three stay false after the reset above.
                    returnData = returnData + temp;
                }
            }

            // The length always equals num, since each position appends exactly one character and
            // retries add none.
            return returnData;
        }
        /// <summary>
        /// Entry point. type 1 to 12 picks the output length: 6 for types 1 to 3, 7 for type 4, 8
        /// for types 5 to 7, 9 for types 8 and 9, then 10, 11 and 12. The starting offset is type +
        /// cycle, and any other type returns an empty string. Changing cycle with the same name and
        /// type shifts every slot, so it yields a different password. For example, type 4 with
        /// cycle 2 encodes 7 characters and scrambles them starting at offset 6.
        /// </summary>
        public string generatePassword(string name, int type, int cycle)
        {
            // This must come before scrambleData, since every translate method adds lenOffset. It
            // is set even when type is out of range.
            this.lenOffset = name.Length - 3;
            switch (type)
            {
                case 1:
                    // fin is declared in this case but also used by the later cases, because all
                    // cases share the switch block's scope.
                    char[] data = this.encodeData(6, name);
                    string fin;
                    return this.scrambleData(6,1 + cycle, data);
                case 2:
                    
                    data = this.encodeData(6, name);

                    fin = this.scrambleData(6, 2 + cycle, data);
                    return fin;
                case 3:
                    data = this.encodeData(6, name);


                    fin = this.scrambleData(6, 3 + cycle, data);
                    return fin;
                case 4:
                    data = this.encodeData(7, name);


                    fin = this.scrambleData(7, 4 + cycle, data);
                    return fin;
                // Types 5 to 7 produce the same 8 encoded characters and differ only in the
                // starting offset passed to scrambleData.
                case 5:
                    data = this.encodeData(8, name);


                    fin = this.scrambleData(8, 5 + cycle, data);
                    return fin;
                case 6:
                    data = this.encodeData(8, name);


                    fin = this.scrambleData(8, 6 + cycle, data);
                    return fin;
                case 7:
                    data = this.encodeData(8, name);


                    fin = this.scrambleData(8, 7 + cycle, data);
                    return fin;
                case 8:
                    data = this.encodeData(9, name);


                    fin = this.scrambleData(9, 8 + cycle, data);
                    return fin;
                case 9:
                    data = this.encodeData(9, name);


                    fin = this.scrambleData(9, 9 + cycle, data);
                    return fin;
                case 10:
                    data = this.encodeData(10, name);


                    fin = this.scrambleData(10, 10 + cycle, data);
                    return fin;
                case 11:
                    data = this.encodeData(11, name);


                    fin = this.scrambleData(11, 11 + cycle, data);
                    return fin;
                case 12:
                    data = this.encodeData(12, name);


                    fin = this.scrambleData(12, 12 + cycle, data);
                    return fin;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Maps a character to the profile data for position 0, and for position 8 via
        /// translateNine. The final offset is the caller's offset plus the ones digit of the
        /// checksum plus lenOffset, and each listed character then reads getChar(slot + offset).
        /// Worked case: checksum 123456, name "example" (lenOffset 4), type 1, cycle 0 gives offset
        /// 1 + 6 + 4 = 11, so 'e' (slot 0) reads data index 11.
        /// </summary>
        private char translateOne(char c, int offset)
        {
            
            // Ones digit of the checksum; 123456 adds 6.
            offset += this.p.GetCheckSum() % 10;
            // Because the name length is folded in here, the same encoded character at the same
            // position reads different slots for names of different lengths.
            offset += this.lenOffset;
            
            
            // Default for characters absent from the table, such as '#', an apostrophe or any
            // non-ASCII letter; the switch overwrites it for every listed character.
            char returnC = this.getChar(24 + offset);
            
            switch (c)
            {
                case '0': returnC = this.getChar(2 + offset); break;
                case '1': returnC = this.getChar(5 + offset); break;
                // Several characters share a slot in this table. '2' and 'e' both read 0 + offset,
                // and '3', 'g', '|', ')' and '"' all read 13 + offset, so they produce the same
                // output at this position.
                case '2': returnC = this.getChar(0 + offset); break;
                case '3': returnC = this.getChar(13 + offset); break;
                case '4': returnC = this.getChar(8 + offset); break;
                case '5': returnC = this.getChar(21 + offset); break;
                case '6': returnC = this.getChar(44 + offset); break;
                case '7': returnC = this.getChar(46 + offset); break;
                case '8': returnC = this.getChar(27 + offset); break;
                case '9': returnC = this.getChar(21 + offset); break;
                case 'a': returnC = this.getChar(9 + offset); break;
                case 'b': returnC = this.getChar(33 + offset); break;
                case 'c': returnC = this.getChar(24 + offset); break;
                case 'd': returnC = this.getChar(11 + offset); break;
                case 'e': returnC = this.getChar(0 + offset); break;
                case 'f': returnC = this.getChar(1 + offset); break;
                case 'g': returnC = this.getChar(13 + offset); break;
                case 'h': returnC = this.getChar(26 + offset); break;
                case 'i': returnC = this.getChar(41 + offset); break;
                case 'j': returnC = this.getChar(12 + offset); break;
                case 'k': returnC = this.getChar(4 + offset); break;
                case 'l': returnC = this.getChar(38 + offset); break;
                case 'm': returnC = this.getChar(7 + offset); break;
                case 'n': returnC = this.getChar(5 + offset); break;
                case 'o': returnC = this.getChar(30 + offset); break;
                case 'p': returnC = this.getChar(20 + offset); break;
                case 'q': returnC = this.getChar(29 + offset); break;
                case 'r': returnC = this.getChar(15 + offset); break;
                case 's': returnC = this.getChar(50 + offset); break;
                case 't': returnC = this.getChar(48 + offset); break;
                case 'u': returnC = this.getChar(25 + offset); break;
                case 'v': returnC = this.getChar(42 + offset); break;
                case 'w': returnC = this.getChar(9 + offset); break;
                case 'x': returnC = this.getChar(10 + offset); break;
                case 'y': returnC = this.getChar(14 + offset); break;
                case 'z': returnC = this.getChar(23 + offset); break;
                case ' ': returnC = this.getChar(32 + offset); break;
                case '_': returnC = this.getChar(45 + offset); break;
                case '@': returnC = this.getChar(11 + offset); break;
                case '.': returnC = this.getChar(27 + offset); break;
                case ',': returnC = this.getChar(14 + offset); break;
                case '/': returnC = this.getChar(18 + offset); break;
                case '=': returnC = this.getChar(40 + offset); break;
                case '|': returnC = this.getChar(13 + offset); break;
                case '\\': returnC = this.getChar(7 + offset); break;
                case '!': returnC = this.getChar(22 + offset); break;
                case ':': returnC = this.getChar(38 + offset); break;
                case '`': returnC = this.getChar(12 + offset); break;
                case '~': returnC = this.getChar(51 + offset); break;
                // Slots such as 96 and 101 exceed short data strings and are reached only through
                // getChar's wrap-around.
                case '$': returnC = this.getChar(96 + offset); break;
                case '%': returnC = this.getChar(101 + offset); break;
                case '^': returnC = this.getChar(87 + offset); break;
                case '&': returnC = this.getChar(77 + offset); break;
                case '*': returnC = this.getChar(1 + offset); break;
                case '(': returnC = this.getChar(3 + offset); break;
                case ')': returnC = this.getChar(13 + offset); break;
                case '-': returnC = this.getChar(17 + offset); break;
                case '+': returnC = this.getChar(21 + offset); break;
                case '{': returnC = this.getChar(33 + offset); break;
                case '}': returnC = this.getChar(57 + offset); break;
                case '[': returnC = this.getChar(41 + offset); break;
                case ']': returnC = this.getChar(63 + offset); break;
                case ';': returnC = this.getChar(93 + offset); break;
                case '\"': returnC = this.getChar(13 + offset); break;
                case '?': returnC = this.getChar(25 + offset); break;
                case '<': returnC = this.getChar(29 + offset); break;
                case '>': returnC = this.getChar(35 + offset); break;
            }

            return returnC;
        }
        /// <summary>
        /// Position 1, and position 9 via translateTen. It follows translateOne's scheme with its
        /// own slot table, but the offset takes the tens digit of the checksum. With 123456 that is
        /// 5, since 123456 % 100 = 56 and 56 / 10 = 5.
        /// </summary>
        private char translateTwo(char c, int offset)
        {
            // The modulo keeps the last two digits and the division drops the ones digit, leaving
            // a value from 0 to 9 for a non-negative checksum.
            offset += this.p.GetCheckSum() % 100 / 10;
            offset += this.lenOffset;
            
            
            // Characters missing from the table, for example '#', read slot 38.
            char returnC = this.getChar(38 + offset);
            
            switch (c)
            {
                case '0': returnC = this.getChar(55 + offset); break;
                case '1': returnC = this.getChar(99 + offset); break;
                case '2': returnC = this.getChar(80 + offset); break;
                case '3': returnC = this.getChar(72 + offset); break;
                case '4': returnC = this.getChar(63 + offset); break;
                case '5': returnC = this.getChar(57 + offset); break;
                case '6': returnC = this.getChar(61 + offset); break;
                case '7': returnC = this.getChar(79 + offset); break;
                case '8': returnC = this.getChar(100 + offset); break;
                case '9': returnC = this.getChar(95 + offset); break;
                case 'a': returnC = this.getChar(74 + offset); break;
                case 'b': returnC = this.getChar(66 + offset); break;
                case 'c': returnC = this.getChar(54 + offset); break;
                case 'd': returnC = this.getChar(51 + offset); break;
                case 'e': returnC = this.getChar(72 + offset); break;
                case 'f': returnC = this.getChar(89 + offset); break;
                case 'g': returnC = this.getChar(94 + offset); break;
                case 'h': returnC = this.getChar(61 + offset); break;
                case 'i': returnC = this.getChar(55 + offset); break;
                case 'j': returnC = this.getChar(47 + offset); break;
                case 'k': returnC = this.getChar(84 + offset); break;
                case 'l': returnC = this.getChar(68 + offset); break;
                case 'm': returnC = this.getChar(70 + offset); break;
                case 'n': returnC = this.getChar(85 + offset); break;
                case 'o': returnC = this.getChar(97 + offset); break;
                case 'p': returnC = this.getChar(91 + offset); break;
                case 'q': returnC = this.getChar(36 + offset); break;
                case 'r': returnC = this.getChar(22 + offset); break;
                case 's': returnC = this.getChar(66 + offset); break;
                case 't': returnC = this.getChar(51 + offset); break;
                case 'u': returnC = this.getChar(69 + offset); break;
                case 'v': returnC = this.getChar(77 + offset); break;
                case 'w': returnC = this.getChar(88 + offset); break;
                case 'x': returnC = this.getChar(92 + offset); break;
                case 'y': returnC = this.getChar(50 + offset); break;
                case 'z': returnC = this.getChar(63 + offset); break;
                case ' ': returnC = this.getChar(76 + offset); break;
                case '_': returnC = this.getChar(80 + offset); break;
                case '@': returnC = this.getChar(96 + offset); break;
                case '.': returnC = this.getChar(59 + offset); break;
                case ',': returnC = this.getChar(61 + offset); break;
                case '/': returnC = this.getChar(65 + offset); break;
                case '=': returnC = this.getChar(72 + offset); break;
                case '|': returnC = this.getChar(84 + offset); break;
                case '\\': returnC = this.getChar(93 + offset); break;
                case '!': returnC = this.getChar(12 + offset); break;
                case ':': returnC = this.getChar(42 + offset); break;
                case '`': returnC = this.getChar(37 + offset); break;
                case '~': returnC = this.getChar(41 + offset); break;
                case '$': returnC = this.getChar(55 + offset); break;
                case '%': returnC = this.getChar(63 + offset); break;
                case '^': returnC = this.getChar(84 + offset); break;
                case '&': returnC = this.getChar(79 + offset); break;
                case '*': returnC = this.getChar(16 + offset); break;
                case '(': returnC = this.getChar(30 + offset); break;
                case ')': returnC = this.getChar(40 + offset); break;
                case '-': returnC = this.getChar(11 + offset); break;
                case '+': returnC = this.getChar(1 + offset); break;
                case '{': returnC = this.getChar(0 + offset); break;
                case '}': returnC = this.getChar(46 + offset); break;
                case '[': returnC = this.getChar(59 + offset); break;
                case ']': returnC = this.getChar(66 + offset); break;
                case ';': returnC = this.getChar(77 + offset); break;
                case '\"': returnC = this.getChar(103 + offset); break;
                case '?': returnC = this.getChar(23 + offset); break;
                case '<': returnC = this.getChar(35 + offset); break;
                case '>': returnC = this.getChar(25 + offset); break;
            }

            return (char)returnC;
        }
        /// <summary>
        /// Position 2, and position 10 via translateEleven. It adds the hundreds digit, which is
        /// 123456 % 1000 / 100 = 4 in the running example. Its default slot is 127 and several
        /// slots go past 100, so with shorter data most reads here wrap.
        /// </summary>
        private char translateThree(char c, int offset)
        {
            offset += this.p.GetCheckSum() % 1000 / 100;
            offset += this.lenOffset;
            
            char returnC = this.getChar(127 + offset);
            
            switch (c)
            {
                case '0': returnC = this.getChar(23 + offset); break;
                case '1': returnC = this.getChar(55 + offset); break;
                // Literals such as 01 and 00 are ordinary decimal ints in C#, so this reads slot
                // 1.
                case '2': returnC = this.getChar(01 + offset); break;
                case '3': returnC = this.getChar(28 + offset); break;
                case '4': returnC = this.getChar(36 + offset); break;
                case '5': returnC = this.getChar(49 + offset); break;
                case '6': returnC = this.getChar(53 + offset); break;
                case '7': returnC = this.getChar(64 + offset); break;
                case '8': returnC = this.getChar(103 + offset); break;
                case '9': returnC = this.getChar(111 + offset); break;
                case 'a': returnC = this.getChar(103 + offset); break;
                case 'b': returnC = this.getChar(124 + offset); break;
                case 'c': returnC = this.getChar(37 + offset); break;
                case 'd': returnC = this.getChar(63 + offset); break;
                case 'e': returnC = this.getChar(76 + offset); break;
                case 'f': returnC = this.getChar(84 + offset); break;
                case 'g': returnC = this.getChar(57 + offset); break;
                case 'h': returnC = this.getChar(79 + offset); break;
                case 'i': returnC = this.getChar(90 + offset); break;
                case 'j': returnC = this.getChar(36 + offset); break;
                case 'k': returnC = this.getChar(14 + offset); break;
                case 'l': returnC = this.getChar(28 + offset); break;
                case 'm': returnC = this.getChar(12 + offset); break;
                case 'n': returnC = this.getChar(10 + offset); break;
                case 'o': returnC = this.getChar(63 + offset); break;
                case 'p': returnC = this.getChar(00 + offset); break;
                case 'q': returnC = this.getChar(114 + offset); break;
                case 'r': returnC = this.getChar(122 + offset); break;
                case 's': returnC = this.getChar(105 + offset); break;
                case 't': returnC = this.getChar(99 + offset); break;
                case 'u': returnC = this.getChar(100 + offset); break;
                case 'v': returnC = this.getChar(18 + offset); break;
                case 'w': returnC = this.getChar(24 + offset); break;
                case 'x': returnC = this.getChar(33 + offset); break;
                case 'y': returnC = this.getChar(38 + offset); break;
                case 'z': returnC = this.getChar(44 + offset); break;
                case ' ': returnC = this.getChar(51 + offset); break;
                case '_': returnC = this.getChar(67 + offset); break;
                case '@': returnC = this.getChar(82 + offset); break;
                case '.': returnC = this.getChar(81 + offset); break;
                case ',': returnC = this.getChar(72 + offset); break;
                case '/': returnC = this.getChar(68 + offset); break;
                case '=': returnC = this.getChar(56 + offset); break;
                case '|': returnC = this.getChar(37 + offset); break;
                case '\\': returnC = this.getChar(32 + offset); break;
                case '!': returnC = this.getChar(19 + offset); break;
                case ':': returnC = this.getChar(02 + offset); break;
                case '`': returnC = this.getChar(47 + offset); break;
                case '~': returnC = this.getChar(51 + offset); break;
                case '$': returnC = this.getChar(65 + offset); break;
                case '%': returnC = this.getChar(73 + offset); break;
                case '^': returnC = this.getChar(34 + offset); break;
                case '&': returnC = this.getChar(29 + offset); break;
                case '*': returnC = this.getChar(86 + offset); break;
                case '(': returnC = this.getChar(90 + offset); break;
                case ')': returnC = this.getChar(20 + offset); break;
                case '-': returnC = this.getChar(31 + offset); break;
                case '+': returnC = this.getChar(14 + offset); break;
                case '{': returnC = this.getChar(21 + offset); break;
                case '}': returnC = this.getChar(68 + offset); break;
                case '[': returnC = this.getChar(89 + offset); break;
                case ']': returnC = this.getChar(120 + offset); break;
                case ';': returnC = this.getChar(131 + offset); break;
                case '\"': returnC = this.getChar(146 + offset); break;
                case '?': returnC = this.getChar(23 + offset); break;
                case '<': returnC = this.getChar(68 + offset); break;
                case '>': returnC = this.getChar(24 + offset); break;
            }

            return returnC;
        }
        /// <summary>
        /// Position 3, and position 11 via translateTwelve. It adds the thousands digit, which is 3
        /// for 123456. This is the first position scrambleData's forced mode may retry, and each
        /// retry raises the incoming offset by one before this digit and lenOffset are added.
        /// </summary>
        private char translateFour(char c, int offset)
        {
            offset += this.p.GetCheckSum() % 10000 / 1000;
            offset += this.lenOffset;
            
            char returnC = this.getChar(2 + offset);

            switch (c)
            {
                case '0': returnC = this.getChar(3 + offset); break;
                case '1': returnC = this.getChar(50 + offset); break;
                case '2': returnC = this.getChar(47 + offset); break;
                case '3': returnC = this.getChar(23 + offset); break;
                case '4': returnC = this.getChar(19 + offset); break;
                case '5': returnC = this.getChar(18 + offset); break;
                case '6': returnC = this.getChar(49 + offset); break;
                case '7': returnC = this.getChar(34 + offset); break;
                case '8': returnC = this.getChar(22 + offset); break;
                case '9': returnC = this.getChar(11 + offset); break;
                case 'a': returnC = this.getChar(7 + offset); break;
                case 'b': returnC = this.getChar(38 + offset); break;
                case 'c': returnC = this.getChar(46 + offset); break;
                case 'd': returnC = this.getChar(31 + offset); break;
                case 'e': returnC = this.getChar(26 + offset); break;
                case 'f': returnC = this.getChar(10 + offset); break;
                case 'g': returnC = this.getChar(9 + offset); break;
                // 'h', 'k' and '$' all read slot 0 + offset, so they give the same character at
                // this position.
                case 'h': returnC = this.getChar(0 + offset); break;
                case 'i': returnC = this.getChar(20 + offset); break;
                case 'j': returnC = this.getChar(21 + offset); break;
                case 'k': returnC = this.getChar(0 + offset); break;
                case 'l': returnC = this.getChar(26 + offset); break;
                case 'm': returnC = this.getChar(33 + offset); break;
                case 'n': returnC = this.getChar(44 + offset); break;
                case 'o': returnC = this.getChar(51 + offset); break;
                case 'p': returnC = this.getChar(29 + offset); break;
                case 'q': returnC = this.getChar(31 + offset); break;
                case 'r': returnC = this.getChar(16 + offset); break;
                case 's': returnC = this.getChar(3 + offset); break;
                case 't': returnC = this.getChar(53 + offset); break;
                case 'u': returnC = this.getChar(35 + offset); break;
                case 'v': returnC = this.getChar(17 + offset); break;
                case 'w': returnC = this.getChar(35 + offset); break;
                case 'x': returnC = this.getChar(44 + offset); break;
                case 'y': returnC = this.getChar(11 + offset); break;
                case 'z': returnC = this.getChar(2 + offset); break;
                case ' ': returnC = this.getChar(21 + offset); break;
                case '_': returnC = this.getChar(25 + offset); break;
                case '@': returnC = this.getChar(46 + offset); break;
                case '.': returnC = this.getChar(42 + offset); break;
                case ',': returnC = this.getChar(39 + offset); break;
                case '/': returnC = this.getChar(12 + offset); break;
                case '=': returnC = this.getChar(01 + offset); break;
                case '|': returnC = this.getChar(07 + offset); break;
                case '\\': returnC = this.getChar(16 + offset); break;
                case '!': returnC = this.getChar(27 + offset); break;
                case ':': returnC = this.getChar(24 + offset); break;
                case '`': returnC = this.getChar(33 + offset); break;
                case '~': returnC = this.getChar(01 + offset); break;
                case '$': returnC = this.getChar(00 + offset); break;
                case '%': returnC = this.getChar(178 + offset); break;
                case '^': returnC = this.getChar(47 + offset); break;
                case '&': returnC = this.getChar(59 + offset); break;
                case '*': returnC = this.getChar(69 + offset); break;
                case '(': returnC = this.getChar(96 + offset); break;
                case ')': returnC = this.getChar(23 + offset); break;
                case '-': returnC = this.getChar(35 + offset); break;
                case '+': returnC = this.getChar(12 + offset); break;
                case '{': returnC = this.getChar(24 + offset); break;
                case '}': returnC = this.getChar(37 + offset); break;
                case '[': returnC = this.getChar(88 + offset); break;
                case ']': returnC = this.getChar(126 + offset); break;
                case ';': returnC = this.getChar(123 + offset); break;
                case '\"': returnC = this.getChar(114 + offset); break;
                case '?': returnC = this.getChar(22 + offset); break;
                case '<': returnC = this.getChar(06 + offset); break;
                case '>': returnC = this.getChar(23 + offset); break;
            }

            return returnC;
        }
        /// <summary>
        /// Position 4, and position 12 via translateThirteen. It adds the ten-thousands digit,
        /// which is 2 for 123456.
        /// </summary>
        private char translateFive(char c, int offset)
        {
            // A checksum below 10000 contributes 0 here, leaving only the caller's offset and
            // lenOffset.
            offset += this.p.GetCheckSum() % 100000 / 10000;
            offset += this.lenOffset;
            
            char returnC = this.getChar(88 + offset);
            
            switch (c)
            {
                case '0': returnC = this.getChar(102 + offset); break;
                case '1': returnC = this.getChar(55 + offset); break;
                case '2': returnC = this.getChar(67 + offset); break;
                case '3': returnC = this.getChar(78 + offset); break;
                case '4': returnC = this.getChar(89 + offset); break;
                case '5': returnC = this.getChar(91 + offset); break;
                case '6': returnC = this.getChar(15 + offset); break;
                case '7': returnC = this.getChar(50 + offset); break;
                case '8': returnC = this.getChar(63 + offset); break;
                case '9': returnC = this.getChar(74 + offset); break;
                case 'a': returnC = this.getChar(82 + offset); break;
                case 'b': returnC = this.getChar(91 + offset); break;
                case 'c': returnC = this.getChar(102 + offset); break;
                case 'd': returnC = this.getChar(23 + offset); break;
                case 'e': returnC = this.getChar(67 + offset); break;
                case 'f': returnC = this.getChar(79 + offset); break;
                case 'g': returnC = this.getChar(85 + offset); break;
                case 'h': returnC = this.getChar(51 + offset); break;
                case 'i': returnC = this.getChar(63 + offset); break;
                case 'j': returnC = this.getChar(75 + offset); break;
                case 'k': returnC = this.getChar(87 + offset); break;
                case 'l': returnC = this.getChar(92 + offset); break;
                case 'm': returnC = this.getChar(91 + offset); break;
                case 'n': returnC = this.getChar(89 + offset); break;
                case 'o': returnC = this.getChar(96 + offset); break;
                case 'p': returnC = this.getChar(101 + offset); break;
                case 'q': returnC = this.getChar(32 + offset); break;
                case 'r': returnC = this.getChar(12 + offset); break;
                case 's': returnC = this.getChar(45 + offset); break;
                case 't': returnC = this.getChar(67 + offset); break;
                case 'u': returnC = this.getChar(75 + offset); break;
                case 'v': returnC = this.getChar(83 + offset); break;
                case 'w': returnC = this.getChar(81 + offset); break;
                case 'x': returnC = this.getChar(96 + offset); break;
                case 'y': returnC = this.getChar(49 + offset); break;
                case 'z': returnC = this.getChar(37 + offset); break;
                case ' ': returnC = this.getChar(9 + offset); break;
                case '_': returnC = this.getChar(58 + offset); break;
                case '@': returnC = this.getChar(71 + offset); break;
                case '.': returnC = this.getChar(97 + offset); break;
                case ',': returnC = this.getChar(103 + offset); break;
                case '/': returnC = this.getChar(43 + offset); break;
                case '=': returnC = this.getChar(51 + offset); break;
                case '|': returnC = this.getChar(66 + offset); break;
                case '\\': returnC = this.getChar(77 + offset); break;
                case '!': returnC = this.getChar(73 + offset); break;
                case ':': returnC = this.getChar(4 + offset); break;
                case '`': returnC = this.getChar(30 + offset); break;
                case '~': returnC = this.getChar(19 + offset); break;
                case '$': returnC = this.getChar(6 + offset); break;
                case '%': returnC = this.getChar(78 + offset); break;
                case '^': returnC = this.getChar(48 + offset); break;
                case '&': returnC = this.getChar(56 + offset); break;
                case '*': returnC = this.getChar(65 + offset); break;
                case '(': returnC = this.getChar(93 + offset); break;
                case ')': returnC = this.getChar(43 + offset); break;
                case '-': returnC = this.getChar(15 + offset); break;
                case '+': returnC = this.getChar(92 + offset); break;
                case '{': returnC = this.getChar(34 + offset); break;
                case '}': returnC = this.getChar(97 + offset); break;
                case '[': returnC = this.getChar(78 + offset); break;
                case ']': returnC = this.getChar(56 + offset); break;
                case ';': returnC = this.getChar(37 + offset); break;
                case '\"': returnC = this.getChar(19 + offset); break;
                case '?': returnC = this.getChar(28 + offset); break;
                case '<': returnC = this.getChar(67 + offset); break;
                case '>': returnC = this.getChar(13 + offset); break;
            }

            return returnC;
        }
        /// <summary>
        /// Position 5, and position 13 via translateFourteen. It adds the hundred-thousands digit,
        /// which is 1 for 123456; any checksum below 100000 contributes 0.
        /// </summary>
        private char translateSix(char c, int offset)
        {
            offset += this.p.GetCheckSum() % 1000000 / 100000;
            offset += this.lenOffset;
            
            char returnC = this.getChar(130 + offset);
            
            switch (c)
            {
                case '0': returnC = this.getChar(21 + offset); break;
                case '1': returnC = this.getChar(68 + offset); break;
                case '2': returnC = this.getChar(13 + offset); break;
                case '3': returnC = this.getChar(00 + offset); break;
                case '4': returnC = this.getChar(113 + offset); break;
                case '5': returnC = this.getChar(73 + offset); break;
                case '6': returnC = this.getChar(64 + offset); break;
                case '7': returnC = this.getChar(42 + offset); break;
                case '8': returnC = this.getChar(78 + offset); break;
                case '9': returnC = this.getChar(97 + offset); break;
                case 'a': returnC = this.getChar(23 + offset); break;
                case 'b': returnC = this.getChar(15 + offset); break;
                case 'c': returnC = this.getChar(125 + offset); break;
                case 'd': returnC = this.getChar(27 + offset); break;
                case 'e': returnC = this.getChar(33 + offset); break;
                case 'f': returnC = this.getChar(55 + offset); break;
                case 'g': returnC = this.getChar(62 + offset); break;
                case 'h': returnC = this.getChar(77 + offset); break;
                case 'i': returnC = this.getChar(90 + offset); break;
                case 'j': returnC = this.getChar(145 + offset); break;
                case 'k': returnC = this.getChar(15 + offset); break;
                case 'l': returnC = this.getChar(04 + offset); break;
                case 'm': returnC = this.getChar(00 + offset); break;
                case 'n': returnC = this.getChar(01 + offset); break;
                case 'o': returnC = this.getChar(47 + offset); break;
                case 'p': returnC = this.getChar(69 + offset); break;
                case 'q': returnC = this.getChar(78 + offset); break;
                case 'r': returnC = this.getChar(82 + offset); break;
                case 's': returnC = this.getChar(97 + offset); break;
                case 't': returnC = this.getChar(13 + offset); break;
                case 'u': returnC = this.getChar(05 + offset); break;
                case 'v': returnC = this.getChar(17 + offset); break;
                case 'w': returnC = this.getChar(34 + offset); break;
                case 'x': returnC = this.getChar(42 + offset); break;
                case 'y': returnC = this.getChar(57 + offset); break;
                case 'z': returnC = this.getChar(69 + offset); break;
                case ' ': returnC = this.getChar(70 + offset); break;
                case '_': returnC = this.getChar(85 + offset); break;
                case '@': returnC = this.getChar(97 + offset); break;
                case '.': returnC = this.getChar(12 + offset); break;
                case ',': returnC = this.getChar(106 + offset); break;
                case '/': returnC = this.getChar(111 + offset); break;
                case '=': returnC = this.getChar(126 + offset); break;
                case '|': returnC = this.getChar(145 + offset); break;
                case '\\': returnC = this.getChar(14 + offset); break;
                case '!': returnC = this.getChar(103 + offset); break;
                case ':': returnC = this.getChar(56 + offset); break;
                case '`': returnC = this.getChar(50 + offset); break;
                case '~': returnC = this.getChar(69 + offset); break;
                case '$': returnC = this.getChar(67 + offset); break;
                case '%': returnC = this.getChar(68 + offset); break;
                case '^': returnC = this.getChar(38 + offset); break;
                case '&': returnC = this.getChar(26 + offset); break;
                case '*': returnC = this.getChar(35 + offset); break;
                case '(': returnC = this.getChar(13 + offset); break;
                case ')': returnC = this.getChar(43 + offset); break;
                case '-': returnC = this.getChar(25 + offset); break;
                case '+': returnC = this.getChar(12 + offset); break;
                case '{': returnC = this.getChar(94 + offset); break;
                case '}': returnC = this.getChar(77 + offset); break;
                case '[': returnC = this.getChar(48 + offset); break;
                case ']': returnC = this.getChar(76 + offset); break;
                case ';': returnC = this.getChar(27 + offset); break;
                case '\"': returnC = this.getChar(39 + offset); break;
                case '?': returnC = this.getChar(48 + offset); break;
                case '<': returnC = this.getChar(77 + offset); break;
                case '>': returnC = this.getChar(53 + offset); break;
            }

            return returnC;
        }
        /// <summary>
        /// Position 6, and position 14 via translateFifteen. It adds the thousands digit, the same
        /// one translateFour uses, rather than a new digit, so 123456 again adds 3.
        /// </summary>
        private char translateSeven(char c, int offset)
        {
            offset += this.p.GetCheckSum() % 10000 / 1000;
            offset += this.lenOffset;
            
            char returnC = this.getChar(82 + offset);

            switch (c)
            {
                case '0': returnC = this.getChar(11 + offset); break;
                case '1': returnC = this.getChar(34 + offset); break;
                case '2': returnC = this.getChar(76 + offset); break;
                case '3': returnC = this.getChar(72 + offset); break;
                case '4': returnC = this.getChar(84 + offset); break;
                case '5': returnC = this.getChar(90 + offset); break;
                case '6': returnC = this.getChar(102 + offset); break;
                case '7': returnC = this.getChar(23 + offset); break;
                case '8': returnC = this.getChar(19 + offset); break;
                case '9': returnC = this.getChar(05 + offset); break;
                case 'a': returnC = this.getChar(02 + offset); break;
                case 'b': returnC = this.getChar(00 + offset); break;
                case 'c': returnC = this.getChar(1 + offset); break;
                case 'd': returnC = this.getChar(23 + offset); break;
                case 'e': returnC = this.getChar(37 + offset); break;
                case 'f': returnC = this.getChar(42 + offset); break;
                case 'g': returnC = this.getChar(58 + offset); break;
                case 'h': returnC = this.getChar(61 + offset); break;
                case 'i': returnC = this.getChar(69 + offset); break;
                case 'j': returnC = this.getChar(76 + offset); break;
                case 'k': returnC = this.getChar(84 + offset); break;
                case 'l': returnC = this.getChar(97 + offset); break;
                case 'm': returnC = this.getChar(117 + offset); break;
                case 'n': returnC = this.getChar(135 + offset); break;
                case 'o': returnC = this.getChar(127 + offset); break;
                case 'p': returnC = this.getChar(126 + offset); break;
                case 'q': returnC = this.getChar(7 + offset); break;
                case 'r': returnC = this.getChar(61 + offset); break;
                case 's': returnC = this.getChar(53 + offset); break;
                case 't': returnC = this.getChar(77 + offset); break;
                case 'u': returnC = this.getChar(81 + offset); break;
                case 'v': returnC = this.getChar(93 + offset); break;
                case 'w': returnC = this.getChar(26 + offset); break;
                case 'x': returnC = this.getChar(35 + offset); break;
                case 'y': returnC = this.getChar(27 + offset); break;
                case 'z': returnC = this.getChar(65 + offset); break;
                case ' ': returnC = this.getChar(21 + offset); break;
                case '_': returnC = this.getChar(22 + offset); break;
                case '@': returnC = this.getChar(108 + offset); break;
                case '.': returnC = this.getChar(25 + offset); break;
                case ',': returnC = this.getChar(36 + offset); break;
                case '/': returnC = this.getChar(13 + offset); break;
                case '=': returnC = this.getChar(29 + offset); break;
                case '|': returnC = this.getChar(73 + offset); break;
                case '\\': returnC = this.getChar(07 + offset); break;
                case '!': returnC = this.getChar(112 + offset); break;
                case ':': returnC = this.getChar(46 + offset); break;
                // From '`' to '>', the slots here equal translateFive's. The digit added to the
                // offset differs, though, so the characters read need not match.
                case '`': returnC = this.getChar(30 + offset); break;
                case '~': returnC = this.getChar(19 + offset); break;
                case '$': returnC = this.getChar(06 + offset); break;
                case '%': returnC = this.getChar(78 + offset); break;
                case '^': returnC = this.getChar(48 + offset); break;
                case '&': returnC = this.getChar(56 + offset); break;
                case '*': returnC = this.getChar(65 + offset); break;
                case '(': returnC = this.getChar(93 + offset); break;
                case ')': returnC = this.getChar(43 + offset); break;
                case '-': returnC = this.getChar(15 + offset); break;
                case '+': returnC = this.getChar(92 + offset); break;
                case '{': returnC = this.getChar(34 + offset); break;
                case '}': returnC = this.getChar(97 + offset); break;
                case '[': returnC = this.getChar(78 + offset); break;
                case ']': returnC = this.getChar(56 + offset); break;
                case ';': returnC = this.getChar(37 + offset); break;
                case '\"': returnC = this.getChar(19 + offset); break;
                case '?': returnC = this.getChar(28 + offset); break;
                case '<': returnC = this.getChar(67 + offset); break;
                case '>': returnC = this.getChar(13 + offset); break;
            }

            return returnC;
        }
        /// <summary>
        /// Positions 8 to 15 reuse the first eight tables with a fixed extra offset: 12, 16, 22,
        /// 24, 36, 58, 33 and 66. So a character at position 8 reads translateOne's slot 12 places
        /// further on; with the offset of 11 from the worked case, 'e' reads index 23.
        /// </summary>
        private char translateNine(char c, int offset)
        {
            return this.translateOne(c,offset + 12);
        }
        private char translateTen(char c, int offset)
        {
            return this.translateTwo(c, offset + 16);
        }
        private char translateEleven(char c, int offset)
        {
            return this.translateThree(c, offset + 22);
        }
        private char translateTwelve(char c, int offset)
        {
            return this.translateFour(c, offset + 24);
        }
        private char translateThirteen(char c, int offset)
        {
            return this.translateFive(c, offset + 36);
        }
        private char translateFourteen(char c, int offset)
        {
            return this.translateSix(c, offset + 58);
        }
        private char translateFifteen(char c, int offset)
        {
            return this.translateSeven(c, offset + 33);
        }
        /// <summary>
        /// translateSixteen calls translateEight, whose body follows below.
        /// </summary>
        private char translateSixteen(char c, int offset)
        {
            return this.translateEight(c, offset + 66);
        }

        /// <summary>
        /// Position 7, and position 15 via translateSixteen. Like translateFour and translateSeven
        /// it adds the thousands digit, so 123456 adds 3. Its slots from '`' onward match those of
        /// translateFive and translateSeven.
        /// </summary>
        private char translateEight(char c, int offset)
        {

            offset += this.p.GetCheckSum() % 10000 / 1000;
            offset += this.lenOffset;
            
            // Characters missing from the table read slot 32, the same slot a space reads in
            // translateOne.
            char returnC = this.getChar(32 + offset);
            
            switch (c)
            {
                case '0': returnC = this.getChar(41 + offset); break;
                case '1': returnC = this.getChar(44 + offset); break;
                case '2': returnC = this.getChar(26 + offset); break;
                case '3': returnC = this.getChar(92 + offset); break;
                case '4': returnC = this.getChar(104 + offset); break;
                case '5': returnC = this.getChar(10 + offset); break;
                case '6': returnC = this.getChar(22 + offset); break;
                case '7': returnC = this.getChar(53 + offset); break;
                case '8': returnC = this.getChar(69 + offset); break;
                case '9': returnC = this.getChar(57 + offset); break;
                case 'a': returnC = this.getChar(29 + offset); break;
                case 'b': returnC = this.getChar(4 + offset); break;
                case 'c': returnC = this.getChar(09 + offset); break;
                case 'd': returnC = this.getChar(03 + offset); break;
                case 'e': returnC = this.getChar(71 + offset); break;
                case 'f': returnC = this.getChar(33 + offset); break;
                case 'g': returnC = this.getChar(55 + offset); break;
                case 'h': returnC = this.getChar(21 + offset); break;
                case 'i': returnC = this.getChar(13 + offset); break;
                case 'j': returnC = this.getChar(17 + offset); break;
                case 'k': returnC = this.getChar(87 + offset); break;
                case 'l': returnC = this.getChar(93 + offset); break;
                case 'm': returnC = this.getChar(107 + offset); break;
                case 'n': returnC = this.getChar(100 + offset); break;
                // Slot 148 is the largest in this table and is reached only through getChar's
                // wrap-around unless the data is at least 149 characters long plus the offset.
                case 'o': returnC = this.getChar(148 + offset); break;
                case 'p': returnC = this.getChar(95 + offset); break;
                case 'q': returnC = this.getChar(22 + offset); break;
                case 'r': returnC = this.getChar(31 + offset); break;
                case 's': returnC = this.getChar(49 + offset); break;
                case 't': returnC = this.getChar(64 + offset); break;
                case 'u': returnC = this.getChar(58 + offset); break;
                case 'v': returnC = this.getChar(97 + offset); break;
                case 'w': returnC = this.getChar(119 + offset); break;
                case 'x': returnC = this.getChar(127 + offset); break;
                case 'y': returnC = this.getChar(24 + offset); break;
                case 'z': returnC = this.getChar(53 + offset); break;
                case ' ': returnC = this.getChar(62 + offset); break;
                case '_': returnC = this.getChar(73 + offset); break;
                case '@': returnC = this.getChar(101 + offset); break;
                case '.': returnC = this.getChar(125 + offset); break;
                case ',': returnC = this.getChar(30 + offset); break;
                case '/': returnC = this.getChar(53 + offset); break;
                case '=': returnC = this.getChar(26 + offset); break;
                case '|': returnC = this.getChar(39 + offset); break;
                case '\\': returnC = this.getChar(2 + offset); break;
                case '!': returnC = this.getChar(34 + offset); break;
                case ':': returnC = this.getChar(71 + offset); break;
                case '`': returnC = this.getChar(30 + offset); break;
                case '~': returnC = this.getChar(19 + offset); break;
                case '$': returnC = this.getChar(6 + offset); break;
                case '%': returnC = this.getChar(78 + offset); break;
                case '^': returnC = this.getChar(48 + offset); break;
                case '&': returnC = this.getChar(56 + offset); break;
                case '*': returnC = this.getChar(65 + offset); break;
                case '(': returnC = this.getChar(93 + offset); break;
                case ')': returnC = this.getChar(43 + offset); break;
                case '-': returnC = this.getChar(15 + offset); break;
                case '+': returnC = this.getChar(92 + offset); break;
                case '{': returnC = this.getChar(34 + offset); break;
                case '}': returnC = this.getChar(97 + offset); break;
                case '[': returnC = this.getChar(78 + offset); break;
                case ']': returnC = this.getChar(56 + offset); break;
                case ';': returnC = this.getChar(37 + offset); break;
                case '\"': returnC = this.getChar(19 + offset); break;
                case '?': returnC = this.getChar(28 + offset); break;
                case '<': returnC = this.getChar(67 + offset); break;
                case '>': returnC = this.getChar(13 + offset); break;
            }

            return returnC;
        }
    }
}
