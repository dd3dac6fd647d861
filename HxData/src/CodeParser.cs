/*
 * Converts between four-position flag arrays, their digit strings and letter codes, and remaps
 * flags by a code's level. DecodeFlags ties the rest together: it formats the source flags with
 * FormatFlagIndices, checks the code with IsSpecialCode and the string with IsValidSlotCode, gets
 * the level from ParseCodeLevel and turns the remapped string back into flags with
 * ParseFlagString. GetModelSuffix stands apart, picking a code from a model and a single
 * character. All members are static and keep no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public sealed class CodeParser
{
    /// <summary>
    /// 检查打孔代码是否为可处理的特殊代码
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    public static bool IsSpecialCode(string code)
    {
        // Only codes of one to three characters can match, and every comparison below is
        // case-sensitive.
        if (code.Length < 1 || code.Length > 3)
            return false;
        if (code.Length == 1)
        {
            // Of single letters, exactly B, C, E, G, K, L, R and S are accepted.
            switch (code[0])
            {
                case 'B':
                case 'C':
                case 'E':
                case 'G':
                case 'K':
                case 'L':
                case 'R':
                case 'S':
                    return true;
                default:
                    return false;
            }
        }
        if (code.Length == 2)
        {
            return code == StringTable.GetText2(108095) ||
                code == StringTable.GetText2(99953) ||
                code == StringTable.GetText2(108187) ||
                code == StringTable.GetText2(108190) ||
                code == "GWU" ||
                code == "GXU" ||
                code == "GFU" ||
                code == "GJU";
        }
        // Three-character codes match three table entries or the literal GJH.
        return code == StringTable.GetText2(99956) ||
            code == StringTable.GetText2(108145) ||
            code == StringTable.GetText2(108155) ||
            code == "GJH";
    }

    /// <summary>
    /// 检查打孔字符串是否有效
    /// 有效打孔字符串是长度为4且只含有0到4的字符串。
    /// </summary>
    /// <param name="piercing"></param>
    /// <returns></returns>
    public static bool IsValidSlotCode(string piercing)
    {
        // Valid means exactly four characters, each parsing as an integer from 0 to 4; "1004"
        // passes, while "1005" and "12a4" fail.
        if (
            piercing.Length != 4 ||
            piercing.Any((c) => int.TryParse(c.ToString(), out var i) == false || i < 0 || i > 4)
            )
            return false;
        return true;
    }

    /// <summary>
    /// Parse string to boolean array.
    /// </summary>
    /// <param name="piercing"></param>
    /// <returns></returns>
    public static bool[] ParseFlagString(string piercing)
    {
        // The result always has four elements, so the input must be at most four characters long
        // or the loop indexes past the array; positions beyond a shorter input stay false.
        var result = new bool[4];
        for (int i = 0; i < piercing.Length; i++)
        {
            var validInt = ModelExtensions.GetDigitValue<int>(piercing[i]);

            // A position is set when GetDigitValue of its character is above zero.
            result[i] = validInt > 0;

        }
        return result;
    }

    /// <summary>
    /// 打孔数组，转换显示的字符串。
    /// </summary>
    /// <param name="piercingArray"></param>
    /// <returns></returns>
    public static string FormatFlagIndices(bool[] piercingArray)
    {
        var builder = new StringBuilder();

        // A set flag writes its 1-based position and a clear flag writes '0', so
        // {true,false,false,true} gives "1004".
        for (int i = 0; i < piercingArray.Length; i++)
        {
            var piercing = piercingArray[i];
            if (piercing)
                builder.Append((i + 1).ToString());
            else
                builder.Append("0");
        }
        return builder.ToString();
    }

    /// <summary>
    /// Picks a three-letter code from the model and one character; unlisted models and unmatched
    /// characters give an empty string. For example GXD with 'H' gives GDR and with 'L' gives GWL,
    /// while GFD gives GWL for 'W', 'N' or 'M' and GXU for any other character.
    /// </summary>
    public static string GetModelSuffix(Sequencing.Model model, char buffCode)
    {
        switch (model)
        {
            case Sequencing.Model.GXD:
            case Sequencing.Model.GXP:
                if (buffCode == 'H' || buffCode == 'L')
                    return buffCode == 'H' ? "GDR" : "GWL";
                else
                    return "";
            case Sequencing.Model.GCD:
            case Sequencing.Model.SXD:
            case Sequencing.Model.UXD:
            case Sequencing.Model.GMD:
                if (buffCode == 'H' || buffCode == 'L')
                    return "GXU";
                else
                    return "";
            case Sequencing.Model.GCP:
            case Sequencing.Model.SXP:
            case Sequencing.Model.UXP:
            case Sequencing.Model.UMP:
            case Sequencing.Model.GMP:
                if (buffCode == 'H' || buffCode == 'L')
                    return "GWU";
                else
                    return "";
            case Sequencing.Model.GFD:
            case Sequencing.Model.GFP:
                if (buffCode == 'W' || buffCode == 'N' || buffCode == 'M')
                    return "GWL";
                else
                {
                    if (model == Sequencing.Model.GFD)
                        return "GXU";
                    else
                        return "GWU";
                }

            case Sequencing.Model.GLD:
            case Sequencing.Model.GLP:
            case Sequencing.Model.YLD:
            case Sequencing.Model.YLP:
                if (buffCode == 'H')
                    return "GJH";
                else if (buffCode == 'L')
                    return "GJH";
                else
                    return "";
            // GWD and GWP ignore the character and always return GWU.
            case Sequencing.Model.GWD:
            case Sequencing.Model.GWP:
                return "GWU";
            default:
                return "";
        }
    }

    /// <summary>
    /// 检查打孔字符的有效性，并返回对应孔数
    /// </summary>
    /// <param name="piercing"></param>
    /// <returns></returns>
    public static int ParseCodeLevel(string piercing)
    {
        // Single-character codes map by letter: D or F to 1, G or S to 2, C or L to 3, E or R to
        // 4, and any other letter to 1. The first character is read, so the code must not be
        // empty.
        if (piercing.Length < 2)
        {
            switch (piercing[0])
            {
                case 'D':
                case 'F':
                    return 1;
                case 'G':
                case 'S':
                    return 2;
                case 'C':
                case 'L':
                    return 3;
                case 'E':
                case 'R':
                    return 4;
                default:
                    return 1;
            }
        }
        if (piercing.Length == 2)
        {
            switch (piercing)
            {
                case "GXU":
                case "GFU":
                case "GWU":
                case "GJU":
                    return 1;
                default:
                    return 3;
            }
        }
        // Longer codes are judged by their second and third characters: a second R gives 3 before
        // U and 4 otherwise, a second L gives 2 before U and 1 otherwise, and any other second
        // character gives 0, as with GJH.
        switch (piercing[1])
        {
            case 'R':
                if (piercing[2] == 'U')
                    return 3;
                else
                    return 4;
            case 'L':
                if (piercing[2] == 'U')
                    return 2;
                else
                    return 1;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Remaps a four-flag source array according to a code's level. A code that is not special, or
    /// a source whose formatted string is not four valid digits (for example an array without
    /// exactly four elements), yields four false flags.
    /// </summary>
    public static bool[] DecodeFlags(string hole, bool[] source)
    {
        // Upper-casing lets lower-case codes pass the case-sensitive IsSpecialCode check.
        hole = hole.ToUpper();
        var holeString = FormatFlagIndices(source);
        if (IsSpecialCode(hole) && IsValidSlotCode(holeString))
        {
            // Row N remaps positions for level N+1; row 0 is the identity, so level 1 skips the
            // remap, as does level 0 (a code such as GJH whose second letter is not R or L).
            int[,] array = new int[,]//预定处理数组
            {
                {1,2,3,4 },
                {2,1,4,3 },
                {3,4,1,2 },
                {4,3,2,1 }
            };
            // The table string is the base that remapped positions are written into; positions
            // that receive no digit keep its characters, and it needs at least four characters for
            // the Remove and Insert below.
            var temp = StringTable.GetText2(94142);
            var piercingCount = ParseCodeLevel(hole);
            if (piercingCount <= 1)
                return ParseFlagString(holeString);
            // Each set position i contributes the digit in row level-1, column i. With level 2 and
            // source {true,false,false,true}, positions 0 and 3 give 2 and 3, so dealHoles is
            // "23".
            var dealHoles = new StringBuilder();
            for (int i = 0; i < holeString.Length; i++)
                if (holeString[i] > '0')
                    dealHoles.Append(array[piercingCount - 1, i].ToString());
            for (int i = 0; i < dealHoles.Length; i++)
            {
                var mod = ModelExtensions.GetDigitValue<int>(dealHoles[i]);
                if (mod > 0)
                {
                    // Writing mod's digit at index mod-1 moves each remapped flag to the position
                    // its number names; in the example, characters 1 and 2 of temp are replaced by
                    // the digits 2 and 3.
                    temp = temp.Remove(mod - 1, 1);
                    temp = temp.Insert(mod - 1, ModelExtensions.GetDigitValue<int>(dealHoles[i]).ToString());
                }
            }
            return ParseFlagString(temp);
        }
        else
            return new bool[4];
    }

}
