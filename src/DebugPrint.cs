/*
 * Collects log messages in a static DataTable and shows them in an optional WPF RichTextBox, each
 * paragraph led by a notes, warning or error icon in black, blue or red. The DebugLevel mask
 * decides whether a message is kept at all, and the ShowLevel mask decides only which kept rows
 * are drawn. Refresh can therefore redraw the whole history after ShowLevel changes. OutputText
 * must be set before logging, because OutputDebugString returns without storing anything while it
 * is null. Clear either empties the table or keeps the Parse rows, then redraws.
 */
using System;
using System.Data;
using System.Reflection;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Common
{
    public static class DebugPrint
    {
        /// <summary>
        /// Bit mask ANDed with each message's level; any overlap lets the message through. The
        /// static constructor starts it at 255, the low eight bits.
        /// </summary>
        public static long DebugLevel { get; set; }

        public static RichTextBox OutputText { get; set; }

        public static ShowWarningLevel ShowLevel { get; set; }

        /// <summary>
        /// Icons decoded once in the static constructor and shared by every paragraph.
        /// </summary>
        private static BitmapSource biNotes;
        private static BitmapSource biWarning;
        private static BitmapSource biError;
        private static DataTable dtOutput;

        static DebugPrint()
        {
            DebugLevel = 255L;
            ShowLevel = ShowWarningLevel.All;
            dtOutput = new DataTable();
            dtOutput.Columns.Add("DebugLevel", typeof(DebugLevel));
            dtOutput.Columns.Add("WarningLevel", typeof(WarningLevel));
            dtOutput.Columns.Add("Message", typeof(string));
            // Runs once, on first use of the class. A missing image makes the cast yield null and
            // GetHbitmap throw, which surfaces as a TypeInitializationException on every later use
            // of the class.
            ResourceManager resourceManager = new ResourceManager("Common.resource", Assembly.GetExecutingAssembly());
            biNotes = Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)resourceManager.GetObject("notes.png")).GetHbitmap(), IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            biWarning = Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)resourceManager.GetObject("warning.png")).GetHbitmap(), IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            biError = Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)resourceManager.GetObject("error.png")).GetHbitmap(), IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }

        /// <summary>
        /// With LeaveParse, only rows whose DebugLevel has bit 1 set survive; without it, every row
        /// goes. The box is redrawn in both cases.
        /// </summary>
        public static void Clear(bool LeaveParse)
        {
            if (LeaveParse)
            {
                int rowCount = dtOutput.Rows.Count;
                // After a removal the next row slides into index i, so i and rowCount step back to
                // examine it and stop at the shorter end.
                for (int i = 0; i < rowCount; i++)
                {
                    DataRow dataRow = dtOutput.Rows[i];
                    if ((((int)dataRow["DebugLevel"]) & (int)Common.DebugLevel.Parse) == 0)
                    {
                        dtOutput.Rows.Remove(dataRow);
                        i--;
                        rowCount--;
                    }
                }
            }
            else
            {
                dtOutput.Rows.Clear();
            }
            Refresh();
        }

        /// <summary>
        /// Only OutputDebugString calls this, after its guards pass.
        /// </summary>
        private static void Add2DataTable(DebugLevel level, WarningLevel warning, string strMessage)
        {
            DataRow dataRow = dtOutput.NewRow();
            dataRow["DebugLevel"] = level;
            dataRow["WarningLevel"] = warning;
            dataRow["Message"] = strMessage;
            dtOutput.Rows.Add(dataRow);
        }

        public static void Refresh()
        {
            if (OutputText != null)
            {
                // Rebuilds from the table rather than appending, so rows hidden earlier by
                // ShowLevel appear once the mask includes them. A level outside the three cases
                // gets no icon and no colour of its own.
                OutputText.Document.Blocks.Clear();
                int showMask = (int)ShowLevel;
                foreach (DataRow row in dtOutput.Rows)
                {
                    WarningLevel warningLevel = (WarningLevel)row["WarningLevel"];
                    string text = row["Message"].ToString();
                    if ((showMask & (int)warningLevel) == 0)
                    {
                        continue;
                    }
                    System.Windows.Controls.Image image = new System.Windows.Controls.Image();
                    Paragraph paragraph = new Paragraph();
                    switch (warningLevel)
                    {
                        case WarningLevel.Notes:
                            image.Source = biNotes;
                            paragraph.Foreground = Brushes.Black;
                            break;
                        case WarningLevel.Warning:
                            image.Source = biWarning;
                            paragraph.Foreground = Brushes.Blue;
                            break;
                        case WarningLevel.Error:
                            image.Source = biError;
                            paragraph.Foreground = Brushes.Red;
                            break;
                    }
                    image.Width = 10.0;
                    image.Margin = new Thickness(0.0, 0.0, 3.0, 0.0);
                    paragraph.Inlines.Add(image);
                    paragraph.Inlines.Add(text);
                    OutputText.Document.Blocks.Add(paragraph);
                    OutputText.ScrollToEnd();
                }
            }
        }

        public static void OutputDebugString(DebugLevel level, WarningLevel warning, string strMessage)
        {
            // Cast to long so the enum can be masked against the long DebugLevel; a level with no
            // bit in common gives 0 and is dropped.
            if ((DebugLevel & (long)level) <= 0 || OutputText == null)
            {
                return;
            }
            if (((int)ShowLevel & (int)warning) != 0)
            {
                // Same paragraph layout as Refresh; a change to icons or colours has to be made in
                // both places to keep live and redrawn output alike.
                System.Windows.Controls.Image image = new System.Windows.Controls.Image();
                Paragraph paragraph = new Paragraph();
                switch (warning)
                {
                    case WarningLevel.Notes:
                        image.Source = biNotes;
                        paragraph.Foreground = Brushes.Black;
                        break;
                    case WarningLevel.Warning:
                        image.Source = biWarning;
                        paragraph.Foreground = Brushes.Blue;
                        break;
                    case WarningLevel.Error:
                        image.Source = biError;
                        paragraph.Foreground = Brushes.Red;
                        break;
                }
                image.Width = 10.0;
                image.Margin = new Thickness(0.0, 0.0, 3.0, 0.0);
                paragraph.Inlines.Add(image);
                paragraph.Inlines.Add(strMessage);
                OutputText.Document.Blocks.Add(paragraph);
                OutputText.ScrollToEnd();
            }
            // Stored even when ShowLevel hid it, so a later Refresh can show it.
            Add2DataTable(level, warning, strMessage);
        }

        /// <summary>
        /// Selects the first paragraph of the box whose text contains strMessage and brings it into
        /// view.
        /// </summary>
        public static void JumpToOutput(string strMessage)
        {
            if (OutputText != null)
            {
                foreach (Block block in OutputText.Document.Blocks)
                {
                    TextRange textRange = new TextRange(block.ContentStart, block.ContentEnd);
                    // An empty strMessage matches the first paragraph; a null one makes Contains
                    // throw ArgumentNullException.
                    if (textRange.Text.Contains(strMessage))
                    {
                        block.BringIntoView();
                        OutputText.Selection.Select(block.ContentStart, block.ContentEnd);
                        break;
                    }
                }
            }
        }
    }
}
