/*
 * Holds a named pattern machine: a list of start states, each linking to the states that may
 * follow it, plus an IsOptional flag that the parser's optional and concatenation operators read.
 * Clone copies the flag and deep-copies every state, and ToXML writes the name followed by the
 * nested element tree of each state.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml;
/* GrammerIntelli - machine specific to grammer
 * 
 * (aggregation of word states used to match word sentence pattern)
 * 
 */
namespace GIMachineGenerator
{
    public class GIMatch
    {
    }
    public class GIMachine
    {
        #region Member variables
        string _name = "";
        List<GIMachineWordState> _states = new List<GIMachineWordState>();
        #endregion

        #region Behavioral methods
        /// <summary>
        /// The copy shares no state objects with this machine, so renaming its final states leaves
        /// the original unchanged.
        /// </summary>
        public GIMachine Clone (string sNewMachineName)
        {
            GIMachine oNewClone = new GIMachine();
            oNewClone.Name = sNewMachineName;
            oNewClone.IsOptional = this.IsOptional;
            foreach (GIMachineWordState eachState in this.States)
            {
                oNewClone.States.Add(eachState.Clone());
            }
            
            return oNewClone;
        }

        public static void WriteNodeVale(string nodeName,string value, ref XmlWriter oWriter)
        {
            oWriter.WriteStartElement(nodeName);
            oWriter.WriteString(value);
            oWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes into the StringBuilder; the writer is closed before the builder is read, so
        /// buffered output is flushed first.
        /// </summary>
        public string ToXML()
        {
            StringBuilder sOut = new StringBuilder();
            XmlWriterSettings xSettings = new XmlWriterSettings();
            xSettings.Encoding = Encoding.ASCII;
            xSettings.Indent = true;
            XmlWriter oWriter = XmlWriter.Create(sOut, xSettings);
              
            
            oWriter.WriteStartElement("GIMachine");
            GIMachine.WriteNodeVale("Name", this.Name, ref oWriter);

            foreach (GIMachineWordState eachState in this.States)
            {
                eachState.ToXmlWriter(ref oWriter);
            }
            oWriter.WriteEndElement();
            oWriter.Close();
            return sOut.ToString();
        }
        #endregion

        #region Properties
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        /// <summary>
        /// Read-only reference to the live list; callers add states to it directly.
        /// </summary>
        public List<GIMachineWordState> States
        {
            get
            {
                return _states;
            }
        }

        /// <summary>
        /// Set by the optional operator (?): the pattern may be skipped.
        /// </summary>
        public bool IsOptional
        {
            get;
            set;
        }
        #endregion
    }
        
    
    public class GIMatchCollection
    {
    }
}
