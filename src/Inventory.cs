/*
 * Reads the assigned XML text asset node by node and logs the Text and Correct attributes of each
 * node named Answer.
 */
using System;
using System.Xml;
using UnityEngine;
using System.IO;
[Serializable]
public class Inventory : MonoBehaviour
{
    public TextAsset XMLFile;
    private System.Object team;
    private Int32 score;
    private System.Object pseudo;

    public Inventory()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void parseXML()
    {
        // With no asset assigned, parseXML does nothing.
        if (XMLFile != null)
        {
            XmlTextReader reader = new XmlTextReader(new StringReader(XMLFile.text));
            // A null resolver stops the reader from fetching external entities or DTDs.
            reader.XmlResolver = null;
            while (reader.Read())
            {
                // Read also visits end tags, so an Answer element with content logs a second time
                // with empty attribute values.
                if (reader.Name == "Answer")
                {
                    Debug.Log(reader.Name + "Text = " + reader.GetAttribute("Text") + "  " + "Correct = " + reader.GetAttribute("Correct"));
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
