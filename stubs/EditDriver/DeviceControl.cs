// Stand-in for the host's SDK: the device address panel that a driver's device panel derives from.
using System;
using System.Collections;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	public class DeviceControl : DriverControl
	{
		// Device type code -> prefix shown in ComboDeviceType.
		protected Hashtable m_Tbl = new Hashtable();
		private ComboBox ComboDeviceType = new ComboBox();
		private TextBox EditAddress = new TextBox();
		private Button BtnSep = new Button();

		public DeviceControl()
		{
			ComboDeviceType.Name = "ComboDeviceType";
			ComboDeviceType.DropDownStyle = ComboBoxStyle.DropDownList;
			ComboDeviceType.SetBounds(8, 8, 56, 21);
			EditAddress.Name = "EditAddress";
			EditAddress.SetBounds(68, 8, 100, 21);
			BtnSep.Name = "BtnSep";
			BtnSep.SetBounds(172, 7, 24, 23);
			BtnSep.Visible = false;
			BtnSep.Click += delegate { EditAddress.SelectedText = BtnSep.Text; EditAddress.Focus(); };
			Controls.AddRange(new Control[] { ComboDeviceType, EditAddress, BtnSep });
		}

		public virtual void ControlInitialize(string strGroup, ushort usModel, string strAddress)
		{
		}

		/// <summary>
		/// Shows sep on BtnSep, which types it into the address.
		/// </summary>
		public void SetSeparator(string sep)
		{
			BtnSep.Text = sep;
			BtnSep.Visible = true;
		}

		/// <summary>
		/// Loads dev,address (or the default address) as prefix and address; saves prefix and
		/// address normalized. 0xffffffff when the text does not parse.
		/// </summary>
		public override uint DoDataExchange(bool bSave)
		{
			ushort model = Convert.ToUInt16(m_api["dev,model"]);
			bool bit = Group == "guibitdevice";
			byte kind = (byte)(Group == "guidsystemdevice" ? 0 : bit ? 1 : 2);
			byte[] item = null;
			string text = bSave ? ComboDeviceType.Text + EditAddress.Text : (string)m_api["dev,address"];
			if (text == null || m_api.StringToDeviceItem(model, text, ref item, bit) != 0)
			{
				if (bSave || m_api.GetDefaultAddress(model, kind, ref item) != 0)
					return 0xffffffff;
			}
			if (m_api.DeviceItemToString(model, item, ref text, bit) != 0)
				return 0xffffffff;
			if (bSave)
			{
				m_api["dev,address"] = text;
				return 0;
			}
			string prefix = (string)m_Tbl[item[2] | item[3] << 8];
			if (prefix == null)
				return 0xffffffff;
			ComboDeviceType.SelectedItem = prefix;
			EditAddress.Text = text.Substring(prefix.Length);
			return 0;
		}
	}
}
