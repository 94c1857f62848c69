/*
 * Serializes any object that XmlSerializer accepts into an indented XML string, which the derived
 * property classes send as the payload of their events.
 */
using System.IO;
using JaldeMex.Gardera.ZallanexPrivateInterface.PropertyList;
using JaldeMex.Gardera.FrameDtm;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text;
using System.Xml;

namespace JaldeMex.Gardera.ZallanexInterfaceHelper
{
    class sepiBase
    {
        public string Xml(object o)
        {
            string xmlString = null;

            MemoryStream ms = new MemoryStream();
            XmlTextWriter w = new XmlTextWriter(ms, Encoding.UTF8);
            w.Formatting = Formatting.Indented;
            w.Indentation = 4;

            XmlSerializer serializer = new XmlSerializer(o.GetType());
            serializer.Serialize(w, o);
            // The UTF-8 writer puts a byte-order mark before the XML, and decoding the bytes keeps
            // it as a leading U+FEFF character.
            UTF8Encoding enc = new UTF8Encoding();
            byte[] byteArray = ms.ToArray();
            xmlString = enc.GetString(byteArray);
            w.Close();

            // Remove first char (0xfeff)
            xmlString = xmlString.Remove(0, 1);
            return xmlString;
        }
    }
}
