/*
 * Serial port settings page that narrows the inherited controls to the supported speeds, lengths
 * and flow modes and binds them to "[sio]" values through the DDX helpers. The timeout, retry and
 * transmit-wait boxes are checked before binding and fall back to the last accepted value, which
 * each call to DoDataExchange updates.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.GARNEREX_INVS
{
	/// <summary>
	/// Summary description for PortSIOControl.
	/// </summary>
	public class PortSIOControl : BradeVel.BaseClasses.EditDriver.PortSIOControl
	{
		/// <summary>
		/// Last accepted values used as fallbacks; timeout starts at 3, retry at 2 and transmit
		/// wait at the decimal default of 0.
		/// </summary>
		decimal decTimeoutOldVal = 3;
		decimal decRetryOldVal = 2;
		decimal decTxWaitOldVal;

		private System.ComponentModel.IContainer components;

		public PortSIOControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The seven speed labels line up by position with the seven codes passed to DDX_Combo.
			ComboBox	cb = (ComboBox)ControlGet("cbSpeed");
			
			cb.Items.Clear();
			cb.Items.AddRange(new object[]{"2400", "4800", "9600", "19200", "38400", "57600", "115200"});

			// Seven-bit length and XON/XOFF flow are disabled; DoDataExchange binds only rdLength8
			// and the None and Er flow buttons.
			ControlEnable("rdLength7",false);
			ControlEnable("rdFlowXONXOFF",false);

			//		bnDefault位置揃え
			this.ControlShow("lbStation", false);
			this.ControlShow("udStation", false);
			Button	bnDefault	= (Button)ControlGet("bnDefault");
			
			// Puts bnDefault in the bottom-right corner; a 400×300 control with a 75×23 button
			// gives (325, 277).
			System.Drawing.Point	ptDefaultLocation	= new System.Drawing.Point((Size.Width-bnDefault.Size.Width), (Size.Height - bnDefault.Size.Height));
			
			bnDefault.Location	= ptDefaultLocation;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PortSIOControl));
			// 
			// PortSIOControl
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PortSIOControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
		}
		#endregion
		
		public override uint DoDataExchange(bool bSave)
		{
			// Each radio button writes its own code to the same key, so "[sio],siotype" is 1, 2 or
			// 4.
			DDX_Radio(bSave, "rdRS232c",	"[sio],siotype",	"1");
			DDX_Radio(bSave, "rdRS422_2",	"[sio],siotype",	"2");
			DDX_Radio(bSave, "rdRS422_4",	"[sio],siotype",	"4");
			
			// For example, "9600" in the combo pairs with "0096".
			DDX_Combo(bSave, "cbSpeed",
				"[sio],speed",
				new string[]{"0024","0048","0096","0192","0384","0576","1152"}
				);
			
			DDX_Radio(bSave, "rdLength8",		"[sio],length",		"2");
			
			DDX_Radio(bSave, "rdParityNone",	"[sio],parity",		"1");
			DDX_Radio(bSave, "rdParityEven",	"[sio],parity",		"2");
			DDX_Radio(bSave, "rdParityOdd",		"[sio],parity",		"4");
			
			DDX_Radio(bSave, "rdStop1",			"[sio],stop",		"1");
			DDX_Radio(bSave, "rdStop2",			"[sio],stop",		"2");
			
			DDX_Radio(bSave, "rdFlowNone",		"[sio],flow",		"1");
			DDX_Radio(bSave, "rdFlowEr",		"[sio],flow",		"4");
			
			NumericUpDown	ctl;
			uint			n;

			ctl	= (NumericUpDown)ControlGet("udTimeout");
			// Four or more characters, or text that is not a number (empty, "-"), skip the range
			// check and fall back to the last value, so "1000" never reaches it.
			if(ctl.Text.Length < 4 && System.UInt32.TryParse(ctl.Text, out n))
			{
				if(bSave)
				{
					// The 1–127 range is checked only on save; an out-of-range value, such as 200,
					// is replaced by the last accepted timeout.
					if(n < 1 || n > 127)
					{
						ctl.Text	= decTimeoutOldVal.ToString();
						ctl.Value	= decTimeoutOldVal;
					}
				}
			}
			else
			{
				
				ctl.Text	= decTimeoutOldVal.ToString();
				ctl.Value	= decTimeoutOldVal;
			}

			// Correction happens before binding, so on save the fallback value is what gets
			// stored.
			DDX_Text(bSave, ctl, "[sio],timeout");
				
			// Becomes the fallback for the next call.
			decTimeoutOldVal = ctl.Value;

			ctl	= (NumericUpDown)ControlGet("udRetry");
			// Retry follows the same steps with an upper limit of 255 and a starting fallback of
			// 2.
			if(ctl.Text.Length < 4 && System.UInt32.TryParse(ctl.Text, out n))
			{
				if(bSave)
				{
					if(n < 0 || n > 255)
					{
						ctl.Text	= decRetryOldVal.ToString();
						ctl.Value	= decRetryOldVal;
					}
				}
			}
			else
			{
				ctl.Text	= decRetryOldVal.ToString();
				ctl.Value	= decRetryOldVal;

			}
			
			DDX_Text(bSave, ctl, "[sio],retry");
			decRetryOldVal = ctl.Value;

			ctl	= (NumericUpDown)ControlGet("udTxWait");
			// Transmit wait follows the same steps with an upper limit of 255; its fallback starts
			// at 0.
			if(ctl.Text.Length < 4 && System.UInt32.TryParse(ctl.Text, out n))
			{
				if(bSave)
				{
					if(n < 0 || n > 255)
					{
						ctl.Text	= decTxWaitOldVal.ToString();
						ctl.Value	= decTxWaitOldVal;
					}
				}
			}
			else
			{
				ctl.Text	= decTxWaitOldVal.ToString();
				ctl.Value	= decTxWaitOldVal;
			}
			
			DDX_Text(bSave, ctl, "[sio],txwait");
			decTxWaitOldVal = ctl.Value;
			
			// Success is always reported; bad input has already been replaced by fallbacks.
			return 0;
		}
	}
}
