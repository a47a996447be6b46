// Stand-in for the host's SDK: the base class of the driver's entry point.
namespace BradeVel.BaseClasses.EditDriver
{
	/// <summary>
	/// What NewGUI hands to the host; DriverControl implements it.
	/// </summary>
	public interface IDriverControl
	{
	}

	public class DriverProperty
	{
		public virtual IDriverControl NewGUI(uint DriverID, string Group)
		{
			return null;
		}

		public virtual uint InQuiry(uint DriverID, string Key)
		{
			return 0;
		}

		public virtual object GetPropertySummary(uint DriverID, string strKey)
		{
			return null;
		}

		public virtual object GetPropertyName(uint DriverID)
		{
			return null;
		}

		public virtual object GetPropertyMakerName(uint DriverID)
		{
			return null;
		}

		/// <summary>
		/// The settings store the host set up for this driver id.
		/// </summary>
		public DriverAPIs DriverAPIs(uint DriverID)
		{
			return BaseClasses.EditDriver.DriverAPIs.Find(DriverID);
		}
	}
}
