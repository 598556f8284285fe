/*
 * Represents one step of a word-matching machine. Pattern is matched as a literal word or, when
 * IsLiteral is false, as a regular expression; IsAcceptable marks that a match may end here; and
 * NextStates holds the states that may follow. States form a tree that Clone copies recursively
 * and ToXmlWriter writes as nested elements.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace GIMachineGenerator
{
    public class GIMachineWordState
    {
        #region Member Variables
        private string _pattern = "";
        private string _name = "";
        private bool _isLiteral;
        private bool _isCaseSensitive;
        private bool _isAcceptable;

        /// <summary>
        /// Starts empty and has only a getter, so successors are added to this list in place.
        /// </summary>
        private List<GIMachineWordState> _nextStates = new List<GIMachineWordState>();
        private int _iStateID;
        #endregion

        #region Constructor
        public GIMachineWordState()
        {   

        }
        #endregion

        #region Properties
        public string Pattern
        {
            get
            {
                return _pattern;
            }
            set
            {
                _pattern = value;
            }
        }

        public bool IsLiteral
        {
            get
            {
                return _isLiteral;
            }
            set
            {
                _isLiteral = value;
            }
        }

        public int StateID
        {
            get
            {
                return _iStateID;
            }
            set
            {
                _iStateID = value;
            }
        }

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

        public bool IsAcceptable
        {
            get
            {
                return _isAcceptable;
            }
            set
            {
                _isAcceptable = value;
            }
        }

        public bool IsCaseSensitive
        {
            get
            {
                return _isCaseSensitive;
            }
            set
            {
                _isCaseSensitive = value;
            }
        }

        public List<GIMachineWordState> NextStates
        {
            get
            {
                return _nextStates;
            }
        }
        #endregion

        #region Behavioral Methods
        /// <summary>
        /// Deep copy: every successor is cloned recursively, so a state reached by two paths in the
        /// source becomes two separate copies.
        /// </summary>
        public GIMachineWordState Clone()
        {
            GIMachineWordState oNewClone = new GIMachineWordState();
            oNewClone.IsAcceptable = this.IsAcceptable;
            oNewClone.IsCaseSensitive = this.IsCaseSensitive;
            oNewClone.IsLiteral = this.IsLiteral;
            oNewClone.Name = this.Name;
            oNewClone.Pattern = this.Pattern;
            oNewClone.StateID = this.StateID;

            foreach (GIMachineWordState eachChild in this.NextStates)
            {
                oNewClone.NextStates.Add(eachChild.Clone());
            }
            return oNewClone;
        }

        /// <summary>
        /// Gives the xml representation of the current state of GIMachineWord
        /// </summary>
        /// <returns></returns>
        public string ToXML()
        {
            StringBuilder sOut = new StringBuilder();
            XmlWriterSettings xSettings = new XmlWriterSettings();
            xSettings.Encoding = Encoding.ASCII;
            xSettings.Indent = true;
            XmlWriter oWriter = XmlWriter.Create(sOut, xSettings);
            // Produces the same element layout as inside GIMachine.ToXML, without the enclosing
            // GIMachine element.
            this.ToXmlWriter(ref oWriter);
            oWriter.Close();
            return sOut.ToString();
        }

        public void ToXmlWriter(ref XmlWriter oWriter)
        {
            oWriter.WriteStartElement("GIMWordState");
            GIMachine.WriteNodeVale("ID", this.StateID.ToString(), ref oWriter);
            GIMachine.WriteNodeVale("Name", this.Name, ref oWriter);
            GIMachine.WriteNodeVale("Pattern", this.Pattern, ref oWriter);

            // Booleans are written in lower case, e.g. true rather than True.
            GIMachine.WriteNodeVale("IsAcceptable", this.IsAcceptable.ToString().ToLower(), ref oWriter);
            GIMachine.WriteNodeVale("IsLiteral", this.IsLiteral.ToString().ToLower(), ref oWriter);
            GIMachine.WriteNodeVale("IsCaseSensitive", this.IsCaseSensitive.ToString().ToLower(), ref oWriter);

            // Successor states are written inside this state's element, so the XML nests one level
            // for each step along a path.
            for (int index = 0; this.NextStates != null && index < this.NextStates.Count; index++)
            {
                this.NextStates[index].ToXmlWriter(ref oWriter);
            }

            
            oWriter.WriteEndElement();
        }
        #endregion

    }
}
