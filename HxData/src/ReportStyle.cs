/*
 * Lays out a landscape report page: a header, a centred footer, and one four-column table holding
 * a head row and a content row, added through a chapter. Render rotates the page, builds the
 * footer first because its height limits the usable page height, and sizes the first two columns
 * from the measured title and subtitle text. It then calls centrarTableHead, which returns the
 * head row's tallest item by ref, and centrarTableLines, which uses that height to size the main
 * image. The original page size is set back at the end.
 */
using System;
using iTextSharp.text;
using iTextSharp.text.rtf.headerfooter;

public class ReportStyle : DocumentWriterBase2
{
  /// <summary>
  /// Font size in points, used both for the fonts and for the width measurements in
  /// getAnchoMaxReferencia.
  /// </summary>
  private static int _tamañoFonts = 10;
  /// <summary>
  /// Used only as the point size of _fontValor.
  /// </summary>
  private static int _tamañoMargin = 1;
  Font _fontCampo;
  Font _fontValor;
  Font _fontObservacionesTitulo;
  /// <summary>
  /// Created once per instance, so each Render call adds another table to the same chapter before
  /// adding the chapter to the document.
  /// </summary>
  Chapter _chapter;

  public ReportStyle()
  {
    _fontCampo = new Font(ReportContext.BaseFont, _tamañoFonts);
    _fontValor = new Font(ReportContext.BaseFont, _tamañoMargin);
    _fontObservacionesTitulo = new Font(ReportContext.BaseFont, _tamañoFonts, Font.BOLD);
    _chapter = new Chapter(1);
  }

  public override void Render(ReportContext context, Document document, PlatecoilDocument pdf)
  {
    float anchoDisponible, anchoImagen, anchoEspacio, anchoDescripcion, anchoCantidad, anchoTexto;
    Paragraph encabezado;
    RtfHeaderFooter footer;
    Table tabla;

    // La página se establece en horizontal y al final se restaura
    var rectanguloHoja = new Rectangle(document.PageSize);

    document.SetPageSize(document.PageSize.Rotate());

    float alturaEncabezado = 0f;
    float alturaFooter = 0f;

    #region Encabezado del documento
    encabezado = new Paragraph(new Chunk());
    {
      encabezado.Leading = -1;
      encabezado.Font = _fontValor;

      footer = new RtfHeaderFooter(encabezado);

      document.Header = footer;
    }
    #endregion

    #region Pie del documento
    document.Footer = iniciarPieDocumento(pdf, ref alturaFooter, document);
    #endregion

    anchoDisponible = document.PageSize.Width - document.LeftMargin - document.RightMargin;

    // The footer height is subtracted twice, on top of the top and bottom margins.
    float heightDisponibleHoja = document.PageSize.Height - (document.TopMargin + document.BottomMargin + 2 * alturaFooter);

    anchoImagen = 0f;
    anchoEspacio = 25f;
    anchoDescripcion = 50f;
    anchoCantidad = 25f;

    // Both rows fill exactly four columns: the head row has a two-column image, the description
    // and a last cell, and the content row has text plus a three-column image.
    tabla = new Table(4);
    {
      tabla.Border = Rectangle.BOX;

      tabla.DefaultCellBorder = Rectangle.NO_BORDER;

      tabla.Width = 100f;
    }

    // Converts the widest text, in points, into a percentage of the usable width, the same unit as
    // the other column widths.
    anchoTexto = getAnchoMaxReferencia(pdf) / anchoDisponible * 100f;

    // In both branches the image and space columns add up to 25, so the widths always total 100.
    // For example, with 720 usable points and a 108-point text width, anchoTexto is 15, which
    // gives widths of 17, 8, 50 and 25.
    if (anchoTexto < anchoEspacio - 2f)
    {
      anchoImagen = anchoTexto + 2f;
      anchoEspacio -= anchoTexto + 2f;
    }
    else
    {
      anchoImagen = 24f;
      anchoEspacio = 1f;
    }

    tabla.Widths = new float[] { anchoImagen, anchoEspacio, anchoDescripcion, anchoCantidad };

    centrarTableHead(anchoDisponible, anchoImagen, anchoEspacio, anchoDescripcion, anchoCantidad, ref alturaEncabezado, ref tabla, pdf);

    centrarTableLines(anchoDisponible, heightDisponibleHoja, anchoImagen, anchoEspacio, anchoDescripcion, anchoCantidad, alturaEncabezado, ref tabla, pdf);

    _chapter.Add(tabla);

    document.Add(_chapter);

    document.SetPageSize(rectanguloHoja);
  }

