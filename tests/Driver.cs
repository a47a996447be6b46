using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

using BradeVel.BaseClasses.EditDriver;
using BradeVel.Host;
using Xunit;

namespace BradeVel.Drivers.GARNEREX_INVS.Tests
{
	/// <summary>
	/// Helpers on the panels that the host stand-in's Program.Open joins as the host does.
	/// </summary>
	static class Driver
	{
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
			try
			{
				Get<Button>(panel, "bnDetails").PerformClick();
			}
			finally
			{
				timer.Dispose();
			}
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
			DriverAPIs api = Program.Store();
			string[] groups = { "guiportsio", "guimachinesio", "guibitdevice", "guiworddevice", "guidsystemdevice" };
			Type[] types = { typeof(PortSIOControl), typeof(MachineSIOControl), typeof(DeviceControl), typeof(DeviceControl), typeof(DeviceControl) };
			for (int i = 0; i < groups.Length; i++)
			{
				DriverControl panel = (DriverControl)Program.Property.NewGUI(Program.DriverID, groups[i]);
				Assert.IsType(types[i], panel);
				Assert.Same(api, panel.DriverAPIs);
				Assert.Equal(groups[i], panel.Group);
			}
			Assert.Null(Program.Property.NewGUI(Program.DriverID, "guiother"));
		}

		[Fact]
		public void NameAndMakerComeFromTheStringResources()
		{
			Assert.Equal("GARNEREX inverter and servo (serial)", Program.Property.GetPropertyName(Program.DriverID));
			Assert.Equal("GARNEREX", Program.Property.GetPropertyMakerName(Program.DriverID));
		}

		[Fact]
		public void SummariesTitleTheStoredValues()
		{
			Program.Store("[node],model=005", "[node],StaNo=7", "[sio],speed=0192");
			string node = (string)Program.Property.GetPropertySummary(Program.DriverID, "[node,summary]");
			Assert.Equal(new string[] { "Slave address: 7", "Series: 005" }, node.Split(new string[] { Environment.NewLine }, StringSplitOptions.None));
			Assert.Contains("Speed (bps): 0192", (string)Program.Property.GetPropertySummary(Program.DriverID, "[sio,summary]"));
			Assert.Null(Program.Property.GetPropertySummary(Program.DriverID, "[dev,summary]"));
		}
	}
}
