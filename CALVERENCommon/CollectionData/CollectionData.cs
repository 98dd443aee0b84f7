using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace CALVERENCommon.CollectionData
{
    //==============================================================================
    // One field of a field chooser: its name, whether it is shown, its place in
    // the whole list (Index) and among the shown fields (DisplayIndex, -1 when
    // hidden)
    //==============================================================================
    public class CollectionElement
    {
        public string Name = string.Empty;
        public bool Visible = true;
        public int Index;
        public int DisplayIndex;
    }

    //==============================================================================
    // The fields a table can show, which of them it shows and in what order, kept
    // in an XML file (mszVersionXML). A derived class names the file and writes
    // the default one (Create, with one CreateField line per field); each field is
    //   <field name="..." index="N" display="N" visible="True" />
    // inside the file's root. A missing file is created first.
    //==============================================================================
    public abstract class CollectionData
    {
        protected string mszVersionXML = string.Empty;
        private List<CollectionElement> mElements = new List<CollectionElement>();

        //===========================================================================
        // Write the default file: every field shown, in the order given
        //===========================================================================
        protected abstract void Create();

        //===========================================================================
        // The default file's line of a field (a name, or an enum member whose name
        // is the field's) at a place in the list
        //===========================================================================
        protected string CreateField(object field, int iOrder)
        {
            return string.Format("        <field name=\"{0}\" index=\"{1}\" display=\"{1}\" visible=\"True\" />",
                                 System.Security.SecurityElement.Escape(Convert.ToString(field)), iOrder) + Environment.NewLine;
        }

        public int Count
        {
            get { return mElements.Count; }
        }

        //===========================================================================
        // Whether the fields are as the default file has them: all shown, in the
        // default order
        //===========================================================================
        public bool Default
        {
            get { return mElements.TrueForAll(element => element.Visible && element.DisplayIndex == element.Index); }
        }

        #region File
        //===========================================================================
        // Read the file (made first when it is missing); a file that can't be read
        // leaves no fields
        //===========================================================================
        public void ReadXML()
        {
            mElements = new List<CollectionElement>();
            try
            {
                if (!File.Exists(mszVersionXML))
                {
                    Create();
                }
                XmlDocument document = new XmlDocument();
                document.Load(mszVersionXML);
                foreach (XmlElement field in document.GetElementsByTagName("field"))
                {
                    CollectionElement element = new CollectionElement();
                    element.Name = field.GetAttribute("name");
                    element.Index = Convert.ToInt32(field.GetAttribute("index"));
                    element.DisplayIndex = Convert.ToInt32(field.GetAttribute("display"));
                    element.Visible = Convert.ToBoolean(field.GetAttribute("visible"));
                    mElements.Add(element);
                }
                mElements.Sort((a, b) => a.Index.CompareTo(b.Index));
            }
            catch (Exception ex)
            {
                mElements = new List<CollectionElement>();
                ExceptionLog.ExceptionLog.Instance.Write("CollectionData.ReadXML " + mszVersionXML, ex);
            }
        }

        public void WriteXML()
        {
            try
            {
                StringBuilder text = new StringBuilder();
                text.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
                text.AppendLine("<xml>");
                text.AppendLine("    <data>");
                foreach (CollectionElement element in mElements)
                {
                    text.AppendLine(string.Format("        <field name=\"{0}\" index=\"{1}\" display=\"{2}\" visible=\"{3}\" />",
                                                  System.Security.SecurityElement.Escape(element.Name), element.Index, element.DisplayIndex, element.Visible));
                }
                text.AppendLine("    </data>");
                text.AppendLine("</xml>");
                File.WriteAllText(mszVersionXML, text.ToString());
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("CollectionData.WriteXML " + mszVersionXML, ex);
            }
        }

        //===========================================================================
        // Back to the default fields
        //===========================================================================
        public void Reset()
        {
            try
            {
                if (File.Exists(mszVersionXML))
                {
                    File.Delete(mszVersionXML);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("CollectionData.Reset " + mszVersionXML, ex);
            }
            ReadXML();
        }
        #endregion

        #region Fields
        //===========================================================================
        // The field at a place of the whole list
        //===========================================================================
        public CollectionElement GetElementFromOverallIndex(int iIndex)
        {
            return mElements[iIndex];
        }

        //===========================================================================
        // Show or hide a field and give it its places (display -1 when hidden)
        //===========================================================================
        public void SetElementAttributesFromName(string szName, bool bVisible, int iIndex, int iDisplayIndex)
        {
            CollectionElement element = mElements.Find(e => e.Name == szName);
            if (element != null)
            {
                element.Visible = bVisible;
                element.Index = iIndex;
                element.DisplayIndex = iDisplayIndex;
                mElements.Sort((a, b) => a.Index.CompareTo(b.Index));
            }
        }

        //===========================================================================
        // The names of the shown fields, in their display order
        //===========================================================================
        public void GetVisibleFields(ref List<string> fields)
        {
            List<CollectionElement> shown = mElements.FindAll(e => e.Visible);
            shown.Sort((a, b) => a.DisplayIndex.CompareTo(b.DisplayIndex));
            fields = shown.ConvertAll(e => e.Name);
        }

        //===========================================================================
        // The name of the shown field at a display place; empty when there is none
        //===========================================================================
        public string GetNameFromDisplayIndex(int iDisplayIndex)
        {
            CollectionElement element = mElements.Find(e => e.Visible && e.DisplayIndex == iDisplayIndex);
            return element == null ? string.Empty : element.Name;
        }
        #endregion
    }
}
