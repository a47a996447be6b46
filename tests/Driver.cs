using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

using BradeVel.BaseClasses.EditDriver;
using Xunit;

namespace BradeVel.Drivers.GARNEREX_INVS.Tests
{
	/// <summary>
	/// Joins the driver as the host does: a store with the driver's defaults, then NewGUI and,
	/// for a device panel, ControlInitialize.
	/// </summary>
	static class Driver
	{
		public const uint ID = 1;
		public static readonly DriverProperty Property = new DriverProperty();

		public static DriverAPIs Store(params string[] settings)
		{
			Hashtable defaults = new Hashtable();
			foreach (string setting in "[node],model=000 [node],StaNo=1 [sio],siotype=1 [sio],speed=0096 [sio],length=2 [sio],parity=2 [sio],stop=1 [sio],flow=1 [sio],timeout=3 [sio],retry=2 [sio],txwait=0".Split(' '))
				defaults[setting.Split('=')[0]] = setting.Split('=')[1];
			DriverAPIs api = new DriverAPIs(ID, defaults);
			foreach (string setting in settings)
				api[setting.Split('=')[0]] = setting.Split('=')[1];
			return api;
		}

		public static DriverControl Open(string group, params string[] settings)
		{
			DriverAPIs api = Store(settings);
			DriverControl panel = (DriverControl)Property.NewGUI(ID, group);
			DeviceControl device = panel as DeviceControl;
			if (device != null)
			{
				api["dev,model"] = api["[node],model"];
				device.ControlInitialize(group, Convert.ToUInt16(api["dev,model"]), (string)api["dev,address"]);
			}
			return panel;
		}

		/// <summary>
		/// Clicks the panel's Details button; while it is open, each step runs in turn on the
		/// newest modal form (the dialog or a message box it shows). What is left open is closed.
		/// </summary>
		public static void Details(DeviceControl panel, params Action<Form>[] steps)
		{
			Queue<Action<Form>> queue = new Queue<Action<Form>>(steps);
			bool posted = false;
			Exception failure = null;
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
				if (posted || top == null)
					return;
				// Posted, so that a step that opens a message box leaves the timer free for it.
				posted = true;
				top.BeginInvoke((MethodInvoker)delegate
				{
					posted = false;
					try
					{
						if (queue.Count > 0)
							queue.Dequeue()(top);
						else
							top.Close();
					}
					catch (Exception e)
					{
						failure = failure ?? e;
						top.Close();
					}
				});
			};
			timer.Start();
			Get<Button>(panel, "bnDetails").PerformClick();
			timer.Dispose();
			if (failure != null)
				ExceptionDispatchInfo.Capture(failure).Throw();
		}

		public static T Get<T>(Control panel, string name) where T : Control
		{
			return (T)panel.Controls.Find(name, true)[0];
		}
	}

	public class DriverPropertyTests
	{
		[Fact]
		public void NewGUIGivesThePanelOfEachGroupJoinedToTheStore()
		{
			DriverAPIs api = Driver.Store();
			string[] groups = { "guiportsio", "guimachinesio", "guibitdevice", "guiworddevice", "guidsystemdevice" };
			Type[] types = { typeof(PortSIOControl), typeof(MachineSIOControl), typeof(DeviceControl), typeof(DeviceControl), typeof(DeviceControl) };
			for (int i = 0; i < groups.Length; i++)
			{
				DriverControl panel = (DriverControl)Driver.Property.NewGUI(Driver.ID, groups[i]);
				Assert.IsType(types[i], panel);
				Assert.Same(api, panel.DriverAPIs);
				Assert.Equal(groups[i], panel.Group);
			}
			Assert.Null(Driver.Property.NewGUI(Driver.ID, "guiother"));
		}

		[Fact]
		public void NameAndMakerComeFromTheStringResources()
		{
			Assert.Equal("GARNEREX inverter and servo (serial)", Driver.Property.GetPropertyName(Driver.ID));
			Assert.Equal("GARNEREX", Driver.Property.GetPropertyMakerName(Driver.ID));
		}

		[Fact]
		public void SummariesTitleTheStoredValues()
		{
			Driver.Store("[node],model=005", "[node],StaNo=7", "[sio],speed=0192");
			string node = (string)Driver.Property.GetPropertySummary(Driver.ID, "[node,summary]");
			Assert.Equal(new string[] { "Slave address: 7", "Series: 005" }, node.Split(new string[] { Environment.NewLine }, StringSplitOptions.None));
			Assert.Contains("Speed (bps): 0192", (string)Driver.Property.GetPropertySummary(Driver.ID, "[sio,summary]"));
			Assert.Null(Driver.Property.GetPropertySummary(Driver.ID, "[dev,summary]"));
		}
	}
}
