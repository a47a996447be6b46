// Stand-in for the host's SDK: the host's settings store for one driver, and its address calls.
using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace BradeVel.BaseClasses.EditDriver
{
	/// <summary>
	/// Settings by key, and the device item calls. An item is 5 bytes: address low, high, type
	/// code low, high, bit. Calls return 0 on success.
	/// </summary>
	public class DriverAPIs
	{
		// Servo models (0x80 bit) take one of these device characters; its index is the type code.
		const string ServoDevices = "01234567CEF";

		static Hashtable s_Stores = new Hashtable();

		Hashtable m_Values = new Hashtable();
		Hashtable m_Defaults;

		/// <summary>
		/// The host makes one store per driver id, holding the driver's default settings.
		/// </summary>
		public DriverAPIs(uint DriverID, Hashtable defaults)
		{
			m_Defaults = defaults;
			SetDefault();
			s_Stores[DriverID] = this;
		}

		public static DriverAPIs Find(uint DriverID)
		{
			return (DriverAPIs)s_Stores[DriverID];
		}

		public object this[string key]
		{
			get { return m_Values[key]; }
			set { m_Values[key] = value; }
		}

		public ICollection Keys
		{
			get { return m_Values.Keys; }
		}

		public void SetDefault()
		{
			foreach (DictionaryEntry entry in m_Defaults)
				m_Values[entry.Key] = entry.Value;
		}

		/// <summary>
		/// Text is a prefix, 1 to 4 hex digits, and "." with one hex digit when bit is true.
		/// </summary>
		public uint StringToDeviceItem(ushort model, string text, ref byte[] item, bool bit)
		{
			int type = 0;
			text = text.ToUpper();
			if ((model & 0x80) != 0)
			{
				type = text.Length > 0 ? ServoDevices.IndexOf(text[0]) : -1;
				if (type < 0)
					return 1;
				text = text.Substring(1);
			}
			else if (text.StartsWith("BR"))
			{
				type = 0x80;
				text = text.Substring(2);
			}
			Match m = Regex.Match(text, bit ? @"^([0-9A-F]{1,4})\.([0-9A-F])$" : @"^([0-9A-F]{1,4})$");
			if (!m.Success)
				return 1;
			int address = Convert.ToInt32(m.Groups[1].Value, 16);
			byte bitNo = bit ? Convert.ToByte(m.Groups[2].Value, 16) : (byte)0;
			item = new byte[] { (byte)address, (byte)(address >> 8), (byte)type, (byte)(type >> 8), bitNo };
			return 0;
		}

		public uint DeviceItemToString(ushort model, byte[] item, ref string text, bool bit)
		{
			int type = item[2] | item[3] << 8;
			string prefix = null;
			if ((model & 0x80) != 0)
			{
				if (type < ServoDevices.Length)
					prefix = ServoDevices.Substring(type, 1);
			}
			else if (type == 0)
				prefix = "";
			else if (type == 0x80)
				prefix = "BR";
			if (prefix == null)
				return 1;
			text = prefix + (item[0] | item[1] << 8).ToString("X4") + (bit ? "." + item[4].ToString("X") : "");
			return 0;
		}

		public bool IsSystemDeviceItem(byte[] item)
		{
			return item[2] == 0 && item[3] == 0;
		}

		public uint GetDefaultAddress(ushort model, byte kind, ref byte[] item)
		{
			item = new byte[5];
			return 0;
		}
	}
}
