using TORTEZA.Writer.SysWriterCommon;

namespace ExportModule
{
    /// <summary>
    /// The export options screen, which lies outside this module; only its chosen target is held here.
    /// </summary>
    public class ExportOptionView
    {
        public static Settings.ExportAs ExpAs;
    }
}
