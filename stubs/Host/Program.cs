// Stand-in for the host program (the screen editor) that loads the driver's settings add-on:
// the project's start. mono Host.exe GROUP [key=value ...]
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Host
{
	public static class Program
	{
		public const uint DriverID = 1;
		public static readonly Drivers.GARNEREX_INVS.DriverProperty Property = new Drivers.GARNEREX_INVS.DriverProperty();

		/// <summary>
		/// The driver's store: its default settings, then the given key=value settings.
		/// </summary>
		public static DriverAPIs Store(params string[] settings)
		{
			Hashtable defaults = new Hashtable();
			defaults["[node],model"] = "000";
			defaults["[node],StaNo"] = "1";
			defaults["[sio],siotype"] = "1";
			defaults["[sio],speed"] = "0096";
			defaults["[sio],length"] = "2";
			defaults["[sio],parity"] = "2";
			defaults["[sio],stop"] = "1";
			defaults["[sio],flow"] = "1";
			defaults["[sio],timeout"] = "3";
			defaults["[sio],retry"] = "2";
			defaults["[sio],txwait"] = "0";
			DriverAPIs api = new DriverAPIs(DriverID, defaults);
			foreach (string setting in settings)
			{
				int eq = setting.IndexOf('=');
				api[setting.Substring(0, eq)] = setting.Substring(eq + 1);
			}
			return api;
		}

		/// <summary>
		/// The group's panel on a new store, a device panel initialized with the stored model and
		/// address; null for an unknown group.
		/// </summary>
		public static DriverControl Open(string group, params string[] settings)
		{
			DriverAPIs api = Store(settings);
			DriverControl panel = Property.NewGUI(DriverID, group) as DriverControl;
			DeviceControl device = panel as DeviceControl;
			if (device != null)
			{
				api["dev,model"] = api["[node],model"];
				device.ControlInitialize(group, Convert.ToUInt16(api["dev,model"]), (string)api["dev,address"]);
			}
			return panel;
		}

		[STAThread]
		static int Main(string[] args)
		{
			string group = args.Length > 0 ? args[0] : "";
			DriverControl panel = Open(group, args.Skip(1).ToArray());
			if (panel == null)
			{
				Console.WriteLine("unknown group: {0}", group);
				return 1;
			}
			DriverAPIs api = panel.DriverAPIs;
			panel.UpdateData(false);

			Form form = new Form();
			form.Text = String.Format("{0} - {1}", Property.GetPropertyName(DriverID), Property.GetPropertyMakerName(DriverID));
			form.ClientSize = new Size(panel.Width, panel.Height + 40);
			Button ok = new Button();
			ok.Text = "OK";
			ok.Location = new Point(panel.Width - 160, panel.Height + 8);
			ok.Click += delegate
			{
				if (panel.UpdateData(true) != 0)
					return;
				ArrayList keys = new ArrayList(api.Keys);
				keys.Sort(StringComparer.Ordinal);
				foreach (string key in keys)
					Console.WriteLine("{0}={1}", key, api[key]);
				Console.WriteLine(Property.GetPropertySummary(DriverID, "[node,summary]"));
				Console.WriteLine(Property.GetPropertySummary(DriverID, "[sio,summary]"));
				form.Close();
			};
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.Location = new Point(panel.Width - 80, panel.Height + 8);
			cancel.Click += delegate { form.Close(); };
			form.Controls.AddRange(new Control[] { panel, ok, cancel });
			Application.Run(form);
			return 0;
		}
	}
}
