// Stand-in for the host's SDK: the serial port panel that a driver's port panel derives from.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	public class PortSIOControl : DriverControl
	{
		public PortSIOControl()
		{
			AddGroup("[sio],siotype", "Type", 8, 8, "rdRS232c", "RS232C", "rdRS422_2", "RS422 (2-wire)", "rdRS422_4", "RS422 (4-wire)");
			AddGroup("[sio],parity", "Parity", 204, 8, "rdParityNone", "None", "rdParityEven", "Even", "rdParityOdd", "Odd");
			AddGroup("[sio],length", "Data length", 8, 128, "rdLength7", "7 bits", "rdLength8", "8 bits");
			AddGroup("[sio],flow", "Flow control", 204, 100, "rdFlowNone", "None", "rdFlowXONXOFF", "XON/XOFF", "rdFlowEr", "ER");
			AddGroup("[sio],stop", "Stop bits", 8, 200, "rdStop1", "1 bit", "rdStop2", "2 bits");

			ComboBox cbSpeed = new ComboBox();
			cbSpeed.Name = "cbSpeed";
			cbSpeed.DropDownStyle = ComboBoxStyle.DropDownList;
			AddRow("[sio],speed", "Speed (bps)", 8, 100, cbSpeed);
			AddRow("[sio],timeout", "Timeout (s)", 204, 196, UpDown("udTimeout"));
			AddRow("[sio],retry", "Retry", 204, 222, UpDown("udRetry"));
			AddRow("[sio],txwait", "Send wait (ms)", 204, 248, UpDown("udTxWait"));
			AddRow(null, "Station", 8, 272, UpDown("udStation")).Name = "lbStation";

			Button bnDefault = new Button();
			bnDefault.Name = "bnDefault";
			bnDefault.Text = "Default";
			bnDefault.Size = new Size(75, 23);
			bnDefault.Click += delegate { SetDefaultValue(true); };
			Controls.Add(bnDefault);
		}

		// A group box of radio buttons given as name, text pairs.
		private void AddGroup(string key, string title, int x, int y, params string[] radios)
		{
			GroupBox gb = new GroupBox();
			gb.Text = title;
			gb.SetBounds(x, y, 188, 22 + radios.Length / 2 * 22);
			for (int i = 0; i < radios.Length; i += 2)
			{
				RadioButton rd = new RadioButton();
				rd.Name = radios[i];
				rd.Text = radios[i + 1];
				rd.SetBounds(10, 16 + i / 2 * 22, 170, 20);
				gb.Controls.Add(rd);
			}
			Controls.Add(gb);
			m_TitleTbl[key] = title;
		}

		// A titled label with its control to the right.
		private Label AddRow(string key, string title, int x, int y, Control ctl)
		{
			Label lb = new Label();
			lb.Text = title;
			lb.SetBounds(x, y + 3, 110, 20);
			ctl.SetBounds(x + 116, y, 72, 20);
			Controls.Add(lb);
			Controls.Add(ctl);
			if (key != null)
				m_TitleTbl[key] = title;
			return lb;
		}

		private static NumericUpDown UpDown(string name)
		{
			NumericUpDown ud = new NumericUpDown();
			ud.Name = name;
			ud.Maximum = 999;
			return ud;
		}
	}
}
