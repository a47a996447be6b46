// Stand-in for the host's SDK: the base of every settings panel, with its data exchange calls.
using System;
using System.Collections;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	public class DriverControl : UserControl, IDriverControl
	{
		protected DriverAPIs m_api;
		// Setting key -> title, for GetSummary.
		protected Hashtable m_TitleTbl = new Hashtable();
		private string m_strGroup;

		public DriverAPIs DriverAPIs
		{
			get { return m_api; }
			set { m_api = value; }
		}

		public string Group
		{
			get { return m_strGroup; }
			set { m_strGroup = value; }
		}

		/// <summary>
		/// Fills the controls from the store (bSave false) or stores them; 0 is success.
		/// </summary>
		public virtual uint DoDataExchange(bool bSave)
		{
			return 0;
		}

		public uint UpdateData(bool bSave)
		{
			return DoDataExchange(bSave);
		}

		/// <summary>
		/// One line "title: value" per titled key, in key order.
		/// </summary>
		public object GetSummary()
		{
			ArrayList keys = new ArrayList(m_TitleTbl.Keys);
			keys.Sort(StringComparer.Ordinal);
			string[] lines = new string[keys.Count];
			for (int i = 0; i < keys.Count; i++)
				lines[i] = String.Format("{0}: {1}", m_TitleTbl[keys[i]], m_api[(string)keys[i]]);
			return String.Join(Environment.NewLine, lines);
		}

		public Control ControlGet(string name)
		{
			Control[] found = Controls.Find(name, true);
			return found.Length > 0 ? found[0] : null;
		}

		public void ControlEnable(string name, bool bEnable)
		{
			ControlGet(name).Enabled = bEnable;
		}

		public void ControlShow(string name, bool bShow)
		{
			ControlGet(name).Visible = bShow;
		}

		public void DDX_Radio(bool bSave, string name, string key, string value)
		{
			RadioButton rd = (RadioButton)ControlGet(name);
			if (!bSave)
			{
				if (value.Equals(m_api[key]))
					rd.Checked = true;
			}
			else if (rd.Checked)
				m_api[key] = value;
		}

		public void DDX_Combo(bool bSave, string name, string key, string[] codes)
		{
			DDX_Combo(bSave, (ComboBox)ControlGet(name), key, codes);
		}

		/// <summary>
		/// The item index is the index of the stored code in codes.
		/// </summary>
		public void DDX_Combo(bool bSave, ComboBox cb, string key, string[] codes)
		{
			if (!bSave)
				cb.SelectedIndex = Array.IndexOf(codes, m_api[key]);
			else if (cb.SelectedIndex >= 0)
				m_api[key] = codes[cb.SelectedIndex];
		}

		public void DDX_Text(bool bSave, Control ctl, string key)
		{
			if (!bSave)
				ctl.Text = (string)m_api[key];
			NumericUpDown ud = ctl as NumericUpDown;
			if (ud != null)
			{
				// The value follows the text, kept within the control's range.
				ud.Value = Math.Min(Math.Max(decimal.Parse(ud.Text), ud.Minimum), ud.Maximum);
				ud.Text = ud.Value.ToString();
			}
			if (bSave)
				m_api[key] = ctl.Text;
		}

		/// <summary>
		/// The store takes back its default values; update refills the controls.
		/// </summary>
		public void SetDefaultValue(bool update)
		{
			m_api.SetDefault();
			if (update)
				UpdateData(false);
		}
	}
}