  private float getAnchoMaxReferencia(PlatecoilDocument pdf)
  {
    float anchoMax;

    float anchoEspacioAlfanumerico = _fontCampo.BaseFont.GetWidthPoint(' ', _tamañoFonts);

    // Measures the title in the bold font plus one space width, and the subtitle below in the
    // regular font plus three spaces. These are the fonts centrarTableLines uses, so the first
    // column fits the rendered text.
    anchoMax = _fontObservacionesTitulo.BaseFont.GetWidthPoint(String.Format(StringTable.GetText2(35637), RtfTextExtensions.JoinLines<FieldKey>(pdf.Summary.Fields, FieldKey.Title, "")), _tamañoFonts) + 1 * anchoEspacioAlfanumerico;

    float anchoSubtitulo = _fontCampo.BaseFont.GetWidthPoint(String.Format(StringTable.GetText2(35637), RtfTextExtensions.JoinLines<FieldKey>(pdf.Summary.Fields, FieldKey.Subtitle, "")), _tamañoFonts) + 3 * anchoEspacioAlfanumerico;

    if (anchoSubtitulo > anchoMax)
    {
      anchoMax = anchoSubtitulo;
    }

    // Adds five points of slack to the wider of the two texts.
    return anchoMax + 5;
  }

  private RtfHeaderFooter iniciarPieDocumento(PlatecoilDocument pdf, ref float altura, Document document)
  {
    try
    {
      // The estimated height is the font size times the number of footer lines. If reading the
      // lines throws, the height falls back to zero.
      altura = _fontCampo.CalculatedSize * pdf.Summary.Fields[FieldKey.Footer].Length;
    }
    catch (Exception)
    {
      altura = 0f;
    }

    Table tabla = new Table(1);

    {
      tabla.Width = 100;
      tabla.DefaultCellBorder = Rectangle.NO_BORDER;
    }

    var paragraph = new Paragraph(RtfTextExtensions.JoinLines<FieldKey>(pdf.Summary.Fields, FieldKey.Footer, StringTable.GetText2(20403)), _fontCampo);
    paragraph.Leading = _tamañoFonts * -1;

    {
      var cellPie = new Cell(paragraph);
      cellPie.HorizontalAlignment = Element.ALIGN_CENTER;
      cellPie.VerticalAlignment = Element.ALIGN_BOTTOM;
      tabla.AddCell(cellPie);
    }

    var footer = new RtfHeaderFooter(tabla);
    // Places the footer at the document's bottom margin.
    footer.FooterBottom = document.BottomMargin;

    return footer;
  }

