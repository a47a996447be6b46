/*
 * Backs a device-address editor that shows a device-type combo box, an address text box and a
 * details button, working either on a servo table or a general one depending on bit 0x80 of the
 * model. ControlInitialize must run first: it records the group and model and fills the combo
 * together with m_Tbl, which maps a numeric device-type code to the prefix shown in the combo.
 * DoDataExchange moves the address between the controls and the "dev,address" value of m_api,
 * checking it by parsing and reformatting, and falls back to a default address when loading fails.
 * The details handlers tidy the address text, build a data file path from the model and open the
 * SignalName dialog only when that file exists.
 */
using System;
using System.Windows.Forms;

using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.GARNEREX_INVS
{
	/// <summary>
	/// Summary description for DeviceControl.
	/// </summary>
	public class DeviceControl : BradeVel.BaseClasses.EditDriver.DeviceControl
	{
		private System.ComponentModel.IContainer components;

		public System.Windows.Forms.TextBox			EditAddress = null;
		private System.Windows.Forms.Button			bnDetails;
		public System.Windows.Forms.ComboBox		ComboDeviceType;
		/// <summary>
		/// Rebuilt by both details handlers just before the SignalName dialog opens; it holds the
		/// assembly directory, the SDFDir resource string and a file name.
		/// </summary>
		public string								path;
		private string m_strDevGroup = "";
		/// <summary>
		/// Copied from the combo text in bnDetails_Click before the dialog opens.
		/// </summary>
		public string 								strDeviceType;
		
		private System.Resources.ResourceManager	m_resxString;

		/// <summary>
		/// Stored by ControlInitialize; bit 0x80 selects the servo branches throughout the class.
		/// </summary>
		private ushort								m_usModel;
		
		/// <summary>
		/// True only for the bit-device group; it chooses the "0001.0" or "0000.0" placeholder over
		/// the dotless one and is passed as the bit flag to the conversions in bnDetails_Click.
		/// </summary>
		public bool									BitFlag;

		/// <summary>
		/// Category:サーボ判別
		/// Shortcut:無し
		/// Consists:戻値としてサーボ判別値を返す
		/// CreateDate:
		/// UpdateDate:2008/12/09
		/// </summary>
		public bool IsServoModel
		{
			get
			{
				// For example, model 0x81 has bit 0x80 set and counts as servo, while 0x07 does
				// not.
				if ( (m_usModel & 0x80) != 0 )
					return true;
				else
					return false;
			}
		}
		
		//サーボパラメータグループ取得
		public string DevGroup
		{
			get
			{
				return m_strDevGroup;
			}
		}
		
		public DeviceControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Filled by ControlInitialize or ServoControlInitialize; DoDataExchange treats an
			// empty table as failure.
			m_Tbl = new System.Collections.Hashtable();
			EditAddress		= (TextBox)ControlGet("EditAddress");
			ComboDeviceType	= (ComboBox)ControlGet("ComboDeviceType");
			
			// Supplies the SDFDir, NotExists and TitleWarn strings used by the details handlers.
			m_resxString	= new System.Resources.ResourceManager("BradeVel.Drivers.GARNEREX_INVS.String", System.Reflection.Assembly.GetExecutingAssembly());
			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DeviceControl));
			this.bnDetails = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// bnDetails
			// 
			this.bnDetails.AccessibleDescription = ((string)(resources.GetObject("bnDetails.AccessibleDescription")));
			this.bnDetails.AccessibleName = ((string)(resources.GetObject("bnDetails.AccessibleName")));
			this.bnDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("bnDetails.Anchor")));
			this.bnDetails.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bnDetails.BackgroundImage")));
			this.bnDetails.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("bnDetails.Dock")));
			this.bnDetails.Enabled = ((bool)(resources.GetObject("bnDetails.Enabled")));
			this.bnDetails.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("bnDetails.FlatStyle")));
			this.bnDetails.Font = ((System.Drawing.Font)(resources.GetObject("bnDetails.Font")));
			this.bnDetails.Image = ((System.Drawing.Image)(resources.GetObject("bnDetails.Image")));
			this.bnDetails.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bnDetails.ImageAlign")));
			this.bnDetails.ImageIndex = ((int)(resources.GetObject("bnDetails.ImageIndex")));
			this.bnDetails.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("bnDetails.ImeMode")));
			this.bnDetails.Location = ((System.Drawing.Point)(resources.GetObject("bnDetails.Location")));
			this.bnDetails.Name = "bnDetails";
			this.bnDetails.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("bnDetails.RightToLeft")));
			this.bnDetails.Size = ((System.Drawing.Size)(resources.GetObject("bnDetails.Size")));
			this.bnDetails.TabIndex = ((int)(resources.GetObject("bnDetails.TabIndex")));
			this.bnDetails.Text = resources.GetString("bnDetails.Text");
			this.bnDetails.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bnDetails.TextAlign")));
			this.bnDetails.Visible = ((bool)(resources.GetObject("bnDetails.Visible")));
			this.bnDetails.Click += new System.EventHandler(this.bnDetails_Click);
			// 
			// DeviceControl
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.bnDetails);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "DeviceControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Controls.SetChildIndex(this.bnDetails, 0);
			this.ResumeLayout(false);

		}
		#endregion
		
		
		/// <summary>
		/// Category:ダイヤロゴ初期化
		/// Shortcut:無し
		/// Consists:デバイス種類名称とアドレス
		/// CreateDate:
		/// UpdateDate:2007/04/19
		/// </summary>
		public override void ControlInitialize(string strGroup, ushort usModel, string strAddress)
		{
			// Group and model are stored before the branch so IsServoModel and DevGroup already
			// reflect this call.
			m_strDevGroup = strGroup;
			m_usModel = usModel;

			if(IsServoModel)
			{
				ServoControlInitialize(strGroup, usModel, strAddress);
				return;
			}

			ComboBox pCombo = (ComboBox)ControlGet("ComboDeviceType");
			// "..." stands for no prefix, so the whole address goes in the text box; an unknown
			// group returns with m_Tbl still empty.
			switch(strGroup)
			{
				case "guidsystemdevice":
					BitFlag = false;
					pCombo.Items.Add("...");
					m_Tbl[0] = "...";
					break;
				case "guibitdevice":
					BitFlag = true;
					SetSeparator(".");
					pCombo.Items.Add("...");
					m_Tbl[0] = "...";
					pCombo.Items.Add("BR");
					// Device-type code 0x80 is shown as the "BR" prefix.
					m_Tbl[0x80] = "BR";
					break;
				case "guiworddevice":
					BitFlag = false;
					pCombo.Items.Add("...");
					m_Tbl[0] = "...";
					break;
				default:
					return;
			}
		}	// end ControlInitialize()
		
		
		/// <summary>
		/// Category:サーボダイヤログの反映
		/// Shortcut:無し
		/// Consists:無し
		/// CreateDate:
		/// UpdateDate:2008/11/20
		/// </summary>
		public override uint DoDataExchange(bool bSave)
		{
			// An empty table means initialization matched no group, so both loading and saving
			// report failure.
			if(m_Tbl.Count == 0)
				return 0xffffffff;
			if(IsServoModel)
			{
				return base.DoDataExchange(bSave);
			}
			
			ushort model;
			string strDeviceItem;
			bool bitDevice;
			byte[] btpDevice = null;
			
			bool bitSystemDevice;
			byte[] btpSystemDevice = null;

			try
			{
				model = Convert.ToUInt16(m_api["dev,model"]);

				if(bSave)
				{
					if( ComboDeviceType.SelectedIndex == -1 || EditAddress.Text.Length <= 0 )
						return 0xffffffff;
					// With a prefix the two parts are joined, so "BR" and "0001.0" become
					// "BR0001.0".
					if(ComboDeviceType.Text == "...")
						strDeviceItem = EditAddress.Text;
					else
						strDeviceItem = ComboDeviceType.Text + EditAddress.Text;

					bitDevice = false;
					if(this.Group == "guibitdevice")
						bitDevice = true;
					// Parsing and then reformatting both have to succeed, which stores the
					// reformatted form; the text is limited to 0x20 (32) characters, and the
					// system group also needs IsSystemDeviceItem to accept the item.
					if(strDeviceItem.Length <= 0x20 && m_api.StringToDeviceItem(model, strDeviceItem, ref btpDevice, bitDevice) == 0
						&& m_api.DeviceItemToString(model, btpDevice, ref strDeviceItem, bitDevice) == 0)
					{
						if(this.Group != "guidsystemdevice" || m_api.IsSystemDeviceItem(btpDevice))
						{
							m_api["dev,address"] = strDeviceItem;
							return 0;
						}
					}
					// On a rejected address the text is selected and focused, and the method falls
					// through to the failure return.
					EditAddress.SelectAll();
					EditAddress.Focus();
				}
				else
				{
					ushort index;
					string strDevice;
					byte deviceType;
	
					strDeviceItem = (string)m_api["dev,address"];
					bitSystemDevice = false;
					if(this.Group == "guibitdevice")
						bitSystemDevice = true;
					if(strDeviceItem != null )
						if(m_api.StringToDeviceItem(model, strDeviceItem, ref btpSystemDevice, bitSystemDevice ) == 0)
						{
							if(this.Group != "guidsystemdevice" || m_api.IsSystemDeviceItem(btpSystemDevice))
							{
								m_api.DeviceItemToString(model, btpSystemDevice, ref strDeviceItem, bitSystemDevice );
								// Bytes 2 and 3 form a little-endian type code; bytes 0x80 and
								// 0x00 give 0x80, which looks up "BR".
								index = btpSystemDevice[2];
								index |= (ushort)(btpSystemDevice[3] << 8);
								strDevice = (string)m_Tbl[(int)index];
								if(strDevice != null && strDevice != "")
								{
									ComboDeviceType.Text = strDevice;
									if(strDevice == "...")
										EditAddress.Text = strDeviceItem;
									else
										EditAddress.Text = strDeviceItem.Substring(strDevice.Length);
									return 0;
								}
							}
						}

					// Reached when the stored address is missing, does not parse, is not a system
					// device where one is needed, or has a type code absent from m_Tbl; the
					// default is requested by group kind, 0 for system, 1 for bit, 2 for word.
					if(this.Group == "guidsystemdevice")
						deviceType = 0;
					else
						if(this.Group == "guibitdevice")
						deviceType = 1;
					else
						deviceType = 2;
					if(m_api.GetDefaultAddress(model, deviceType, ref btpSystemDevice) == 0
						&& m_api.DeviceItemToString(model, btpSystemDevice, ref strDeviceItem, bitSystemDevice) == 0)
					{
						m_api["dev,address"] = strDeviceItem;

						// The default is written to "dev,address" first, so this call loads it
						// through the same path as a stored address.
						return DoDataExchange(bSave);
					}
				}
			}
			catch
			{
				// Any exception, including a model value that cannot convert, becomes the failure
				// code.
				return 0xffffffff;
			}
			return 0xffffffff;
		}	// end DoDataExchange()
		
		
		/// <summary>
		/// Category:「詳細」ボタンがクリックされたとき
		/// Shortcut:無し
		/// Consists:無し
		/// CreateDate:
		/// UpdateDate:2007/04/19(Thu)
		/// </summary>
		private void bnDetails_Click(object sender, System.EventArgs e)
		{
			if(IsServoModel)
			{
				ServoDetails_Click(sender, e);
				return;
			}
			ushort model;
			byte[] deviceItem = null;
			string strBuffer = null;
			
			model = Convert.ToUInt16(m_api["dev,model"]);
			
			// A nonzero result from UpdateData(true) puts a placeholder address in the text box.
			if(UpdateData(true)!=0)
			{
				if(BitFlag)
					EditAddress.Text = "0001.0";	
				else
					EditAddress.Text = "0001";	
			}
			else if(ComboDeviceType.Text=="...")
			{
				if(m_api.StringToDeviceItem(model, EditAddress.Text, ref deviceItem,BitFlag)==0
							&& m_api.DeviceItemToString(model, deviceItem, ref strBuffer, BitFlag)==0)
				{
					EditAddress.Text = strBuffer;
				}
			}
			else
			{
				if(m_api.StringToDeviceItem(model, ComboDeviceType.Text+EditAddress.Text, ref deviceItem,BitFlag)==0
							&& m_api.DeviceItemToString(model, deviceItem, ref strBuffer, BitFlag)==0)
				{
					// The first two characters are dropped, matching the two-character "BR", the
					// only prefix besides "..." that ControlInitialize adds.
					EditAddress.Text = strBuffer.Substring(2);
				}
			}
			
			strDeviceType = ComboDeviceType.Text;
			
			string		file = string.Empty;
			
			System.Reflection.Assembly	myAssembly = System.Reflection.Assembly.GetAssembly(this.GetType());
			
			// The model indexes these eleven names; model 11 or above leaves the name empty, so
			// the path names the directory itself, File.Exists returns false and the warning
			// shows.
			string[] sFileArray = new string[11]{"Varispeed F7.sdf","Varispeed G7.sdf","VS mini J7.sdf","VS mini V7.sdf",
													"Varispeed F7S.sdf","Varispeed L7.sdf","Varispeed AC.sdf",
													"V1000.sdf","J1000.sdf","A1000.sdf","GA700.sdf"};
			if(model < sFileArray.Length)
				file = sFileArray[model];

			path = string.Format("{0}{1}", System.IO.Path.GetDirectoryName(myAssembly.Location), System.IO.Path.DirectorySeparatorChar);
			path += m_resxString.GetString("SDFDir");
			path += file;

			if(System.IO.File.Exists(path) == false)
			{
				MessageBox.Show(this, m_resxString.GetString("NotExists"), m_resxString.GetString("TitleWarn"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// The dialog receives this control, is shown modally and is disposed once it closes.
			SignalName	frmSignalName = new SignalName(this);
			
			frmSignalName.ShowDialog();
			frmSignalName.Dispose();
			
		}	// end bnDetails_Click()
		

		#region サーボ用
		/// <summary>
		/// Labels for the servo combo; ServoControlInitialize pairs each one with a numeric key in
		/// m_Tbl.
		/// </summary>
		public string GARNEREX_INVS_SERVO_DEVICE_0	= "0";
		public string GARNEREX_INVS_SERVO_DEVICE_1	= "1";
		public string GARNEREX_INVS_SERVO_DEVICE_2	= "2";
		public string GARNEREX_INVS_SERVO_DEVICE_3	= "3";
		public string GARNEREX_INVS_SERVO_DEVICE_4	= "4";
		public string GARNEREX_INVS_SERVO_DEVICE_5	= "5";
		public string GARNEREX_INVS_SERVO_DEVICE_6	= "6";
		public string GARNEREX_INVS_SERVO_DEVICE_7	= "7";
		public string GARNEREX_INVS_SERVO_DEVICE_C	= "C";
		public string GARNEREX_INVS_SERVO_DEVICE_E	= "E";
		public string GARNEREX_INVS_SERVO_DEVICE_F	= "F";
		
		/// <summary>
		/// Category:サーボダイヤログ初期化
		/// Shortcut:無し
		/// Consists:無し
		/// CreateDate:
		/// UpdateDate:２００８/１１/２０
		/// </summary>
		private void ServoControlInitialize(string strGroup, ushort usModel, string strAddress)
		{
			ComboBox pCombo = (ComboBox)ControlGet("ComboDeviceType");
			switch(strGroup)
			{
				case "guibitdevice":	// ビットデバイスの場合
					BitFlag = true;
					SetSeparator(".");
					break;

				case "guiworddevice":	//ワードデバイスの場合
				case "guidsystemdevice":	//システムデバイスの場合
					BitFlag = false;
					// Word and system groups hide the BtnSep control, while the bit group sets "."
					// as separator instead.
					ControlShow("BtnSep",false);
					break;

				default:	//その他のグループ属性の場合は、何もしない
					break;
			}
			// Entry "0" with key 0 is added for every group, and it is the only entry for the
			// system group.
			pCombo.Items.Add(GARNEREX_INVS_SERVO_DEVICE_0);
			m_Tbl[0x0]	= GARNEREX_INVS_SERVO_DEVICE_0;
			
			if(strGroup!="guidsystemdevice")
			{
				pCombo.Items.Add(GARNEREX_INVS_SERVO_DEVICE_1);
				m_Tbl[0x1]	= GARNEREX_INVS_SERVO_DEVICE_1;
				
				pCombo.Items.Add(GARNEREX_INVS_SERVO_DEVICE_2);
				m_Tbl[0x2]	= GARNEREX_INVS_SERVO_DEVICE_2;
				
				pCombo.Items.Add(GARNEREX_INVS_SERVO_DEVICE_3);
				m_Tbl[0x3]	= GARNEREX_INVS_SERVO_DEVICE_3;
				
				pCombo.Items.Add(GARNEREX_INVS_SERVO_DEVICE_4);
				m_Tbl[0x4]	= GARNEREX_INVS_SERVO_DEVICE_4;
				
				pCombo.Items.Add(GARNEREX_INVS_SERVO_DEVICE_5);
				m_Tbl[0x5]	= GARNEREX_INVS_SERVO_DEVICE_5;
				
				pCombo.Items.Add(GARNEREX_INVS_SERVO_DEVICE_6);
				m_Tbl[0x6]	= GARNEREX_INVS_SERVO_DEVICE_6;
				
				pCombo.Items.Add(GARNEREX_INVS_SERVO_DEVICE_7);
				m_Tbl[0x7]	= GARNEREX_INVS_SERVO_DEVICE_7;
				
				pCombo.Items.Add(GARNEREX_INVS_SERVO_DEVICE_C);
				// Keys keep counting up while labels skip letters: key 8 holds "C", key 9 "E" and
				// key 0xA "F", so the key does not equal the label here.
				m_Tbl[0x8]	= GARNEREX_INVS_SERVO_DEVICE_C;
				
				pCombo.Items.Add(GARNEREX_INVS_SERVO_DEVICE_E);
				m_Tbl[0x9]	= GARNEREX_INVS_SERVO_DEVICE_E;
				
				pCombo.Items.Add(GARNEREX_INVS_SERVO_DEVICE_F);
				m_Tbl[0xA]	= GARNEREX_INVS_SERVO_DEVICE_F;
			}
		}

		/// <summary>
		/// Category:サーボ「詳細」ダイヤログ起動
		/// Shortcut:無し
		/// Consists:無し
		/// CreateDate:
		/// UpdateDate:２００８/１１/２０
		/// </summary>
		private void ServoDetails_Click(object sender, System.EventArgs e)
		{
			string[]	SDFfiles = new string[]{"AnalogRMotor","AnalogLMotor"};
			
			// Saves the controls first, then reloads; a failed reload puts "0000" or "0000.0" in
			// the text box.
			this.UpdateData(true);

			if (UpdateData(false)!=0)
			{
				if(!BitFlag)
					EditAddress.Text = "0000";
				else
					EditAddress.Text = "0000.0";	
			}
			
			System.Reflection.Assembly	myAssembly = System.Reflection.Assembly.GetAssembly(this.GetType());
			// Only models 0x80 and 0x81 have a file here: 0x80 gives AnalogRMotor and 0x81 gives
			// AnalogLMotor. Any other servo model names no file, so the warning shows.
			path = string.Format(@"{0}{1}{2}{3}.sdf",
									System.IO.Path.GetDirectoryName(myAssembly.Location),
									System.IO.Path.DirectorySeparatorChar,
									m_resxString.GetString("SDFDir"),
									m_usModel-0x80 < SDFfiles.Length ? SDFfiles[m_usModel-0x80] : "");

			if(System.IO.File.Exists(path) == false)
			{
				MessageBox.Show(this, m_resxString.GetString("NotExists"), m_resxString.GetString("TitleWarn"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			SignalName	frmSignalName = new SignalName(this);
			
			frmSignalName.ShowDialog();
			frmSignalName.Dispose();
		}
		#endregion
	}	// end class DeviceControl
}	// end namespace BradeVel.Drivers.GARNEREX_INVS
