// Written for this repo in place of the maker's CreatePDF plugin (not in the repo): its shared part.
using System;
using System.Collections.Generic;

namespace Plugin.CreatePDF
{
    /// <summary>
    /// The plugin draws the project report (PDFModel.CreatePDF) with the PDF engine of the phone's OS. That
    /// platform implementation is not in the repo, so this shared part has none: Current throws, as a
    /// plugin's shared assembly does. Off a phone the report is written by PDFModel.CreateSfPDF.
    /// </summary>
    public static class CrossCreatePDF
    {
        public static ICreatePDF Current
        {
            get { throw new NotImplementedException("Plugin.CreatePDF has no implementation for this platform; use PDFModel.CreateSfPDF."); }
        }
    }

    public interface ICreatePDF
    {
        /// <summary>
        /// Writes the report (switching times, settings and options) as a PDF of the app AppName; true when
        /// it was written.
        /// </summary>
        bool CreatePDF(OptionsLabels optionsLabels, OptionsClass options, SWTLabels SWTLabels, List<SWTClass> SWTs, string AppName);
    }
}