  private void centrarTableHead(float anchoDisponible, float anchoImagen, float anchoEspacio, float anchoDescripcion, float anchoCantidad, ref float alturaMax, ref Table tablaCreada, PlatecoilDocument pdf)
  {
    Image imagenLateral = pdf.SideImage;
    Image imagenInferior = pdf.BottomImage;

    {
      // Because the first two columns always total 25 percent, the side image is fitted to just
      // under a quarter of the usable width, which is 179.28 points at 720.
      float anchoCelda = anchoDisponible * ((anchoImagen + anchoEspacio - 0.1f) / 100f);

      imagenLateral.ScaleToFit(anchoCelda, 56.7f);

      // alturaMax records the tallest of the side image, the description text and the bottom
      // image. Render receives it as the head row height.
      if (imagenLateral.ScaledHeight > alturaMax)
      {
        alturaMax = imagenLateral.ScaledHeight;
      }

      var cellImagen = new Cell(imagenLateral);

      cellImagen.Colspan = 2;

      cellImagen.VerticalAlignment = Element.ALIGN_MIDDLE;

      tablaCreada.AddCell(cellImagen);
    }

    var paragraphDescripcion = new Paragraph(RtfTextExtensions.JoinLines<FieldKey>(pdf.Summary.Fields, FieldKey.Description, StringTable.GetText2(20403)), pdf.BodyFont);

    paragraphDescripcion.Leading = pdf.FontSize * -1;

    var cellDescripcion = new Cell(paragraphDescripcion);

    cellDescripcion.HorizontalAlignment = Element.ALIGN_CENTER;

    cellDescripcion.VerticalAlignment = Element.ALIGN_MIDDLE;

    float alturaTexto = 0f;

    // The text height is the body font size times the number of description lines. If this throws,
    // the height stays zero.
    try
    {
      float tamañoFuente = pdf.BodyFont.CalculatedSize;
      int lineas = pdf.Summary.Fields[FieldKey.Description].Length;
      alturaTexto = tamañoFuente * lineas;
    }
    catch (Exception) { }

    if (alturaTexto > alturaMax)
    {
      alturaMax = alturaTexto;
    }

    // Without a bottom image, an empty cell fills the fourth column, and the method returns before
    // that image can raise alturaMax.
    if (imagenInferior == null)
    {
      tablaCreada.AddCell(cellDescripcion);
      tablaCreada.AddCell(new Cell());
      return;
    }

    float anchoImagenInferior = anchoDisponible * (anchoCantidad / 100f);

    imagenInferior.ScaleToFit(anchoImagenInferior, 56.7f);

    if (imagenInferior.ScaledHeight > alturaMax)
    {
      alturaMax = imagenInferior.ScaledHeight;
    }

    var cellImagenInferior = new Cell(imagenInferior);

    cellImagenInferior.VerticalAlignment = Element.ALIGN_MIDDLE;

    tablaCreada.AddCell(cellDescripcion);

    tablaCreada.AddCell(cellImagenInferior);
  }

  private void centrarTableLines(float anchoDisponible, float altoMax, float anchoImagen, float anchoEspacio, float anchoDescripcion, float anchoCantidad, float alturaEncabezado, ref Table tablaCreada, PlatecoilDocument pdf)
  {
    Image imagen = pdf.Summary.MainImage;

    // The main image gets whatever height the head row leaves of the usable page height.
    float altoImagen = altoMax - alturaEncabezado;

    // The width covers the last three columns that the image spans, which is 83 percent in the
    // example above.
    float anchoImagenPrincipal = anchoDisponible * ((anchoEspacio + anchoDescripcion + anchoCantidad) / 100f);

    imagen.ScaleToFit(anchoImagenPrincipal, altoImagen);

    var chunkTitulo = new Chunk(RtfTextExtensions.JoinLines<FieldKey>(pdf.Summary.Fields, FieldKey.Title, StringTable.GetText2(2013)), _fontObservacionesTitulo);

    var chunkSubtitulo = new Chunk(RtfTextExtensions.JoinLines<FieldKey>(pdf.Summary.Fields, FieldKey.Subtitle, StringTable.GetText2(2013)), _fontCampo);

    {
      var paragraph = new Paragraph(StringTable.GetText2(98630));

      paragraph.Leading = -10.5f;

      paragraph.Add(chunkTitulo);

      paragraph.Add(new Chunk(StringTable.GetText2(98637), paragraph.Font));

      paragraph.Add(chunkSubtitulo);

      var cellTexto = new Cell(paragraph);

      cellTexto.Border = Rectangle.TOP_BORDER;

      var cellImagen = new Cell(imagen);

      cellImagen.Colspan = 3;

      cellImagen.HorizontalAlignment = Element.ALIGN_CENTER;

      cellImagen.VerticalAlignment = Element.ALIGN_MIDDLE;

      cellImagen.Border = Rectangle.TOP_BORDER;

      tablaCreada.AddCell(cellTexto);

      tablaCreada.AddCell(cellImagen);
    }
  }
}
