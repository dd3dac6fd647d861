/*
 * Builds a grid of track cells in which each row has three cells. Each cell covers a run of
 * positions from Level to Ticks and carries up to four glyphs, and the grid can later report which
 * glyph sits at a given position. BuildLayout turns four section sizes into per-column counts
 * through ResolveSpan and picks the first glyph with MapGlyph. It then fills each cell with
 * FillGlyphs, which steps from glyph to glyph through CombineGlyphs and the CodeTables lookups.
 * Each new cell continues from the glyph at the last position of the previously filled cell, read
 * back with PickGlyph. AssignRowStarts renumbers later rows by copying row 0's glyphs and span
 * lengths, and FindGlyphAt finds the cell covering a position and hands it to PickGlyph.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Track layout calculator
/// </summary>
public sealed class TrackLayout
{
    /// <summary>行ごとの開始位置計算</summary>
    /// <param name="aiMaxStep"></param>
    /// <param name="blshexGetBoundary"></param>
    public static void AssignRowStarts(int aiMaxStep, ref System.Collections.Generic.List<TrackCell[]> blshexGetBoundary)
    {
        // Reads the end positions of row 0's first three cells, so row 0 must have at least three
        // cells and the list must have at least aiMaxStep rows.
        int iToSize = blshexGetBoundary[0][0].Ticks;
        int iToSize2 = blshexGetBoundary[0][1].Ticks;
        int iToSize3 = blshexGetBoundary[0][2].Ticks;
        // The first renumbered row starts two past the largest end in row 0, which leaves one
        // position unused; for example, row 0 ends of 3, 7 and 0 give a start of 9.
        int iMaxValue = Math.Max(Math.Max(iToSize, iToSize2), iToSize3) + 2;

        //ステージ数だけ回す
        for (int iStepNum = 1; iStepNum < aiMaxStep; iStepNum++)
        {
            //対象行
            for (int iTarget = 0; iTarget < blshexGetBoundary[iStepNum].Length; iTarget++)
            {
                // Only cells that already have a nonzero start are renumbered; a cell with Level 0
                // is left as it is and does not move the running start.
                if (blshexGetBoundary[iStepNum][iTarget].Level != 0)
                {
                    blshexGetBoundary[iStepNum][iTarget].Level = iMaxValue;
                    #region 値の移行
                    // Each renumbered cell takes the glyphs of the row 0 cell in the same column,
                    // whatever it held before.
                    blshexGetBoundary[iStepNum][iTarget].End = blshexGetBoundary[0][iTarget].End;
                    blshexGetBoundary[iStepNum][iTarget].Start = blshexGetBoundary[0][iTarget].Start;
                    blshexGetBoundary[iStepNum][iTarget].Mid = blshexGetBoundary[0][iTarget].Mid;
                    blshexGetBoundary[iStepNum][iTarget].Fill = blshexGetBoundary[0][iTarget].Fill;
                    // Keeps the span length of the row 0 cell: if row 0 covers 1 to 3 and the new
                    // start is 9, the end becomes 9 + (3 - 1) = 11.
                    blshexGetBoundary[iStepNum][iTarget].Ticks = blshexGetBoundary[iStepNum][iTarget].Level + 
                        (blshexGetBoundary[0][iTarget].Ticks - blshexGetBoundary[0][iTarget].Level);
                    #endregion
                    // The next filled cell in the same row starts right after this one, so the
                    // cells within a row stay contiguous.
                    iMaxValue = blshexGetBoundary[iStepNum][iTarget].Ticks + 1;
                }
            }
            // One more is added after each row, so consecutive rows are separated by one unused
            // position; for example, a row ending at 11 makes the next row start at 13.
            iMaxValue++;
        }
    }

    /// <summary>ブロック境界線計算</summary>
    /// <param name="aiMaxX"></param>
    /// <param name="aiMaxY"></param>
    /// <param name="aiToMaxX"></param>
    /// <param name="aiMaxToY"></param>
    /// <param name="aiIdxX"></param>
    /// <param name="aiIdxY"></param>
    /// <param name="aiMaxStep">最大ステップ数</param>
    /// <param name="ablnIsFlipX">反転判定</param>
    public static void ResolveSpan(int aiMaxX, int aiMaxY, int aiToMaxX, int aiMaxToY, 
        ref int aiIdxX, ref int aiIdxY, ref int aiMaxStep, ref bool ablnIsFlipX)
    {
        // Outputs are assigned only on some paths, so callers must preset them; BuildLayout passes
        // zeros and false. aiMaxX and aiToMaxX form the X pair, and aiMaxY and aiMaxToY form the Y
        // pair.
        int iSpanX;
        bool
            ablnNegativeX = false,
            ablnNegativeY = false;

        //プラスかマイナスか
        if (aiMaxX >= 0 && aiToMaxX >= 0)
        {
            // Equal nonzero X values set the X count to that value and mark the equal case, which
            // later stops the step count from being computed. Different values give the smaller
            // one, so 5 and 2 give 2. If either X value is negative, aiIdxX is not touched.
            if (aiMaxX == aiToMaxX)
            {
                if (aiMaxX != 0)
                {
                    aiIdxX = aiMaxX;
                    ablnNegativeX = true;
                }
                else
                { aiIdxX = 0; }
            }
            else
            {
                aiIdxX = Math.Min(aiMaxX, aiToMaxX);
            }
        }
        // Unlike X, both Y values must be strictly positive; if either is zero or negative, aiIdxY
        // keeps its incoming value.
        if (aiMaxY > 0 && aiMaxToY > 0)
        {
            // Equal Y values set the Y count to that value and mark the equal case; different
            // values give the smaller one.
            if (aiMaxY == aiMaxToY)
            {
                if (aiMaxY != 0)
                {
                    aiIdxY = aiMaxY;
                    ablnNegativeY = true;
                }
                else
                { aiIdxY = 0; }
            }
            else
            {
                aiIdxY = Math.Min(aiMaxY, aiMaxToY);
            }
        }

        //どっち側から作るか
        bool ablnNegative = false;
        iSpanX = Math.Max(aiMaxX, aiToMaxX);
        int aiPreMaxX = Math.Max(aiMaxY, aiMaxToY);
        // When the X and Y maxima match and both counts stayed zero, the whole span becomes the
        // step count. For example, X values 3 and 0 with Y values 0 and 3 give 3 steps, and the
        // flip flag is false because 0 is not greater than 3.
        if (iSpanX == aiPreMaxX && !ablnNegativeX && !ablnNegativeY && aiIdxX == 0 && aiIdxY == 0)
        {
            aiMaxStep = iSpanX;
            ablnIsFlipX = aiMaxY > aiMaxToY;
            ablnNegative = true;
        }

        // Unless an equal case occurred, the step count starts at the smaller maximum and the four
        // checks run in order, each seeing the value left by the one before.
        if (!(ablnNegativeX || ablnNegativeY || ablnNegative))
        {
            // For example, with X values 5 and 2 and Y values 3 and 1, the start is 3. That
            // matches the first Y value and the Y maximum, so the second Y value is subtracted to
            // give 2, and the flip flag is set because 3 > 1. No later check matches 2.
            aiMaxStep = Math.Min(iSpanX, aiPreMaxX);
            if (aiMaxStep == aiMaxX && aiMaxStep == iSpanX)
            {
                aiMaxStep -= aiToMaxX;
                ablnIsFlipX = aiMaxY > aiMaxToY;
            }
            if (aiMaxStep == aiMaxY && aiMaxStep == aiPreMaxX)
            {
                aiMaxStep -= aiMaxToY;
                ablnIsFlipX = aiMaxY > aiMaxToY;
            }
            if (aiMaxStep == aiToMaxX && aiMaxStep == iSpanX)
            {
                aiMaxStep -= aiMaxX;
                ablnIsFlipX = aiMaxY > aiMaxToY;
            }
            if (aiMaxStep == aiMaxToY && aiMaxStep == aiPreMaxX)
            {
                aiMaxStep -= aiMaxY;
                ablnIsFlipX = aiMaxY > aiMaxToY;
            }
        }
    }

    /// <summary>移動方向計算</summary>
    public static char MapGlyph(CalcMode amMode, bool ablnIsFlipX, char achrActionNow, int aiCurrentStep)
    {
        bool ablnIsEast;

        // In Alternate mode the direction follows the step's parity; in any other mode steps 3 and
        // 4 form one group and all other steps the other. The flip flag swaps which side each
        // group maps to, so in Alternate mode step 3 goes east without flip and the other way with
        // it.
        if (amMode == CalcMode.Alternate)
        {
            bool ablnIsEven = aiCurrentStep % 2 == 0;
            ablnIsEast = ablnIsFlipX ? ablnIsEven : !ablnIsEven;
        }
        else
        {
            bool ablnIsMiddle = aiCurrentStep == 3 || aiCurrentStep == 4;
            ablnIsEast = ablnIsFlipX ? ablnIsMiddle : !ablnIsMiddle;
        }

        // Maps the current action to one glyph for each direction; any action other than 'H', 'L'
        // or 'M' yields 'Z' in either direction.
        if (ablnIsEast)
        {
            switch (achrActionNow)
            {
                case 'H':
                    return 'E';
                case 'L':
                case 'M':
                    return 'R';
                default:
                    return 'Z';
            }
        }

        switch (achrActionNow)
        {
            case 'H':
            case 'M':
                return 'B';
            case 'L':
                return 'K';
            default:
                return 'Z';
        }
    }

    /// <summary>指定方向の文字取得</summary>
    /// <param name="achrCenter"></param>
    /// <param name="achrOrientation"></param>
    /// <param name="ablnIsForward">正方向</param>
    public static char CombineGlyphs(char achrCenter, char achrOrientation, bool ablnIsForward)
    {
        int
            iDirect = 2,
            iSpin,
            iSeed,
            iResult = 0;
        int[] iaryToRotate;

        // Forward steps use +2 and reverse steps use -2 in the arithmetic below.
        if (!ablnIsForward)
        {
            iDirect = -2;
        }

        // The glyph pair is turned into a signed index through CodeTables. Only magnitudes 1 and 2
        // are transformed; any other magnitude leaves the result at 0 before the reverse lookup.
        iaryToRotate = CodeTables.FindPositionOfSymbol(achrCenter, achrOrientation);
        iSeed = CodeTables.GetIndexValue(iaryToRotate);
        iSpin = Math.Abs(iSeed);
        switch (iSpin)
        {
            // Magnitude 1 becomes 2 and magnitude 2 becomes 1, with the sign flipped on reverse.
            // Forward maps 1 to 2 and 2 to 1, and reverse maps 1 to -2 and -2 to 1, so two steps
            // in the same direction return to the starting index.
            case 1:
                iResult = iSeed * iDirect;
                break;
            case 2:
                iResult = iSeed / iDirect;
                break;
        }

        // The new index is mapped back to a table position and looked up together with the same
        // center character.
        iaryToRotate = CodeTables.FindPositionOfValue(iResult);
        return CodeTables.GetSymbol(achrCenter, iaryToRotate);
    }

    /// <summary>ブロック内の指定位置の文字を取得する</summary>
    /// <param name="aoChar">完成ブロック</param>
    /// <param name="aintIdIndex"></param>
    public static char PickGlyph(int aintIdIndex, TrackCell aoChar)
    {
        int iPlus, iFall;
        char[] chrtpArray = new char[4];

        // One-based offset of the position inside the cell: position 6 in a cell starting at 4
        // gives 3. Positions before the cell's start give zero or a negative offset.
        iFall = aintIdIndex - (aoChar.Level - 1);

        // A 'Z' in Mid makes the glyphs repeat every two positions; any other value makes them
        // repeat every four.
        if (aoChar.Mid == 'Z')
        { iPlus = 2; }
        else
        { iPlus = 4; }

        // BuildLayout swaps the stored fields for odd starts, so this ordering restores the
        // sequence produced by FillGlyphs in both cases.
        if (aoChar.Level % 2 == 0)
        {
            chrtpArray[0] = aoChar.Start;
            chrtpArray[1] = aoChar.End;
            chrtpArray[2] = aoChar.Mid;
            if (iPlus >= 4)
            {
                chrtpArray[3] = aoChar.Fill;
            }
        }
        else
        {
            chrtpArray[0] = aoChar.End;
            chrtpArray[1] = aoChar.Start;
            chrtpArray[2] = aoChar.Fill;
            if (iPlus >= 4)
            {
                chrtpArray[3] = aoChar.Mid;
            }
        }

        // Remainders 1, 2 and 3 pick slots 0, 1 and 2, and a remainder of 0 picks the last slot of
        // the cycle. With a cycle of 4, offset 6 gives slot 1; with a cycle of 2, offset 3 gives
        // slot 0. A negative offset leaves a negative remainder and falls to 'Z'.
        switch (iFall % iPlus)
        {
            case 0:
                if (iPlus == 2)
                { return chrtpArray[1]; }
                else
                { return chrtpArray[3]; }
            case 1:
                return chrtpArray[0];
            case 2:
                return chrtpArray[1];
            case 3:
                return chrtpArray[2];
            default:
                return 'Z';
        }
    }

    /// <summary>今の座標がどれかを返す</summary>
    /// <param name="aintIdIndex"></param>
    /// <param name="aoCharArray">全体配列</param>
    public static char FindGlyphAt(int aintIdIndex, List<TrackCell[]> aoCharArray)
    {
        bool ablnIsCheck = false;
        int[] aintIndex = new int[2];
        int
            aiStepRow, aiStepColum,
            aiTotSize = 0,
            aiRetryIdx = 0,
            aiLow = aoCharArray.Count;

        //全体サイズ
        for (aiStepColum = 0; aiStepColum < aiLow; aiStepColum++)
        {
            // The largest end over the first three cells of every row bounds the search, so each
            // row needs at least three cells; positions beyond this bound return 'P'.
            int iSizeCol = Math.Max(
                Math.Max(
                aoCharArray[aiStepColum][0].Ticks, 
                aoCharArray[aiStepColum][1].Ticks), 
                aoCharArray[aiStepColum][2].Ticks);
            aiTotSize = Math.Max(aiTotSize, iSizeCol);
        }

        aiStepRow = 1;
        aiStepColum = 0;
        // Walks the cells row by row, three per row, using one-based row and column counters, and
        // stops at the first cell whose Level to Ticks range contains the position.
        while (true)
        {
            aiStepColum++;
            ablnIsCheck = aintIdIndex >= aoCharArray[aiStepRow - 1][aiStepColum - 1].Level && aintIdIndex <= aoCharArray[aiStepRow - 1][aiStepColum - 1].Ticks;

            //条件あり
            if (ablnIsCheck)
            {
                aintIndex[0] = aiStepRow;
                aintIndex[1] = aiStepColum;
            }

            // Adds each visited cell's length, Ticks - Level + 1 (for example 3 for a cell from 4
            // to 6); the scan also stops at the end of a row if this running total is exactly
            // zero.
            aiRetryIdx += aoCharArray[aiStepRow - 1][aiStepColum - 1].Ticks - (aoCharArray[aiStepRow - 1][aiStepColum - 1].Level - 1);
            bool ablnIsFlipX = (aiRetryIdx == 0);

            // A hit or the third column ends the row. After a hit in mid-row the row counter still
            // advances before the loop breaks, and the row counter passing the list size also ends
            // the scan.
            if (ablnIsCheck ||
                aiStepColum >= 3)
            {
                //改行
                aiStepColum = 0;
                aiStepRow++;

                if (ablnIsCheck ||
                    ablnIsFlipX ||
                    aiStepRow > aiLow)
                {
                    break;
                }
            }
        }

        // A position past the largest end, or one that no visited cell covers, yields 'P'; a hit
        // reads the glyph from the recorded cell through PickGlyph.
        if (aintIdIndex > aiTotSize)
        { return 'P'; }
        //条件あり
        if (ablnIsCheck)
        {
            return PickGlyph(aintIdIndex, aoCharArray[aintIndex[0] - 1][aintIndex[1] - 1]);
        }
        return 'P';
    }

    /// <summary>文字列の生成</summary>
    public static void FillGlyphs(char achrCenter, char achrChangeBeforeChar, int ailoopCount, bool ablnIsReverse, char achrConvert01, char achrConvert02, ref char[] aculArray)
    {
        bool
            ablnIsRaise, ablnIsSecond;

        // Every slot starts as 'Z' before being overwritten below.
        for (int var = 0; var < aculArray.Length; var++)
        {
            aculArray[var] = 'Z';
        }

        // 'S' selects a forward step in CombineGlyphs, and any other character selects a reverse
        // step.
        ablnIsRaise = (achrConvert01 == 'S');
        ablnIsSecond = (achrConvert02 == 'S');

        for (int var = 0; var < aculArray.Length; var++)
        {
            // Only when the count is exactly 1, the first position of the layout, is the seed
            // glyph itself stored; otherwise every slot is derived from the one before.
            if (ailoopCount == 1)
            {
                aculArray[var] = achrChangeBeforeChar;
                ++ailoopCount;
                continue;
            }

            // The parity of the running position picks which flag drives the step, and the reverse
            // flag swaps the pairing. Not reversed, with 'S' first and 'D' second, position 6
            // steps forward and position 7 steps in reverse.
            if (ablnIsReverse)
            {
                if (ailoopCount % 2 != 0)
                {
                    aculArray[var] = CombineGlyphs(achrCenter, achrChangeBeforeChar, ablnIsRaise);
                }
                else
                {
                    aculArray[var] = CombineGlyphs(achrCenter, achrChangeBeforeChar, ablnIsSecond);
                }
            }
            else
            {
                if (ailoopCount % 2 != 0)
                {
                    aculArray[var] = CombineGlyphs(achrCenter, achrChangeBeforeChar, ablnIsSecond);
                }
                else
                {
                    aculArray[var] = CombineGlyphs(achrCenter, achrChangeBeforeChar, ablnIsRaise);
                }
            }
            // Each slot becomes the base for the next, chaining the steps across all slots while
            // the position count advances by one.
            achrChangeBeforeChar = aculArray[var];
            ++ailoopCount;
        }
    }

    /// <summary>レイアウト作成</summary>
    public static void BuildLayout(CalcMode amMode, int aiStep, int aiRowCount, bool ablnIsFlipX,
        string astrFirst, int aiFirst, string astrSecond, int aiSecond,
        string astrThird, int aiThird, string astrFourth, int aiFourth,
        out CounterSet aoCounters, out List<TrackCell[]> alsCells)
    {
        char[] chrGlyphs = new char[4];
        int
            iCountX = 0,
            iCountY = 0,
            iCountStep = 0,
            iOffset = 0,
            iPrevRow = 1,
            iPrevColumn = 1,
            iPosition = 1,
            iLimit;
        bool blnIsFlip = false;
        char chrCenter, chrBefore, chrConvert01, chrConvert02;

        // Only the first character of astrFirst is used as the center glyph; an empty string makes
        // this index throw.
        chrCenter = astrFirst[0];
        // Upper bound on positions: section sizes 2, 1, 0, 0 with 3 rows give (2 + 1) * 3 + 0 + 1
        // = 10. Rows reached after the position passes this bound are added but left unfilled.
        iLimit = (aiFirst + aiSecond) * aiRowCount + (aiThird + aiFourth) * aiRowCount + 1;
        chrBefore = MapGlyph(amMode, ablnIsFlipX, chrCenter, aiStep);
        alsCells = new List<TrackCell[]>(aiRowCount);
        aoCounters = new CounterSet();
        // First and Third form the X pair and Second and Fourth the Y pair. They yield the counts
        // for column 0 (X), column 1 (steps) and column 2 (Y), plus the flag that sets column 1's
        // counter and step pattern.
        ResolveSpan(aiFirst, aiSecond, aiThird, aiFourth, ref iCountX, ref iCountY, ref iCountStep, ref blnIsFlip);

        for (int iRow = 1; iRow <= aiRowCount; iRow++)
        {
            // Every row gets three new cells before any filling, so the list always ends with
            // aiRowCount rows even when later rows are skipped.
            TrackCell[] aoRow = new TrackCell[3];
            for (int iCell = 0; iCell < aoRow.Length; iCell++)
            {
                aoRow[iCell] = new TrackCell();
            }
            alsCells.Add(aoRow);

            if (iPosition > iLimit)
            {
                continue;
            }

            if (iCountX > 0)
            {
                chrConvert01 = 'S';
                chrConvert02 = 'S';
                aoCounters.PrimaryCount = iCountX;
                if (iPosition > 1)
                {
                    // Continues the chain from the glyph at the last position of the most recently
                    // filled cell, which may lie in the previous row.
                    chrBefore = PickGlyph(iPosition - 1, alsCells[iPrevRow - 1][iPrevColumn - 1]);
                }
                FillGlyphs(chrCenter, chrBefore, iPosition, ablnIsFlipX, chrConvert01, chrConvert02, ref chrGlyphs);
                aoRow[0].Level = iPosition;
                // Odd starts store the glyphs with Start/End and Mid/Fill swapped; PickGlyph
                // undoes this by checking the parity of Level.
                if (iPosition % 2 == 0)
                {
                    aoRow[0].Start = chrGlyphs[0];
                    aoRow[0].End = chrGlyphs[1];
                    aoRow[0].Mid = chrGlyphs[2];
                    aoRow[0].Fill = chrGlyphs[3];
                }
                else
                {
                    aoRow[0].End = chrGlyphs[0];
                    aoRow[0].Start = chrGlyphs[1];
                    aoRow[0].Fill = chrGlyphs[2];
                    aoRow[0].Mid = chrGlyphs[3];
                }
                // Each end is the row offset plus twice the cumulative counts, plus one. With
                // counts X 2, steps 1 and Y 0, row 1 covers 1-5 and 6-7, and row 2 (offset 6)
                // covers 8-11 and 12-13.
                aoRow[0].Ticks = iOffset + iCountX * 2 + 1;
                iPosition = aoRow[0].Ticks + 1;
                iPrevRow = iRow;
                iPrevColumn = 1;
            }

            // The flip flag from ResolveSpan decides whether the step column fills the tertiary or
            // secondary counter and which parity steps forward.
            if (iCountStep > 0)
            {
                if (blnIsFlip)
                {
                    chrConvert01 = 'D';
                    chrConvert02 = 'S';
                    aoCounters.TertiaryCount = iCountStep;
                }
                else
                {
                    chrConvert01 = 'S';
                    chrConvert02 = 'D';
                    aoCounters.SecondaryCount = iCountStep;
                }
                // Unlike column 0, this reads back the previous glyph only when the position
                // exceeds 2; otherwise the current chrBefore is kept.
                if (iPosition > 2)
                {
                    chrBefore = PickGlyph(iPosition - 1, alsCells[iPrevRow - 1][iPrevColumn - 1]);
                }
                aoRow[1].Level = iPosition;
                FillGlyphs(chrCenter, chrBefore, iPosition, ablnIsFlipX, chrConvert01, chrConvert02, ref chrGlyphs);
                if (iPosition % 2 == 0)
                {
                    aoRow[1].Start = chrGlyphs[0];
                    aoRow[1].End = chrGlyphs[1];
                    aoRow[1].Mid = chrGlyphs[2];
                    aoRow[1].Fill = chrGlyphs[3];
                }
                else
                {
                    aoRow[1].End = chrGlyphs[0];
                    aoRow[1].Start = chrGlyphs[1];
                    aoRow[1].Fill = chrGlyphs[2];
                    aoRow[1].Mid = chrGlyphs[3];
                }
                aoRow[1].Ticks = iOffset + (iCountX * 2 + iCountStep * 2) + 1;
                iPosition = aoRow[1].Ticks + 1;
                iPrevRow = iRow;
                iPrevColumn = 2;
            }

            if (iCountY > 0)
            {
                chrConvert01 = 'D';
                chrConvert02 = 'D';
                aoCounters.QuaternaryCount = iCountY;
                if (iPosition > 2)
                {
                    chrBefore = PickGlyph(iPosition - 1, alsCells[iPrevRow - 1][iPrevColumn - 1]);
                }
                FillGlyphs(chrCenter, chrBefore, iPosition, ablnIsFlipX, chrConvert01, chrConvert02, ref chrGlyphs);
                aoRow[2].Level = iPosition;
                if (iPosition % 2 == 0)
                {
                    aoRow[2].Start = chrGlyphs[0];
                    aoRow[2].End = chrGlyphs[1];
                    aoRow[2].Mid = chrGlyphs[2];
                    aoRow[2].Fill = chrGlyphs[3];
                }
                else
                {
                    aoRow[2].End = chrGlyphs[0];
                    aoRow[2].Start = chrGlyphs[1];
                    aoRow[2].Fill = chrGlyphs[2];
                    aoRow[2].Mid = chrGlyphs[3];
                }
                aoRow[2].Ticks = iOffset + (iCountX * 2 + iCountStep * 2 + iCountY * 2) + 1;
                iPosition = aoRow[2].Ticks + 1;
                iPrevRow = iRow;
                iPrevColumn = 3;
            }

            // The next row's offset is twice the total of all three counts times the rows done so
            // far. As a result, the first filled cell of the layout spans one more position than
            // its counterparts in later rows.
            iOffset = (iCountX + iCountStep + iCountY) * 2 * iRow;
        }
    }

    /// <summary>ブロック配列の初期化</summary>
    public static void InitializeCells(ref TrackCell[] aoCells)
    {
        for (int iCell = 0; iCell < aoCells.Length; iCell++)
        {
            aoCells[iCell] = new TrackCell();
        }
    }

    /// <summary>ブロック表の初期化</summary>
    public static void InitializeGrid(ref TrackCell[][] aoGrid)
    {
        // Replaces every row with a fresh three-cell array of newly constructed cells, discarding
        // whatever rows were there.
        for (int iRow = 0; iRow < aoGrid.Length; iRow++)
        {
            aoGrid[iRow] = new TrackCell[3];
            InitializeCells(ref aoGrid[iRow]);
        }
    }
}
