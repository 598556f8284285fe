/*
 * Turns a source file into generated code. ProcessRequest reads the file at FilePath, parses it
 * into a GIMachine, serializes that machine to XML, and applies an XSLT stylesheet named after
 * LanguageCode, found in the folder of the running assembly. The result is written to
 * OutputFilePath, then read back and printed to the console. The constructor supplies defaults, so
 * callers set properties before calling ProcessRequest.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;

using GIMachineGenerator;

namespace GIGen
{
    public class ParseRequest
    {
        private string _folderPath = "";

        public string FilePath
        {
            get;
            set;
        }

        public string LanguageCode
        {
            get;
            set;
        }

        public string OutputFilePath
        {
            get;
            set;
        }

        public string MachineName
        {
            get;
            set;
        }

        public ParseRequest()
        {
            string exePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            // The trailing separator is kept so the stylesheet path can be built by plain
            // concatenation; for example "/opt/gigen/GIGen.exe" gives "/opt/gigen/", so the
            // default language looks for "/opt/gigen/javascript.xslt".
            _folderPath = exePath.Substring(0, exePath.LastIndexOf(Path.DirectorySeparatorChar) + 1);

            this.FilePath = "";
            this.LanguageCode = "javascript";
            this.OutputFilePath = "";
            this.MachineName = "oGIMachine";
        }

        public void ProcessRequest()
        {            
            string xsltPath = String.Format("{0}{1}.xslt", _folderPath, LanguageCode);

            if (File.Exists(xsltPath))
            {
                StreamReader sourceReader = new StreamReader(FilePath);
                string gigenSource = sourceReader.ReadToEnd();
                sourceReader.Close();

                GIGenParser parser = new GIGenParser();
                GIMachine machine = parser.ParseGIGenSource(gigenSource, MachineName);

                // A null machine ends the request before the output file is opened, so nothing is
                // written.
                if (machine == null)
                {
                    Console.WriteLine("No machine generated... please check your code.");
                    return;
                }

                XmlDocument machineXML = new XmlDocument();
                // With no resolver, loading the machine XML does not fetch external resources such
                // as DTDs.
                machineXML.XmlResolver = null;
                machineXML.LoadXml(machine.ToXML());

                // Load the xslt file to perform the transformation.
                XslCompiledTransform xsltTransform = new XslCompiledTransform();
                xsltTransform.Load(xsltPath);

                // Specify the output xml file path.
                StreamWriter outputWriter = new StreamWriter(OutputFilePath);

                // Set the parameters
                XsltArgumentList paramList = new XsltArgumentList();
                // The stylesheet gets the machine name as parameter "MachineName" with an empty
                // namespace URI.
                paramList.AddParam("MachineName", "", MachineName);

                // Do the transformation
                try
                {
                    xsltTransform.Transform(machineXML, paramList, outputWriter);
                }
                finally
                {
                    // Closing in finally releases and flushes the output file even when the
                    // transform throws, and it must happen before the file is reopened for
                    // reading.
                    outputWriter.Close();
                }

                // Output the generated code on the console
                StreamReader outputReader = new StreamReader(OutputFilePath);
                Console.WriteLine(outputReader.ReadToEnd());
                outputReader.Close();
            }
            else
            {
                // When the stylesheet is missing, neither the source nor the output file is
                // touched.
                Console.WriteLine(String.Format("Error: No transformation XSLT found for language '{0}'",
                    LanguageCode));
            }
        }
    }
}
