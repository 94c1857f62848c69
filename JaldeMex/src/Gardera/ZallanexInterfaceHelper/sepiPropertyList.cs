/*
 * Keeps sepiProperty objects in two parallel forms: a managed array used for lookup, and an array
 * of their xProperty entries inside an XML-serializable PropertyList, which Xml() passes to the
 * base class's Xml method. Add and Delete rebuild both arrays through ListToArray, so after either
 * call the XML structure matches the array entry for entry. The constructor first adds a property
 * named "PropertyList", so a new instance holds one entry.
 */
using System.Collections.Generic;

namespace JaldeMex.Gardera.ZallanexInterfaceHelper
{
    internal class sepiPropertyList : sepiBase
    {
        sepiProperty[] sepiPropertyArray = null;

        public sepiProperty[] PropertyArray
        {
            get { return sepiPropertyArray; }
            set { sepiPropertyArray = value; }
        }

        JaldeMex.Gardera.ZallanexPrivateInterface.PropertyList.PropertyList xPropertyList;
        public sepiPropertyList()
        {
            xPropertyList = new ZallanexPrivateInterface.PropertyList.PropertyList();
            // Must come after xPropertyList is created, because Add calls ListToArray, which
            // writes into xPropertyList.
            this.Add(new sepiProperty("PropertyList"));
        }

        public string Xml()
        {
            return Xml(xPropertyList);
        }

        public sepiProperty GetProperty(string propertyName)
        {
            // Linear search that returns the first entry whose Name matches, or null when none
            // does.
            foreach (sepiProperty property in sepiPropertyArray)
            {
                if (property.Name == propertyName)
                {
                    return property;
                }
            }
            return null;
        }

        public void Add(sepiProperty property)
        {
            List<sepiProperty> list;
            if (sepiPropertyArray == null)
            {
                list = new List<sepiProperty>();
            }
            else
            {
                // Copies the current array into a new list, so each Add allocates a fresh array
                // rather than growing the old one.
                list = new List<sepiProperty>(sepiPropertyArray);
            }
            list.Add(property);
            ListToArray(list);
        }

        public bool Delete(sepiProperty property)
        {
            bool isDeleted = false;
            if (sepiPropertyArray != null)
            {
                List<sepiProperty> list = new List<sepiProperty>(sepiPropertyArray);
                // Remove takes out only the first matching entry; when nothing matches, neither
                // array is rebuilt and false is returned.
                isDeleted = list.Remove(property);
                if (isDeleted)
                {
                    ListToArray(list);
                }
            }
            return isDeleted;
        }

        /// <summary>
        /// used to transfer changes in the list to the xml structure of the class
        /// </summary>
        /// <param name="list"></param>
        void ListToArray(List<sepiProperty> list)
        {
            sepiPropertyArray = list.ToArray();
            // Index i of the XML array holds the xProperty of index i of the managed array,
            // keeping both in the same order.
            ZallanexPrivateInterface.PropertyList.Property[] xPropertyArray=new ZallanexPrivateInterface.PropertyList.Property[sepiPropertyArray.Length];
            for (int i = 0; i < sepiPropertyArray.Length; i++)
            {
                xPropertyArray[i] = sepiPropertyArray[i].xProperty;
            }
            xPropertyList.Property = xPropertyArray;
        }
    }
}
