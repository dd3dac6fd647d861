/*
 * Lays out the four slots of the page as a row of equal-sized boxed text columns on a Graphics
 * surface, and measures that row beforehand. DrawTable and MeasureTable read the slots and the
 * bold 14pt font the same way, so the size MeasureTable returns covers what DrawTable draws from a
 * given point.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;

/// <summary>
/// 機械仕様抽象クラス
/// </summary>
/// <typeparam name="T">クラスパラメータ</typeparam>
public abstract class TableRenderer<T> : SketchRenderer where T : SlotSet ,new()
{
    private T page;

    /// <summary>
    /// 画像生成抽象クラスのコンストラクタ
    /// </summary>
    public TableRenderer() => Page = new T();

    /// <summary>
    /// 機械仕様パラメータ
    /// </summary>
    public T Page
    {
        get => page;
        set => page = value;
    }
    /// <summary>
    /// 指定された要素の画像を描画する
    /// </summary>
    /// <param name="pt">座標</param>
    /// <param name="g">グラフィック</param>
    protected void DrawTable(Point pt, Graphics g)
    {
        var fontName = ResolveFont(true).Name;
        var literal = new string[4][];
        literal[0] = Page.FirstSlot.GetLiteral();
        literal[1] = Page.SecondSlot.GetLiteral();
        literal[2] = Page.ThirdSlot.GetLiteral();
        literal[3] = Page.FourthSlot.GetLiteral();
        var fnt = new Font(fontName, 14f, FontStyle.Bold);
        // Every column gets the widest column's width plus 10 pixels of padding, so the boxes line
        // up in a uniform grid.
        var maxWidth = literal.Max(x => MeasureMaxWidth(x, g, fnt)) + 10;
        var maxHeight = literal.Max(x => MeasureMaxHeight(x, g, fnt));
        // Height is one line height times the longest column's line count; for example, columns of
        // 2, 3, 1 and 3 lines give three rows.
        var sz = new SizeF(maxWidth, maxHeight * literal.Max(x => x.Length));
        var rect = new Rectangle(pt, sz.ToSize());
        for (int i = 0; i < literal.Length; ++i)
        {
            // Each box is drawn at the full table height even when its slot has fewer lines.
            g.DrawRectangle(Pens.Black, rect);
            for (int j = 0; j < literal[i].Length; ++j)
                g.DrawString(literal[i][j], fnt, Brushes.Black, PointF.Add(rect.Location, new SizeF(0, maxHeight * j)));
            // The next column starts one box width plus a 10 pixel gap to the right.
            rect.Location = Point.Add(rect.Location, new Size((int)maxWidth + 10, 0));
        }
    }
    /// <summary>
    /// 指定された要素の画像サイズを返す
    /// </summary>
    /// <param name="g">グラフィック</param>
    /// <returns>要素の画像サイズ</returns>
    protected SizeF MeasureTable(Graphics g)
    {
        var fontName = ResolveFont(true).Name;
        var literal = new string[4][];
        literal[0] = Page.FirstSlot.GetLiteral();
        literal[1] = Page.SecondSlot.GetLiteral();
        literal[2] = Page.ThirdSlot.GetLiteral();
        literal[3] = Page.FourthSlot.GetLiteral();
        var fnt = new Font(fontName, 14f, FontStyle.Bold);
        var maxWidth = literal.Max(x => MeasureMaxWidth(x, g, fnt)) + 10;
        var maxHeight = literal.Max(x => MeasureMaxHeight(x, g, fnt));
        // Four boxes plus the three 10 pixel gaps between them match the step DrawTable advances
        // by.
        var width = maxWidth * 4 + 30;
        var height = maxHeight * literal.Max(x => x.Length);
        return new SizeF(width, height);
    }
}
/// <summary>
/// 機械仕様例外クラス
/// </summary>
public class RenderException : Exception
{
    /// <summary>
    /// 機械仕様例外クラスのコンストラクタ
    /// </summary>
    public RenderException() : base("未設定です。")
    { }
}
