// Stand-in for the Excel interop assembly: only the type that BarcodeXLLUPCE uses.
namespace Microsoft.Office.Interop.Excel {
    /// <summary>
    ///   Excel's application object
    /// </summary>
    public interface _Application { }
}
