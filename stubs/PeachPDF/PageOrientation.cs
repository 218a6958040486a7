// Stand-in for PeachPDF (see PeachPDF.cs).
namespace PeachPDF.PdfSharpCore;

public enum PageOrientation { Portrait, Landscape }
