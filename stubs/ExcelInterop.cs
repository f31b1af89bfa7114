// Stand-in for Excel's interop assembly (Microsoft.Office.Interop.Excel): the types and members
// that the report calls. Excel is a host program that this machine lacks, and under Mono
// Type.GetTypeFromProgID throws before any of these is reached; they only let the code build.
using System;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlRowCol { xlRows, xlColumns }
    public enum XlChartType { xlColumnClustered }
    public enum XlChartLocation { xlLocationAsNewSheet }
    public enum XlFileFormat { xlOpenXMLWorkbook, xlExcel8 }
    public enum XlSaveAsAccessMode { xlExclusive }

    public interface Application
    {
        Workbooks Workbooks { get; }
        void Quit();
    }

    public class ApplicationClass : Application
    {
        public Workbooks Workbooks
        {
            // Throws NotSupportedException in this stub, unlike Excel, which returns the
            // application's Workbooks collection.
            get { throw new NotSupportedException("Excel is not on this machine."); }
        }

        /// <summary>
        /// Empty body in this stub, unlike Excel, where Quit closes the application.
        /// </summary>
        public void Quit()
        {
        }
    }

    public interface Workbooks
    {
        Workbook Add(object Template);
    }

    public interface Workbook
    {
        Sheets Worksheets { get; }
        void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage, object TextVisualLayout, object Local);
        void Close(object SaveChanges, object Filename, object RouteWorkbook);
    }

    public interface Sheets
    {
        object get_Item(object Index);
    }

    public interface Worksheet
    {
        Range Cells { get; }
        string Name { get; set; }
        object ChartObjects(object Index);
        Range get_Range(object Cell1, object Cell2);
    }

    public interface Range
    {
        object this[object RowIndex, object ColumnIndex] { get; set; }
    }

    public interface ChartObjects
    {
        ChartObject Add(double Left, double Top, double Width, double Height);
    }

    public interface ChartObject
    {
        Chart Chart { get; }
    }

    public interface Chart
    {
        XlRowCol PlotBy { get; set; }
        XlChartType ChartType { get; set; }
        ChartArea ChartArea { get; }
        void SetSourceData(Range Source, object PlotBy);
        void ApplyLayout(int Layout, object ChartType);
        void ChartWizard(object Source, object Gallery, object Format, object PlotBy, object CategoryLabels, object SeriesLabels, object HasLegend, object Title, object CategoryTitle, object ValueTitle, object ExtraTitle);
        Chart Location(XlChartLocation Where, object Name);
    }

    public interface ChartArea
    {
        Font Font { get; }
    }

    public interface Font
    {
        object Name { get; set; }
        object Size { get; set; }
    }
}
