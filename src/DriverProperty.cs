/*
 * Supplies the driver's property hooks to the editing framework. NewGUI maps a group key to a
 * settings control and hands it the driver's API object and that key. GetPropertySummary builds
 * the matching control for a summary key and returns its summary. The two name lookups read
 * strings from this assembly's resources.
 */
using System;

using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.GARNEREX_INVS
{
    public class DriverProperty : BradeVel.BaseClasses.EditDriver.DriverProperty
    {
        public DriverProperty()
        {
        }
        /// <summary>
        /// The three device group keys all produce a DeviceControl. Any other key leaves ctr null,
        /// and the method returns null before touching DriverAPIs, so callers must check for null.
        /// </summary>
        public override BradeVel.BaseClasses.EditDriver.IDriverControl NewGUI(uint DriverID, string Group)
        {
            IDriverControl ctr = null;

            if (Group == "guiportsio")
            {
                ctr = new PortSIOControl();
            }
            else if (Group == "guimachinesio")
            {
                ctr = base.NewGUI(DriverID, Group);
                ctr = new MachineSIOControl();
            }
            else if (Group == "guibitdevice")
            {
                ctr = new DeviceControl();
            }
            else if (Group == "guiworddevice")
            {
                ctr = new DeviceControl();
            }
            else if (Group == "guidsystemdevice")
            {
                ctr = new DeviceControl();
            }
            if (ctr == null)
            {
                return null;
            }

            ((DriverControl)ctr).DriverAPIs = DriverAPIs(DriverID);
            ((DriverControl)ctr).Group = Group;
            return ctr;
        }

        public override UInt32 InQuiry(UInt32 DriverID, string Key)
        {
            return base.InQuiry(DriverID, Key);
        }

        public override Object GetPropertySummary(UInt32 DriverID, string strKey)
        {
            DriverControl ctr = null;
            // Only the two summary keys are handled. For example, "[sio,summary]" goes through
            // NewGUI with "guiportsio", so its summary comes from a freshly built PortSIOControl.
            // Other keys return null.
            switch (strKey)
            {
                case "[node,summary]":
                    ctr = NewGUI(DriverID, "guimachinesio") as DriverControl;
                    break;
                case "[sio,summary]":
                    ctr = NewGUI(DriverID, "guiportsio") as DriverControl;
                    break;
            }

            if (ctr == null)
            {
                return null;
            }

            return ctr.GetSummary();
        }
        public override object GetPropertyName(UInt32 DriverID)
        {
            // For this class the base name is BradeVel.Drivers.GARNEREX_INVS.String, the same
            // resource set that SignalName loads by its literal name.
            string baseName = string.Format("{0}.String", this.GetType().Namespace);
            System.Resources.ResourceManager resxString;
            resxString = new System.Resources.ResourceManager(baseName, System.Reflection.Assembly.GetExecutingAssembly());

            return resxString.GetString("Name");
        }
        /// <summary>
        /// Uses the same resource lookup as GetPropertyName, reading the MakerName entry.
        /// </summary>
        public override Object GetPropertyMakerName(UInt32 DriverID)
        {
            string baseName = string.Format("{0}.String", this.GetType().Namespace);
            System.Resources.ResourceManager resxString;
            resxString = new System.Resources.ResourceManager(baseName, System.Reflection.Assembly.GetExecutingAssembly());

            return resxString.GetString("MakerName");
        }
    }
}
