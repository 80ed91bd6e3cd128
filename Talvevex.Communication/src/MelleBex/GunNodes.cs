using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace MelleBex
{
   /// <summary>
   /// Serialized with the root element "Guns" and one child element per GunNode. Plug and W30 are
   /// root attributes.
   /// </summary>
   [Serializable]
   [XmlRoot("Guns")]
   public class GunNodes : List<GunNode>
   {
      private string GSIname    = null;
      private string GSIpath    = null;
      private bool   GSIverified = false;
      private int    CheckCount = 0;
      private bool   GSIplug    = false;
      private bool   GSIw30     = false;

      public GunNodes()
      {
         //NULL
      }

      // XML Saving/Loading stuff
      [XmlAttribute("Plug")]
      public bool GsiPlug
      {
         get
         {
            return GSIplug;
         }
         set
         {
            GSIplug = value;
         }
      }

      [XmlAttribute("W30")]
      public bool GsiW30
      {
         get
         {
            return GSIw30;
         }
         set
         {
            GSIw30 = value;
         }
      }

      /// <summary>
      /// Null or empty names both read back as "NoGsiFileLoaded", so callers never see an empty
      /// name.
      /// </summary>
      public string GsiName
      {
         get
         {
            if (GSIname == null)
               return "NoGsiFileLoaded";
            else if (GSIname.Length == 0)
               return "NoGsiFileLoaded";
            else
               return GSIname;
         }
         //set is only used for internal updates. It does not change the accociated file.
         set
         {
            Debug.Assert(GSIname != null || value != null);
            if ((object)GSIname != value && (object)GSIname != null)
            {
               Debug.Assert(!GSIname.Equals(value));
            }
            GSIname = value;
         }
      }

      public int GunCheckCount
      {
         get
         {
            return CheckCount;
         }
         set
         {
            CheckCount = value;
         }
      }

      public bool GsiVerified
      {
         get
         {
            return GSIverified;
         }
         set
         {
            GSIverified = value;
         }
      }

      /// <summary>
      /// Returns the index of the first gun that is fired or skipped, or Count when none is.
      /// Example: statuses "", "", "Fired" give 2.
      /// </summary>
      public int Fired
      {
         get
         {
            for (int x = 0; x < Count; x++)
            {
               GunNode gunnode = this[x];
               if (gunnode.GunFired) return x;
               if (gunnode.GunSkipped) return x;
            }
            return Count; //None are fired
         }
      }

      /// <summary>
      /// Same as Fired, but a "PlugSet" status also stops the scan.
      /// </summary>
      public int Available
      {
         get
         {
            for (int x = 0; x < Count; x++)
            {
               GunNode gunnode = this[x];
               if (gunnode.GunFired) return x;
               if (gunnode.GunSkipped) return x;
               if (gunnode.PlugFired) return x;
            }
            return Count; //None are available or fired
         }
      }

      public int AvailableFired
      {
         get
         {
            for (int x = 0; x < Count; x++)
            {
               GunNode gunnode = this[x];
               if (gunnode.GunFired) return x;
               if (gunnode.GunSkipped) return x;
            }
            return Count; //None are available or fired
         }
      }

      // Add functions to List<GunNode>

      // Basic accessor, lets you get the index of a gun by name
      private int GetNodeIndex(string name)
      {
         for (int x = 0; x < Count; x++)
         {
            GunNode gunnode = this[x];
            if (gunnode.GunId == name)
            {
               return x;
            }
         }
         return -1; //Not Found
      }

      // Redefine accessor based on gun name
      public GunNode this[string name]
      {
         get
         {
            // An unknown name gives index -1, and the list indexer throws
            // ArgumentOutOfRangeException.
            return this[GetNodeIndex(name)];
         }
         set
         {
            this[GetNodeIndex(name)] = value;
         }
      }

      /// <summary>
      /// An empty path reuses the path from the last save or load. A non-empty path becomes the new
      /// remembered path.
      /// </summary>
      public void SaveToXML(string path)
      {
         try
         {
            if (path.Length == 0)
               path = GSIpath;
            else
               GSIpath = path;

            XmlSerializer xs = new XmlSerializer(GetType());
            using (StreamWriter sw = new StreamWriter(path))
               xs.Serialize(sw, this);

            // The Plug and W30 attributes are written back into the saved file when set, so the
            // file is rewritten a second time.
            if (GsiPlug || GsiW30)
            {
               XmlDocument doc = new XmlDocument();
               // A null resolver stops the reload from fetching any external entities or DTDs.
               doc.XmlResolver = null;
               doc.Load(path);

               XmlNode node = doc.SelectSingleNode("/Guns");
               // Create a new attribute.
               XmlAttribute pa = doc.CreateAttribute("Plug");
               // Set its value.
               pa.Value = "true";
               // Add the node to the document.
               if (GsiPlug)
                  doc.DocumentElement.SetAttributeNode(pa);
               if (GsiW30)
                  doc.DocumentElement.SetAttribute("W30", "true");
               doc.Save(path);
            }

            //get the new filename
            string name = path.Substring(path.LastIndexOf('\\') + 1);
            // The file name after the last backslash, with its last four characters removed as the
            // extension. Example: "C:\\jobs\\A12.xml" gives "A12". A name shorter than four
            // characters throws.
            GsiName = name.Substring(0, name.Length - 4);
         }
         catch ( Exception ex )
         {
            // Rethrowing with "throw ex" resets the stack trace to this line.
            throw ex;
         }
      }

      /// <summary>
      /// Deserialized guns are appended to the current list rather than replacing it, so callers
      /// must clear the list first for a clean reload.
      /// </summary>
      public bool Load(string path)
      {
         bool status = false;

         if (File.Exists(path ))
         {
            GSIpath = path;
            // Before reloading the attributes are reset
            GsiPlug = false;
            GsiW30 = false;
            // Closed below, or on leaving this block when reading throws.
            using StreamReader sr = new StreamReader(path);
            using XmlTextReader xtr = new XmlTextReader(sr);
            // DTDs are ignored and external resolution is disabled while the file is parsed.
            xtr.DtdProcessing = DtdProcessing.Ignore;
            xtr.XmlResolver = null;
            XmlSerializer xs = new XmlSerializer(GetType());

            // When the root element does not match, nothing is added, the name is unchanged and
            // false is returned, but the Plug check below still runs.
            if (xs.CanDeserialize(xtr))
            {
               object obj = xs.Deserialize(xtr);
               this.AddRange((GunNodes)obj);
               //get the filename
               string name = path.Substring(path.LastIndexOf('\\')+1);
               GsiName = name.Substring(0,name.Length-4);
               status = true;
            }
            xtr.Close();
            sr.Close();

            //Check for Attributes
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // The file is parsed a second time just to read the Plug and W30 attributes. Only
            // the exact text "true" sets them.
            doc.Load(path);
            if(doc.SelectSingleNode("/Guns/@Plug")!=null)
            {
               string boolString = doc.SelectSingleNode("/Guns/@Plug").Value;
               if (boolString == "true")
                  GsiPlug = true;
            }
            if (doc.SelectSingleNode("/Guns/@W30") != null && doc.SelectSingleNode("/Guns/@W30").Value == "true")
               GsiW30 = true;

            // Every load clears the verified flag, even when deserialization failed.
            GsiVerified = false;
         }
         return status;
      }
   }
}
