/*
 * Holds one gun entry for XML serialization: the gun name as the ID attribute, the unit id as
 * element text, and SWrev and Stat attributes. The status string drives the derived flags
 * GunFired, PlugFired and GunSkipped by prefix matching, and CanManuallySkip combines them.
 * Setters check their values only through Debug.Assert, so release builds accept anything.
 */
using System;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

namespace MelleBex
{
   [Serializable]
   public class GunNode
   {
      private string GunName   = null;
      private string UnitAddr  = null;
      private string UnitRev   = null;
      private string gunstatus = null;
      private string m_gunUnitID;

      // - default constructor
      // NOTE: This constructor is absolutely required for serialization via the xml services
      public GunNode()
      {
         //NULL
      }

      // - main constructor
      public GunNode
      (
         string name,
         string status,
         string unitId,
         string swrev
      )
      {
         this.GunId = name;
         this.GunStatus = status;
         this.UnitId = unitId;
         // Writes the field directly, so the SWrev setter's assertions do not run for the
         // revision.
         this.UnitRev = swrev;
      }

      // - xml serialization functions

      // - "ID" is the index of the Gun/Addres Node
      [XmlAttribute("ID")]
      public string GunId
      {
         get
         {
            return GunName;
         }
         set
         {
            // In debug builds, null may not replace null, and an equal string held in a different
            // instance replacing the current name fails the second assertion.
            Debug.Assert(GunName != null || value != null);
            if ((object)GunName != value && (object)GunName != null)
            {
               Debug.Assert(!GunName.Equals(value));
            }

            GunName = value;
         }
      }

      // - "VALUES"
      [XmlText]
      public string UnitId
      {
         get
         {
            return UnitAddr;
         }
         set
         {
            Debug.Assert(UnitAddr != null || value != null);
            if ((object)UnitAddr != value && (object)UnitAddr != null)
            {
               Debug.Assert(!UnitAddr.Equals(value));
            }

            UnitAddr = value;
         }
      }

      // - "SW-Rev"
      [XmlAttribute("SWrev")]
      public string SWrev
      {
         get
         {
            return UnitRev;
         }
         set
         {
            Debug.Assert(UnitRev != null || value != null);
            if ((object)UnitRev != value && (object)UnitRev != null)
            {
               Debug.Assert(!UnitRev.Equals(value));
            }
            UnitRev = value;
         }
      }

      // - "Status"
      [XmlAttribute("Stat")]
      public string GunStatus
      {
         get
         {
            // A null status reads as an empty string, so callers never get null from this getter.
            if (gunstatus != null)
               return gunstatus;
            else
               return "";
         }
         set
         {
            // Only assigning the same reference trips this; an equal string held in a different
            // instance passes.
            Debug.Assert((object)gunstatus != value);
            gunstatus = value;
         }
      }

      public bool CanManuallySkip()
      {
         if (GunSkipped) return false;
         if (GunFired) return false;
         //Not availible to skip post detonation
         if (PlugFired) return false;
         //user cant skip
         return true;
      }

      public string GunUnitID
      {
         get
         {
            return m_gunUnitID;
         }
         set
         {
            m_gunUnitID = value;
         }
      }

      public bool GunFired
      {
         get
         {
            // The length check keeps Substring from throwing on short statuses; any status
            // starting with "Fired" counts, while "fired" does not because the comparison is
            // case-sensitive.
            if (gunstatus != null && gunstatus.Length >= 5 && gunstatus.Substring(0, 5) == "Fired")
               return true;
            else
               return false;
         }
      }

      public bool PlugFired
      {
         get
         {
            if (gunstatus != null && gunstatus.Length >= 7 && gunstatus.Substring(0, 7) == "PlugSet")
               return true;
            else
               return false;
         }
      }


      public bool GunSkipped
      {
         get
         {
            if (gunstatus != null && gunstatus.Length >= 7 && gunstatus.Substring(0, 7) == "Skipped")
               return true;
            else
               return false;
         }
      }

      public string Label
      {
         get
         {
            // UnitId must be non-null here; with GunId "3" and UnitId "1A" this gives "3(1A)",
            // while a unit id of zero or one character yields "3(??h)".
            if (UnitId.Length > 1)
               return GunId + "(" + UnitId + ")";
            else
               return GunId + "(??h)";
         }
      }
   }

   class AssemblyInfoAttribute : Attribute
   {
      /// <summary>
      /// The argument is ignored; the attribute stores nothing.
      /// </summary>
      public AssemblyInfoAttribute(string str)
      {

      }
   }
}
