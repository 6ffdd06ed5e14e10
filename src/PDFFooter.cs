/*
 * Draws a decoration layer on an iTextSharp document from its page events: a header band with the
 * stair title and model name when the document opens, and a footer band with a logo and a
 * clickable web link at the end of every page. Both bands are built the same way. Each is a
 * two-column outer table whose cells each hold a one-column inner table, sized to the page width
 * and written at absolute positions onto the writer's direct content, outside the document flow.
 * The header reads its text from GUIManagerViewController.PriceViewController, so that controller
 * must be ready before the document is opened.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using UnityEngine;
using Dalnolor;

namespace Dalnolor
{
    public class PDFFooter : PdfPageEventHelper
    {
        /// <summary>
        /// White 10 pt font, used only for the footer link text.
        /// </summary>
        private iTextSharp.text.Font fontFooterPdfDalnolor = new iTextSharp.text.Font(iTextSharp.text.Font.HELVETICA, 10, iTextSharp.text.Font.NORMAL, new iTextSharp.text.BaseColor(255, 255, 255));
        /// <summary>
        /// Bold 16 pt font, applied to the model name cell, while the 14 pt seletcion font below is
        /// applied to the title cell.
        /// </summary>
        private iTextSharp.text.Font stairNameHeader = new iTextSharp.text.Font(iTextSharp.text.Font.HELVETICA, 16, iTextSharp.text.Font.BOLD, new iTextSharp.text.BaseColor(10, 29, 56));

        private iTextSharp.text.Font seletcion = new iTextSharp.text.Font(iTextSharp.text.Font.HELVETICA, 14, iTextSharp.text.Font.NORMAL, new iTextSharp.text.BaseColor(10, 29, 56));

        /// <summary>
        /// Runs once as the document opens, so the header lands on the first page only; y =
        /// document.Top - 60 places the band's top edge 60 units below the top margin.
        /// </summary>
        public override void OnOpenDocument(PdfWriter writer, Document document)
        {


            PdfPTable tableHeaderTop = new PdfPTable(2);
            PdfPTable table = new PdfPTable(1);
            PdfPTable tableSecondCell = new PdfPTable(1);
            // Runs before titlePdfDocumentStairName is read in the next statements; keep that
            // order.
            GUIManagerViewController.PriceViewController.SetSectionFooterTitle();



            PdfPCell cellStairNameHeader = new PdfPCell(new Phrase(GUIManagerViewController.PriceViewController.titlePdfDocumentStairName, seletcion));
            PdfPCell cellStairName = new PdfPCell(new Phrase(GUIManagerViewController.PriceViewController.FinalStairName().Model.ToString(), stairNameHeader));

            // WriteSelectedRows needs TotalWidth set: the outer table spans the full page and each
            // inner table half of it, e.g. a 595-wide page gives two 297.5 columns.
            tableHeaderTop.TotalWidth = writer.PageSize.Width;
            tableSecondCell.TotalWidth = writer.PageSize.Width / 2;
            table.TotalWidth = writer.PageSize.Width / 2;

            //Color BORDERS
            cellStairName.Border = 0;
            cellStairNameHeader.Border = 0;

            cellStairName.HorizontalAlignment = Element.ALIGN_CENTER;
            cellStairNameHeader.HorizontalAlignment = Element.ALIGN_CENTER;

            cellStairNameHeader.PaddingTop = 12f;
            cellStairName.PaddingTop = 10f;
            // Default cell settings only shape cells that AddCell builds itself, here the outer
            // table's two nested-table cells; the ready-made PdfPCell objects keep their own
            // border, padding and colour, which is why those are set on each one.
            tableHeaderTop.DefaultCell.FixedHeight = 50f;
            tableSecondCell.DefaultCell.FixedHeight = 50f;
            table.DefaultCell.FixedHeight = 50f;
            tableHeaderTop.DefaultCell.Border = 0;
            tableSecondCell.DefaultCell.Border = 0;
            table.DefaultCell.Border = 0;


            tableHeaderTop.DefaultCell.BackgroundColor = new iTextSharp.text.BaseColor(250, 168, 92); // orange
            cellStairNameHeader.BackgroundColor = new iTextSharp.text.BaseColor(250, 168, 92); // orange
            cellStairName.BackgroundColor = new iTextSharp.text.BaseColor(250, 168, 92); // orange
            table.AddCell(cellStairNameHeader);
            tableSecondCell.AddCell(cellStairName);

            tableHeaderTop.AddCell(table);
            tableHeaderTop.AddCell(tableSecondCell);

            // Rows.Count writes every row, and x = 0 starts the band at the left page edge,
            // ignoring the margins.
            tableHeaderTop.WriteSelectedRows(0, tableHeaderTop.Rows.Count, 0, document.Top - 60, writer.DirectContent);
        }


        /// <summary>
        /// Called at the end of every page, so the footer repeats, and the logo is loaded from
        /// Resources and encoded to JPEG again each time.
        /// </summary>
        public override void OnEndPage(PdfWriter writer, Document document)
        {

            base.OnEndPage(writer, document);
            PdfPTable tableFooter = new PdfPTable(2);
            PdfPTable table = new PdfPTable(1);
            PdfPTable tableSecondCell = new PdfPTable(1);

            //Color BORDERS
            tableFooter.DefaultCell.Border = 0;
            table.DefaultCell.Border = 0;
            tableSecondCell.DefaultCell.Border = 0;


            tableFooter.DefaultCell.FixedHeight = 30f;
            table.DefaultCell.FixedHeight = 30f;
            tableSecondCell.DefaultCell.FixedHeight = 30f;



            //Color BG
            tableFooter.DefaultCell.BackgroundColor = new iTextSharp.text.BaseColor(10, 29, 56);

            Texture2D logoTexture = (Texture2D)Resources.Load("StairImagesForPdf/bottom_logo_dalnolor", typeof(Texture2D));
            byte[] imageData = logoTexture.EncodeToJPG();
            iTextSharp.text.Image imgLogo = iTextSharp.text.Image.GetInstance(imageData);




            // The true argument scales the image to fit the cell width.
            PdfPCell cellLogo = new PdfPCell(imgLogo, true);
            cellLogo.Border = 0;
            table.AddCell(cellLogo);




            iTextSharp.text.Chunk linkWww = new iTextSharp.text.Chunk("http://stair-configurator.example/", fontFooterPdfDalnolor);
            // The anchor makes the footer text a clickable link to the same address it shows.
            linkWww.SetAnchor("http://stair-configurator.example/");

            PdfPCell cellphraseWww = new PdfPCell(new iTextSharp.text.Phrase(linkWww));
            cellphraseWww.HorizontalAlignment = Element.ALIGN_CENTER;
            cellphraseWww.VerticalAlignment = 1;
            cellphraseWww.BackgroundColor = new iTextSharp.text.BaseColor(10, 29, 56);
            cellphraseWww.Border = 0;


            tableSecondCell.AddCell(cellphraseWww);

            tableFooter.AddCell(table);
            tableFooter.AddCell(tableSecondCell);
            // Widths are set after the cells are added but before writing, which is all
            // WriteSelectedRows requires.
            tableFooter.TotalWidth = writer.PageSize.Width;
            table.TotalWidth = writer.PageSize.Width / 2;
            tableSecondCell.TotalWidth = writer.PageSize.Width / 2;
            // An end row of -1 means all rows; y = document.Bottom puts the table's top edge at
            // the bottom margin so it is drawn down into the margin, and x = 1 shifts it one unit
            // in from the left edge.
            tableFooter.WriteSelectedRows(0, -1, 1, document.Bottom, writer.DirectContent);


        }

        public override void OnCloseDocument(PdfWriter writer, Document document)
        {
            base.OnCloseDocument(writer, document);
        }
    }
}
