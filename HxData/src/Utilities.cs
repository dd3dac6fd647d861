/*
 * Static helpers here check a short text code, pick a category number from it, and use that
 * category to rearrange a row of four on/off flags. ApplyCorrection ties the other methods
 * together: it turns the flags into text with FlagsToString and checks the code and that text with
 * IsValidCode and HasLowDigit. It then gets a permutation row from GetCategoryIndex and converts
 * the rebuilt text back with ParseFlags. GetModelCode separately maps a model and side to a code
 * string. No state is shared, so the methods can be called in any order.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;

#endregion

public sealed class SequenceCodes
{
    // Checks a code of one to three characters against the known codes
    public static bool IsValidCode(string str)
    {
        // Starts as a rejection and is cleared only by an exact match, so any length other than
        // one to three characters, or an unmatched code, returns false.
        bool badsize = true;
        switch (str.Length)
        {
            case (1):
                switch (str[0])
                {
                    case ('B'):
                    case ('C'):
                    case ('E'):
                    case ('G'):
                    case ('K'):
                    case ('L'):
                    case ('R'):
                    case ('S'):
                        badsize = false;
                        break;
                }
                break;

            case (2):
                if (str == StringTable.tne(109552) || str == StringTable.tne(101410) || str == StringTable.tne(109644) || str == StringTable.tne(109647) || str == StringTable.tne(109609) || str == StringTable.tne(109606) || str == StringTable.tne(109650) || str == StringTable.tne(109653))
                {
                    badsize = false;
                }
                break;

            case (3):
                if (str == StringTable.tne(101413) || str == StringTable.tne(109602) || str == StringTable.tne(109612) || str == StringTable.tne(109616))
                {
                    badsize = false;
                }
                break;
        }
        return !badsize;
    }

    // True when a four character string ends in a digit from 0 to 4
    public static bool HasLowDigit(string str)
    {
        bool result = false;
        if (str.Length == 4)
        {
            // Each pass overwrites result, so only the test on the final character decides the
            // return value.
            for (int i = 0; i < str.Length; i++)
            {
                int digit;
                result = int.TryParse(str[i].ToString(), out digit) && digit >= 0 && digit <= 4;
            }
        }
        return result;
    }

    // Returns the remapped flags for a given code
    public static bool[] ApplyCorrection(string model, bool[] row)
    {
        // Upper-casing first lets lower-case input match the upper-case letters tested in
        // IsValidCode and GetCategoryIndex.
        model = model.ToUpper();
        string piercings = FlagsToString(row);

        if  // check code for validity
        (
            !IsValidCode(model) || !HasLowDigit(piercings)
        )
        {
            // A failed check yields four false flags rather than an error.
            return new bool[4];
        }

        string str = StringTable.tne(95599);
        // Each row is a permutation of positions 1 to 4, and row num-1 is chosen by the category;
        // row 1 is the identity, which is why category 1 returns early.
        int[,] arr = new int[,]
        {
            {1, 2, 3, 4},
            {2, 1, 4, 3},
            {3, 4, 1, 2},
            {4, 3, 2, 1}
        };
        int num = GetCategoryIndex(model);

        if (num == 1)
        {
            return ParseFlags(piercings);
        }

        var sba = new System.Text.StringBuilder();
        // For every set position i, the target position from the category row is collected, e.g.
        // category 2 with positions 0 and 2 set gives row {2,1,4,3} and collects "24".
        for (int i = 0; i < piercings.Length; i++)
        {
            if (piercings[i] > '0')
            {
                sba.Append(arr[num - 1, i].ToString());
            }
        }

        // Each collected digit is written over the template at its own position minus one, so "24"
        // puts '2' at index 1 and '4' at index 3 of str; positions not collected keep the template
        // characters.
        for (int j = 0; j < sba.Length; j++)
        {
            int val = ModelExtensions.GetDigitValue<int>(sba[j]);

            if (val > 0)
            {
                str = str.Remove(val - 1, 1);
                str = str.Insert(val - 1, ModelExtensions.GetDigitValue<int>(sba[j]).ToString());
            }
        }

        return ParseFlags(str);
    }

    // Convert boolean array to string of positions (with indexing offset)
    public static string FlagsToString(bool[] bools)
    {
        System.Text.StringBuilder resultBldr = new System.Text.StringBuilder(); //Initialize
        for (int i = 0; i < bools.Length; i++)
        {
            bool element = bools[i];
            if (element) // If current element is true
            {
                // A set flag is written as its one-based position, so a set first element becomes
                // '1'; this is what lets ApplyCorrection test characters against '0'.
                resultBldr.Append((i + 1).ToString());
            }
            else //Current element is false
            {
                resultBldr.Append(StringTable.tne(3587));
            }
        }
        return resultBldr.ToString(); //Return result
    }

    // Returns the code for a model and side
    public static string GetModelCode(Sequencing.Model model, char side)
    {
        // This default is returned for any model not listed below and for sides that a case does
        // not match.
        string code = StringTable.tne(2013);

        switch (model)
        {
            case Sequencing.Model.GXD:
            case Sequencing.Model.GXP:
                if (side == 'H')
                {
                    code = StringTable.tne(95771);
                }
                else if (side == 'L')
                {
                    code = StringTable.tne(101408);
                }
                break;

            case Sequencing.Model.GCD:
            case Sequencing.Model.SXD:
            case Sequencing.Model.UXD:
            case Sequencing.Model.GMD:
                if (side == 'H' || side == 'L')
                {
                    code = StringTable.tne(109606);
                }
                break;

            case Sequencing.Model.GCP:
            case Sequencing.Model.SXP:
            case Sequencing.Model.UXP:
            case Sequencing.Model.UMP:
            case Sequencing.Model.GMP:
                if (side == 'H' || side == 'L')
                {
                    code = StringTable.tne(109609);
                }
                break;

            case Sequencing.Model.GFD:
            case Sequencing.Model.GFP:
                // For these two models the sides W, N and M share one code, and every other side
                // falls back to a code that depends on whether the model is GFD or GFP.
                if (side == 'W' || side == 'N' || side == 'M')
                {
                    code = StringTable.tne(101408);
                }
                else if (model == Sequencing.Model.GFD)
                {
                    code = StringTable.tne(109606);
                }
                else
                {
                    code = StringTable.tne(109609);
                }
                break;

            case Sequencing.Model.GLD:
            case Sequencing.Model.GLP:
            case Sequencing.Model.YLD:
            case Sequencing.Model.YLP:
                if (side == 'H' || side == 'L')
                {
                    code = StringTable.tne(109616);
                }
                break;

            case Sequencing.Model.GWD:
            case Sequencing.Model.GWP:
                // Both models get this code whatever the side.
                code = StringTable.tne(109609);
                break;
        }

        return code;
    }

    // Calculates the category applied to passed-in code
    public static int GetCategoryIndex(string model)
    {
        int mtd = 0; // Initialize

        // Two-character codes are matched as whole strings, while longer codes are classed by
        // their second and third letters, e.g. "XRU" gives 3 and "XLA" gives 1.
        if (model.Length > 1)
        {
            if (model.Length == 2)
            {
                if
                    (
                        (model == StringTable.tne(109653))
                        || (model == StringTable.tne(109606))
                        || (model == StringTable.tne(109650))
                        || (model == StringTable.tne(109609))
                    )
                {
                    mtd = 1;
                }
                else
                {
                    mtd = 3;
                }
            }
            else if (model[1] == 'R')
            {
                if (model[2] == 'U')
                {
                    mtd = 3;
                }
                else
                {
                    mtd = 4;
                }
            }
            else if (model[1] == 'L')
            {
                if (model[2] == 'U')
                {
                    mtd = 2;
                }
                else
                {
                    mtd = 1;
                }
            }
        }
        else
        {
            // Single letters map directly, e.g. 'C' gives 3 and 'S' gives 2; any other letter
            // falls to 1.
            switch (model[0])
            {
                case 'C':
                case 'L':
                    mtd = 3;
                    break;
                case 'E':
                case 'R':
                    mtd = 4;
                    break;
                case 'G':
                case 'S':
                    mtd = 2;
                    break;
                default:
                    mtd = 1;
                    break;
            }
        }

        return mtd;
    }

    // Convert String to Bool[]
    public static bool[] ParseFlags(string result)
    {
        // The result always has four entries; a shorter input leaves the remaining entries false.
        bool[] resultArray = new bool[4]; //Initialize
        for (int i = 0; i < result.Length; i++)
        {
            int pots = ModelExtensions.GetDigitValue<int>(result[i]);

            // Position i is set only when its character gives a value above zero, so a character
            // giving zero at that position leaves it cleared.
            resultArray[i] = pots > 0; // Explicit set
        }
        return resultArray;
    }
}

public struct CodeSpan
{
    public int CodeCount;
    public int CodeIndex;
    public bool HasCode;
}
